/*
 * Loads each ConfigDataType table across frames: initialize queues the types not held yet, each
 * Update turns the next queued text file into tab-split rows, and the progress and done checks
 * compare the stored count with the enum's size; ClearAll and ReloadConfigData start over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the config tables (ConfigDataType) from their text files under Resources, one a frame,
/// reports the progress, and hands a table out by type.
/// </summary>
[SLua.CustomLuaClass]
public class ConfigDataMgr : Utils.Singleton<ConfigDataMgr>
{
    private Dictionary<ConfigDataType, ConfigDataCommon> _tables = new Dictionary<ConfigDataType, ConfigDataCommon>();
    private List<ConfigDataType> _toLoad = new List<ConfigDataType>();

    public void initialize()
    {
        _toLoad.Clear();
        foreach (ConfigDataType type in Enum.GetValues(typeof(ConfigDataType)))
        {
            // Types already stored are not queued again.
            if (!_tables.ContainsKey(type))
            {
                _toLoad.Add(type);
            }
        }
    }

    void Update()
    {
        if (_toLoad.Count == 0)
        {
            return;
        }
        // One table a frame, taken from the front of the queue, so types load in enum order.
        ConfigDataType type = _toLoad[0];
        _toLoad.RemoveAt(0);
        ConfigDataCommon table = new ConfigDataCommon();
        TextAsset asset = Resources.Load<TextAsset>("Config/" + type);
        if (asset != null)
        {
            foreach (string line in asset.text.Split('\n'))
            {
                if (line.Trim().Length > 0)
                {
                    table.rows.Add(line.TrimEnd('\r').Split('\t'));
                }
            }
        }
        else
        {
            Debug.LogError("config not found: " + type);
        }
        // A missing file still stores an empty table, so loading finishes and the count reaches
        // the total.
        _tables[type] = table;
    }

    public bool IsAllConfigLoaded()
    {
        return _toLoad.Count == 0 && _tables.Count == Enum.GetValues(typeof(ConfigDataType)).Length;
    }

    /// <summary>The share of the tables loaded, 0 to 1.</summary>
    public float GetConfigLoadProcess()
    {
        // With the one type Virus, this is 0 before its table is stored and 1 after.
        return (float)_tables.Count / Enum.GetValues(typeof(ConfigDataType)).Length;
    }

    public ConfigDataCommon GetData(ConfigDataType type)
    {
        ConfigDataCommon table;
        // A type not loaded yet gives null.
        _tables.TryGetValue(type, out table);
        return table;
    }

    public void ClearAll()
    {
        _tables.Clear();
        _toLoad.Clear();
    }

    public void ReloadConfigData()
    {
        ClearAll();
        initialize();
    }

    public void DestroyInstance()
    {
        ClearAll();
        Destroy(gameObject);
    }
}
