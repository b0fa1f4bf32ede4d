/*
 * Binds the RenderItem component for Lua under the type name "RenderItem", with MonoBehaviour as
 * its parent type. GetParam forwards an integer from slot 2 to the instance method, and Get_s
 * finds the component from a GameObject in slot 1. Index and Params are exposed as read-write
 * properties. Each callback pushes true before any result and returns that count; exceptions
 * become Lua errors through error.
 */
using System;
using LuaInterface;
using SLua;
[UnityEngine.Scripting.Preserve]
public class Lua_RenderItem : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetParam(IntPtr l) {
		try {
			RenderItem self=(RenderItem)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// a1 is passed through unchecked, so any exception GetParam throws reaches Lua through
			// the catch.
			var ret=self.GetParam(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Get_s(IntPtr l) {
		try {
			UnityEngine.GameObject a1;
			checkType(l,1,out a1);
			var ret=RenderItem.Get(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Index(IntPtr l) {
		try {
			RenderItem self=(RenderItem)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Index);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Index(IntPtr l) {
		try {
			RenderItem self=(RenderItem)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.Index=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Params(IntPtr l) {
		try {
			RenderItem self=(RenderItem)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.Params);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Params(IntPtr l) {
		try {
			RenderItem self=(RenderItem)checkSelf(l);
			string[] v;
			// checkArray converts the value in slot 2 into a string[], which replaces the whole
			// Params field rather than merging into it.
			checkArray(l,2,out v);
			self.Params=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RenderItem");
		addMember(l,GetParam);
		addMember(l,Get_s);
		addMember(l,"Index",get_Index,set_Index,true);
		addMember(l,"Params",get_Params,set_Params,true);
		createTypeMetatable(l,null, typeof(RenderItem),typeof(UnityEngine.MonoBehaviour));
	}
}
