/*
 * Exposes the ConfigDataMgr singleton to Lua through SLua. Each static wrapper gets the shared
 * instance from Utils.Singleton, calls one method on it, and pushes true as a success flag
 * followed by any result. The int it returns is the number of values pushed. Any exception is
 * handed to SLua.LuaObject.error instead of escaping into Lua. reg must run once per Lua state to
 * build the type table, add the wrappers and then seal the metatable.
 */
using System;

public class Lua_ConfigDataMgr : SLua.LuaObject {
	/// <summary>
	/// Builds a fresh ConfigDataMgr instead of reusing the singleton, and returns 2 values: the
	/// flag and the new object.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			ConfigDataMgr o;
			o=new ConfigDataMgr();
			SLua.LuaObject.pushValue(l,true);
			SLua.LuaObject.pushValue(l,(UnityEngine.Object)o);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ClearAll_s(IntPtr l) {
		try {
			// No self argument is read from the Lua stack, because the instance comes from
			// getInstance. So stack slot 1 stays free for real arguments.
			ConfigDataMgr self=(ConfigDataMgr)Utils.Singleton<ConfigDataMgr>.getInstance();
			self.ClearAll();
			SLua.LuaObject.pushValue(l,true);
			// Returns 1 because ClearAll has no result, so only the flag is pushed.
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int initialize_s(IntPtr l) {
		try {
			ConfigDataMgr self=(ConfigDataMgr)Utils.Singleton<ConfigDataMgr>.getInstance();
			self.initialize();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int DestroyInstance_s(IntPtr l) {
		try {
			ConfigDataMgr self=(ConfigDataMgr)Utils.Singleton<ConfigDataMgr>.getInstance();
			// True is pushed only after DestroyInstance returns. If it throws, the catch reports
			// the error instead.
			self.DestroyInstance();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int ReloadConfigData_s(IntPtr l) {
		try {
			ConfigDataMgr self=(ConfigDataMgr)Utils.Singleton<ConfigDataMgr>.getInstance();
			self.ReloadConfigData();
			SLua.LuaObject.pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsAllConfigLoaded_s(IntPtr l) {
		try {
			ConfigDataMgr self=(ConfigDataMgr)Utils.Singleton<ConfigDataMgr>.getInstance();
			bool ret=self.IsAllConfigLoaded();
			SLua.LuaObject.pushValue(l,true);
			// The flag comes first, so Lua receives the bool as its second return value.
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetConfigLoadProcess_s(IntPtr l) {
		try {
			ConfigDataMgr self=(ConfigDataMgr)Utils.Singleton<ConfigDataMgr>.getInstance();
			float ret=self.GetConfigLoadProcess();
			SLua.LuaObject.pushValue(l,true);
			// The float progress value reaches Lua as a number.
			SLua.LuaObject.pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetData_s(IntPtr l) {
		try {
			ConfigDataMgr self=(ConfigDataMgr)Utils.Singleton<ConfigDataMgr>.getInstance();
			ConfigDataType a1;
			// Called with a dot like the other statics: the type is the first argument.
			SLua.LuaObject.checkEnum<ConfigDataType>(l,1,out a1);
			ConfigDataCommon ret=self.GetData(a1);
			SLua.LuaObject.pushValue(l,true);
			// The cast to object selects the object overload of pushValue for the ConfigDataCommon
			// result.
			SLua.LuaObject.pushValue(l,(object)ret);
			return 2;
		}
		catch(Exception e) {
			return SLua.LuaObject.error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		// getTypeTable must come before the addMember calls, since they add to the table it opens.
		SLua.LuaObject.getTypeTable(l,"ConfigDataMgr");
		SLua.LuaObject.addMember(l,ClearAll_s);
		SLua.LuaObject.addMember(l,initialize_s);
		SLua.LuaObject.addMember(l,DestroyInstance_s);
		SLua.LuaObject.addMember(l,ReloadConfigData_s);
		SLua.LuaObject.addMember(l,IsAllConfigLoaded_s);
		SLua.LuaObject.addMember(l,GetConfigLoadProcess_s);
		SLua.LuaObject.addMember(l,GetData_s);
		// This call is last, after every member is added. It attaches the constructor and records
		// Singleton<ConfigDataMgr> as the base type.
		SLua.LuaObject.createTypeMetatable(l,constructor, typeof(ConfigDataMgr),typeof(Utils.Singleton<ConfigDataMgr>));
	}
}
