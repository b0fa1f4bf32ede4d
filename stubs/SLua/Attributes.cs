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

namespace SLua
{
    [AttributeUsage(AttributeTargets.Class)]
    public class CustomSingletonLuaClassAttribute : Attribute { }

    /// <summary>Marks a class whose static GetBindList() lists wrappers' reg functions; lists run in
    /// ascending order of the number.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LuaBinderAttribute : Attribute
    {
        public int order;
        public LuaBinderAttribute(int order) { this.order = order; }
    }
}
