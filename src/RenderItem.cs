using UnityEngine;

/// <summary>An item of a rendered list: its index and its string parameters.</summary>
[SLua.CustomLuaClass]
public class RenderItem : MonoBehaviour
{
    public int Index;
    public string[] Params;

    public static RenderItem Get(GameObject go)
    {
        RenderItem item = go.GetComponent<RenderItem>();
        if (item == null)
        {
            item = go.AddComponent<RenderItem>();
        }
        return item;
    }

    public string GetParam(int i)
    {
        return Params[i];
    }
}
