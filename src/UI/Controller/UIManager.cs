using UnityEngine;

namespace UI.Controller
{
    /// <summary>
    /// The C# side's way into the game's Lua: it fills the shared parameter block on the UI root
    /// and calls Lua functions by their "Table:Func" names, as methods of that global table in the
    /// running Lua state. A name the scripts don't define, or no state running, does nothing.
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
            CallLuaFunc(func, go);
        }

        public static void CallLuaFuncParam(string func, string sParam = "", int iParam = 0)
        {
            CallLuaFunc(func, sParam, iParam);
        }

        private static void CallLuaFunc(string func, params object[] args)
        {
            SLua.LuaState state = Utils.Singleton<sluaAux.luaSvrManager>.getInstance().GetLuaState();
            string[] names = func.Split(':');
            SLua.LuaTable table = state == null ? null : state.getTable(names[0]);
            if (table != null)
            {
                table.invoke(names[1], args);
            }
        }
    }
}
