using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SLua;

namespace sluaAux
{
    /// <summary>
    /// Owns the game's Lua state. Starting it runs every [LuaBinder] list in binder order, then the
    /// main Lua script named by mainScript (none ships with the project), and sets IsLoaded.
    /// </summary>
    public class luaSvrManager : Utils.Singleton<luaSvrManager>
    {
        /// <summary>The setting that names the main Lua script's file; empty for none.</summary>
        public static string mainScript = string.Empty;

        private LuaState _luaState;

        public bool IsLoaded { get; private set; }

        public LuaState GetLuaState()
        {
            return _luaState;
        }

        public void StartLua()
        {
            if (_luaState != null)
            {
                _luaState.Dispose();
            }
            _luaState = new LuaState();
            IEnumerable<Type> binders = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => a.GetTypes())
                .Where(t => t.GetCustomAttribute<LuaBinderAttribute>() != null)
                .OrderBy(t => t.GetCustomAttribute<LuaBinderAttribute>().order);
            foreach (Type binder in binders)
            {
                Action<IntPtr>[] list = (Action<IntPtr>[])binder.GetMethod("GetBindList").Invoke(null, null);
                foreach (Action<IntPtr> reg in list)
                {
                    reg(_luaState.L);
                }
            }
            if (!string.IsNullOrEmpty(mainScript))
            {
                _luaState.doFile(mainScript);
            }
            IsLoaded = true;
        }

        void OnDestroy()
        {
            if (_luaState != null)
            {
                _luaState.Dispose();
                _luaState = null;
            }
        }
    }
}
