/*
 * Builds a fixed list of registration callbacks, each taking an IntPtr, under a LuaBinder
 * attribute with argument 3.
 */
using System;
namespace SLua
{
	[LuaBinder(3)]
	public class BindCustom
	{
		public static Action<IntPtr>[] GetBindList()
		{
			// A new array is built on every call, in this order.
			Action<IntPtr>[] list= {
				Lua_RadarAnim.reg,
				Lua_RenderItem.reg,
				Lua_BigNumber.reg,
				Lua_SkillBulletData.reg,
				Lua_ConfigDataMgr.reg,
				Lua_RewardAdSdk.reg,
				Lua_RewardAdSdk_STUB.reg,
			};

			return list;
		}
	}
}
