/*
 * Lua bindings for RewardAdSdk: each wrapper takes the instance from the first Lua argument, reads
 * the rest by position, calls the method, and returns to Lua a true success flag followed by any
 * result; reg adds the wrappers to the type's table.
 */
using System;
using LuaInterface;
using SLua;
[UnityEngine.Scripting.Preserve]
public class Lua_RewardAdSdk : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InitSlotId(IntPtr l) {
		try {
			RewardAdSdk self=(RewardAdSdk)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.InitSlotId(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			// Any exception, a wrong argument type included, is handed to error, whose count
			// becomes the return value.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetRewardsAdsCount(IntPtr l) {
		try {
			RewardAdSdk self=(RewardAdSdk)checkSelf(l);
			var ret=self.GetRewardsAdsCount();
			// Two values go back: the success flag, then the count.
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LoadRewardAd(IntPtr l) {
		try {
			RewardAdSdk self=(RewardAdSdk)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			System.Int32 a2;
			// LoadRewardAd's arguments are a string, an int and a string at Lua positions 2 to 4.
			checkType(l,3,out a2);
			System.String a3;
			checkType(l,4,out a3);
			self.LoadRewardAd(a1,a2,a3);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ShowRewardAd(IntPtr l) {
		try {
			RewardAdSdk self=(RewardAdSdk)checkSelf(l);
			self.ShowRewardAd();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int DisposeAds(IntPtr l) {
		try {
			RewardAdSdk self=(RewardAdSdk)checkSelf(l);
			self.DisposeAds();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		// The instance that RewardAdSdk.getInstance() hands out finds these members; the class
		// table of this name is replaced by Lua_RewardAdSdk_STUB's, which registers after it.
		getTypeTable(l,"RewardAdSdk");
		addMember(l,InitSlotId);
		addMember(l,GetRewardsAdsCount);
		addMember(l,LoadRewardAd);
		addMember(l,ShowRewardAd);
		addMember(l,DisposeAds);
		// Registers the metatable for RewardAdSdk with Utils.Singleton<RewardAdSdk> as its base
		// type.
		createTypeMetatable(l,null, typeof(RewardAdSdk),typeof(Utils.Singleton<RewardAdSdk>));
	}
}
