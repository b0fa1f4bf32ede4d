using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Resolves key to display text from the LuaText table, falling back to GameText, and shows it on
/// the object's Text.
/// </summary>
[DisallowMultipleComponent]
public class StaticLabel : MonoBehaviour {
    public string key;
    public bool FromLua = true;

    void Awake()
    {
        if(key.Length == 0)
        {
            Utils.LogSys.LogWarning("key is empty");
            return;
        }

        string text = string.Empty;
        // Uses GameText when Lua is not requested or the Lua state is not loaded yet.
        if (FromLua == false || Utils.Singleton<sluaAux.luaSvrManager>.getInstance().IsLoaded == false)
        {
            text = GameText.GetStr(key);
        }
        else
        {
            SLua.LuaState luaState = Utils.Singleton<sluaAux.luaSvrManager>.getInstance().GetLuaState();
            // If there is no Lua state, text stays empty.
            if (luaState != null)
            {
                SLua.LuaTable luaText = luaState.getTable("LuaText");
                // 取不到，直接拿static Text
                if (luaText[key] == null)
                {
                    text = GameText.GetStr(key);
                }
                else
                {
                    text = luaText[key].ToString();
                }
            }
        }
        GetComponent<Text>().text = text;
    }
	
}
