using System;
namespace SLua
{
	/// <summary>
	/// The engine types' wrappers, registered first (binder order 0).
	/// </summary>
	[LuaBinder(0)]
	public class BindUnity
	{
		public static Action<IntPtr>[] GetBindList()
		{
			Action<IntPtr>[] list= {
				Lua_UnityEngine_RectTransform.reg,
			};
			return list;
		}
	}
}
