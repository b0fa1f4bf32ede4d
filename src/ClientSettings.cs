/*
 * Returns the value after the first "=" on the first uncommented line of the settings text whose
 * key matches, reloading the text on every call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The client's settings (Resources/Config/ClientSettings.txt, "key=value" lines).</summary>
public class ClientSettings
{
    public static string Get(string key)
    {
        TextAsset asset = Resources.Load<TextAsset>("Config/ClientSettings");
        foreach (string line in asset.text.Split('\n'))
        {
            string l = line.Trim();
            int eq = l.IndexOf('=');
            if (!l.StartsWith("#") && eq > 0 && l.Substring(0, eq) == key)
            {
                return l.Substring(eq + 1);
            }
        }
        // No matching line returns an empty string.
        return string.Empty;
    }
}
