/*
 * Registers the static getInstance_s under the Lua type name "RewardAdSdk" while binding the class
 * RewardAdSdk_STUB, so Lua callers receive the RewardAdSdk singleton returned by getInstance.
 */
using System;
using LuaInterface;
using SLua;
[UnityEngine.Scripting.Preserve]
public class Lua_RewardAdSdk_STUB : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int getInstance_s(IntPtr l) {
		try {
			var ret=RewardAdSdk_STUB.getInstance();
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RewardAdSdk");
		addMember(l,getInstance_s);
		createTypeMetatable(l,null, typeof(RewardAdSdk_STUB),typeof(UnityEngine.MonoBehaviour));
	}
}
