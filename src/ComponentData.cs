/*
 * Holds per-object values (ids, text, colours, a position and lists of strings and ints) that
 * other code attaches with Get and reads back; the list getters return defaults instead of
 * failing.
 */
using System.Collections.Generic;
using SLua;
using UnityEngine;

[CustomLuaClass]
[DisallowMultipleComponent]
public class ComponentData : MonoBehaviour
{
    public int Tag;
    public int Id;
    public int Value;
    public bool bGray = false;
    public string Text = string.Empty;
    public string Name = string.Empty;
    public Color color = Color.white;
    public Color eColor = Color.white;
    public Vector3 Pos = Vector3.zero;

    public List<string> sParams;
    public List<int> iParams;

    /// <summary>
    /// Returns the existing component or adds one, so repeated calls share a single instance.
    /// </summary>
    public static ComponentData Get(GameObject go)
    {
        ComponentData com = go.GetComponent<ComponentData>();
        if (com == null)
        {
            com = go.AddComponent<ComponentData>();
        }
        return com;
    }

    //····················
    //字符串属性
    //····················
    public string GetStrParam(int index)
    {
        // A null list or an out-of-range index, such as 3 on a three-item list, gives
        // string.Empty, which looks the same as a stored empty string.
        if (null == sParams)
            return string.Empty;
        if (index < 0 || index>= sParams.Count)
            return string.Empty;
        return sParams[index];
    }

    public int StrParamCount()
    {
        if (null == sParams)
            return 0;
        return sParams.Count;
    }

    //····················
    //数值属性
    //····················
    public int GetIntParam(int index)
    {
        // The same guards return 0, which looks like a stored zero; IntParamCount can tell the two
        // apart.
        if (null == iParams)
            return 0;
        if (index < 0 || index >= iParams.Count)
            return 0;
        return iParams[index];
    }

    public int IntParamCount()
    {
        if (null == iParams)
            return 0;
        return iParams.Count;
    }
}
