// Stand-in for SLua's LuaState, LuaTable and LuaFunction: a real Lua 5.4 state (KeraLua) with the
// Lua side of the type binding (class tables, instance lookups, the leading-flag check), tables
// read from C#, and Lua functions called from C#. A Lua error in a call or a read from C# is logged,
// and the read finds nothing.
using System;
using System.Collections.Generic;
using KeraLua;
using UnityEngine;

namespace SLua
{
    public class LuaState : IDisposable
    {
        const string Boot = @"
local reg = debug.getregistry()
local function check(ok, ...)
    if ok then return ... end
    error((...), 3)
end
local function wrap(f) return function(...) return check(f(...)) end end
local om = reg['slua:object']
om.__eq, om.__tostring, om.__gc = wrap(om.__eq), wrap(om.__tostring), wrap(om.__gc)
reg['slua:get'] = function(t, k) return t[k] end
function __slua_class(name, key, basekey, methods, statics, getters, setters, sgetters, ssetters, ctor)
    local mt = reg[key] or {}
    reg[key] = mt
    for k, v in pairs(reg['slua:object']) do if mt[k] == nil then mt[k] = v end end
    local wm = {}
    for k, f in pairs(methods) do wm[k] = wrap(f) end
    mt.__name = name
    mt.__index = function(self, k)
        local m = wm[k]
        if m ~= nil then return m end
        local g = getters[k]
        if g ~= nil then return check(g(self)) end
        local b = basekey and reg[basekey]
        if b ~= nil then return b.__index(self, k) end
        return nil
    end
    mt.__newindex = function(self, k, v)
        local s = setters[k]
        if s ~= nil then check(s(self, v)) return end
        local b = basekey and reg[basekey]
        if b ~= nil then return b.__newindex(self, k, v) end
        error(name .. ' has no member ' .. tostring(k), 2)
    end
    local cls = {}
    for k, f in pairs(statics) do cls[k] = wrap(f) end
    setmetatable(cls, {
        __index = function(t, k) local g = sgetters[k]; if g ~= nil then return check(g()) end end,
        __newindex = function(t, k, v) local s = ssetters[k]; if s ~= nil then check(s(v)) else rawset(t, k, v) end end,
        __call = ctor and function(t, ...) return check(ctor(t, ...)) end or nil,
    })
    local t, parts = _G, {}
    for p in string.gmatch(name, '[^%.]+') do parts[#parts + 1] = p end
    for i = 1, #parts - 1 do t[parts[i]] = t[parts[i]] or {}; t = t[parts[i]] end
    t[parts[#parts]] = cls
end
";
        internal static Lua main;
        readonly Lua lua;

        public LuaState()
        {
            lua = new Lua();
            lua.Encoding = System.Text.Encoding.UTF8;
            main = lua;
            lua.NewMetaTable("slua:object");
            LuaObject.PushFunction(lua, LuaObject.Equal);
            lua.SetField(-2, "__eq");
            LuaObject.PushFunction(lua, LuaObject.ToStringOf);
            lua.SetField(-2, "__tostring");
            LuaObject.PushFunction(lua, LuaObject.Release);
            lua.SetField(-2, "__gc");
            lua.Pop(1);
            lua.DoString(Boot);
        }

        /// <summary>The native state, as the wrappers' reg functions take it.</summary>
        public IntPtr L { get { return lua.Handle; } }

        /// <summary>Runs a Lua file; false (and the error logged) if it fails.</summary>
        public bool doFile(string path)
        {
            if (lua.LoadFile(path) == LuaStatus.OK && lua.PCall(0, 0, 0) == LuaStatus.OK) return true;
            Debug.LogError(lua.ToString(-1, false));
            lua.Pop(1);
            return false;
        }

        /// <summary>The global table of that name, or null.</summary>
        public LuaTable getTable(string name)
        {
            lua.PushGlobalTable();
            LuaTable t = GetField(lua, -1, name) == LuaType.Table ? new LuaTable(lua, -1) : null;
            lua.Pop(2);
            return t;
        }

        public void Dispose()
        {
            if (main == lua) main = null;
            lua.Close();
        }

        /// <summary>Pushes the key's field of the value at index t, read in protected mode as a call is made:
        /// after a Lua error (logged) the field is nil.</summary>
        internal static LuaType GetField(Lua lua, int t, string key)
        {
            t = lua.AbsIndex(t);
            lua.GetField(LuaRegistry.Index, "slua:get");
            lua.PushCopy(t);
            lua.PushString(key);
            if (lua.PCall(2, 1, 0) != LuaStatus.OK)
            {
                Debug.LogError(lua.ToString(-1, false));
                lua.Pop(1);
                lua.PushNil();
            }
            return lua.Type(-1);
        }

        /// <summary>Calls the function on top of the stack (below its n arguments) in protected mode.</summary>
        internal static object Call(Lua lua, int n)
        {
            if (lua.PCall(n, 1, 0) != LuaStatus.OK)
            {
                Debug.LogError(lua.ToString(-1, false));
                lua.Pop(1);
                return null;
            }
            object r = LuaObject.ToCS(lua, -1, typeof(object));
            lua.Pop(1);
            return r;
        }
    }

    /// <summary>A Lua value held from C# (a reference in the registry).</summary>
    public abstract class LuaRef
    {
        // References given up by the garbage collector (on its own thread), freed on the next use.
        static readonly System.Collections.Concurrent.ConcurrentQueue<KeyValuePair<Lua, int>> released = new System.Collections.Concurrent.ConcurrentQueue<KeyValuePair<Lua, int>>();
        readonly Lua owner;
        readonly int reference;
        internal LuaRef(Lua lua, int p)
        {
            owner = LuaState.main;
            KeyValuePair<Lua, int> r;
            while (released.TryDequeue(out r)) if (r.Key == owner) owner.Unref(LuaRegistry.Index, r.Value);
            lua.PushCopy(p);
            reference = lua.Ref(LuaRegistry.Index);
        }
        ~LuaRef() { released.Enqueue(new KeyValuePair<Lua, int>(owner, reference)); }
        internal void Push(Lua lua) { lua.RawGetInteger(LuaRegistry.Index, reference); }
    }

    public class LuaTable : LuaRef
    {
        internal LuaTable(Lua lua, int p) : base(lua, p) { }

        public object this[string key] { get { return Get(lua => LuaState.GetField(lua, -1, key)); } }
        public object this[int index] { get { return Get(lua => lua.RawGetInteger(-1, index)); } }

        object Get(Func<Lua, LuaType> field)
        {
            Lua lua = LuaState.main;
            Push(lua);
            field(lua);
            object v = LuaObject.ToCS(lua, -1, typeof(object));
            lua.Pop(2);
            return v;
        }

        /// <summary>Calls the table's function as a method (table:func(args)); false when it has none.</summary>
        public bool invoke(string func, params object[] args)
        {
            Lua lua = LuaState.main;
            int top = lua.GetTop();
            Push(lua);
            if (LuaState.GetField(lua, -1, func) != LuaType.Function) { lua.SetTop(top); return false; }
            lua.PushCopy(-2);
            foreach (object a in args) LuaObject.Push(lua, a);
            LuaState.Call(lua, args.Length + 1);
            lua.SetTop(top);
            return true;
        }
    }

    public class LuaFunction : LuaRef
    {
        readonly IntPtr identity;
        internal LuaFunction(Lua lua, int p) : base(lua, p) { identity = lua.ToPointer(p); }

        public object call(params object[] args)
        {
            Lua lua = LuaState.main;
            int top = lua.GetTop();
            Push(lua);
            foreach (object a in args) LuaObject.Push(lua, a);
            object r = LuaState.Call(lua, args.Length);
            lua.SetTop(top);
            return r;
        }

        /// <summary>Two references to one Lua function are equal.</summary>
        public override bool Equals(object o) { return o is LuaFunction && ((LuaFunction)o).identity == identity; }
        public override int GetHashCode() { return identity.GetHashCode(); }
    }
}
