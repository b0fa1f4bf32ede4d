// Stand-in for SLua's binding attributes: markers that SLua's code generator reads; they do nothing
// at run time.
using System;

namespace SLua
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
    public class CustomLuaClassAttribute : Attribute { }
}

namespace SLua
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class CustomExLuaClassAttribute : Attribute { }
}
