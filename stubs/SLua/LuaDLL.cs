// Stand-in for SLua's LuaInterface: the signature of a C# function that Lua calls, and the few
// raw Lua calls the game's wrappers make, over a real Lua 5.4 (the NuGet package KeraLua).
using System;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);

    /// <summary>Marks a static method as a native Lua callback (needed by ahead-of-time compilers).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public static class LuaDLL
    {
        public static int lua_gettop(IntPtr l) { return KeraLua.Lua.FromIntPtr(l).GetTop(); }
        public static void lua_pushstring(IntPtr l, string s) { KeraLua.Lua.FromIntPtr(l).PushString(s); }
    }
}

namespace UnityEngine.Scripting
{
    /// <summary>Keeps a class from being stripped by Unity's linker.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PreserveAttribute : Attribute { }
}
