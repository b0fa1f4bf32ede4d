using System.Collections.Generic;

/// <summary>A loaded config table: the rows of its file, split at tabs (the first row names the columns).</summary>
public class ConfigDataCommon
{
    public List<string[]> rows = new List<string[]>();
}
