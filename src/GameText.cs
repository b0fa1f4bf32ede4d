using System.Collections.Generic;
using UnityEngine;

/// <summary>The C# side's string table (Resources/Config/GameText.txt, one "key\ttext" a line).</summary>
public class GameText
{
    private static Dictionary<string, string> _texts;

    /// <summary>The text of the key, or the key itself when the table has none.</summary>
    public static string GetStr(string key)
    {
        if (_texts == null)
        {
            _texts = new Dictionary<string, string>();
            TextAsset asset = Resources.Load<TextAsset>("Config/GameText");
            if (asset != null)
            {
                foreach (string line in asset.text.Split('\n'))
                {
                    string[] kv = line.TrimEnd('\r').Split('\t');
                    if (kv.Length == 2)
                    {
                        _texts[kv[0]] = kv[1];
                    }
                }
            }
        }
        string text;
        return _texts.TryGetValue(key, out text) ? text : key;
    }
}
