// Stand-in for SLua's LuaInterface: the signature of a C# function that Lua calls.
using System;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);
}
