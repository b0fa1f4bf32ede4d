using UnityEngine;

namespace UI.Controller
{
    /// <summary>
    /// The C# side's way into the game's Lua: it fills the shared parameter block on the UI root
    /// and calls Lua functions by their "Table:Func" names.
    /// </summary>
    public class UIManager
    {
        /// <summary>The start-up scene's UI root.</summary>
        public static GameObject uiRoot;

        /// <summary>The shared parameter block on the UI root that C# fills before a call.</summary>
        public static ComponentData GetLuaFuncParam()
        {
            return ComponentData.Get(uiRoot);
        }

        /// <summary>Calls the Lua function with the object (whose ComponentData holds the values).</summary>
        public static void CallLuaFuncCall(string func, GameObject go)
        {
        }

        public static void CallLuaFuncParam(string func, string sParam = "", int iParam = 0)
        {
        }
    }
}
