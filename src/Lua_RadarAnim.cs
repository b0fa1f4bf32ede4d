/*
 * Exposes the RadarAnim component to Lua scripts through SLua. reg builds the type table named
 * "RadarAnim", attaches each callback below as a method or as a getter/setter pair, and then
 * creates the metatable with UnityEngine.MonoBehaviour as the parent type. Every callback follows
 * the same protocol: it reads its arguments from the Lua stack, pushes true as a success flag
 * followed by any result, and returns the number of values pushed, so getters return 2 and setters
 * return 1. An exception thrown anywhere inside a callback is caught and handed to error, which
 * reports it to Lua instead of letting it cross into native code.
 */
using System;
using LuaInterface;
using SLua;
[UnityEngine.Scripting.Preserve]
public class Lua_RadarAnim : LuaObject {
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Reset(IntPtr l) {
		try {
			// Stack slot 1 holds the object the method was called on; the cast to RadarAnim fails
			// for any other object, and that failure is reported through the catch.
			RadarAnim self=(RadarAnim)checkSelf(l);
			self.Reset();
			// Reset returns nothing, so only the success flag is pushed and the count is 1.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Get_s(IntPtr l) {
		try {
			UnityEngine.GameObject arg0;
			// This is a static entry point with no self, so the GameObject argument sits in slot 1
			// rather than slot 2.
			checkType(l,1,out arg0);
			RadarAnim o=RadarAnim.Get(arg0);
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OnCompletion(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			RadarAnim.VoidDelegate v;
			// checkDelegate reports how Lua supplied the handler: op 0 replaces OnCompletion, 1
			// appends v and 2 removes it, mirroring =, += and -= in C#. Any other op leaves
			// OnCompletion unchanged but still pushes the success flag.
			int op=LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.OnCompletion=v;
			else if(op==1) self.OnCompletion+=v;
			else if(op==2) self.OnCompletion-=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_beginAnlge(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.beginAnlge);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_beginAnlge(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			float v;
			// Setters read the new value from slot 2, after the instance in slot 1, and assign it
			// directly with no range check, so any float is stored as given.
			checkType(l,2,out v);
			self.beginAnlge=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_endAngle(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.endAngle);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_endAngle(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			float v;
			checkType(l,2,out v);
			self.endAngle=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_newAngle(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.newAngle);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_newAngle(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			float v;
			checkType(l,2,out v);
			self.newAngle=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_m_Target(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.m_Target);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_m_Target(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			UnityEngine.GameObject v;
			// A GameObject is read from slot 2 and replaces the current target reference.
			checkType(l,2,out v);
			self.m_Target=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsMode2(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.IsMode2);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_IsMode2(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			bool v;
			// The Lua value in slot 2 is read as a bool before being stored in IsMode2.
			checkType(l,2,out v);
			self.IsMode2=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_enterAngle(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.enterAngle);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enterAngle(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			float v;
			checkType(l,2,out v);
			self.enterAngle=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MaskAngle(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.MaskAngle);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MaskAngle(IntPtr l) {
		try {
			RadarAnim self=(RadarAnim)checkSelf(l);
			float v;
			checkType(l,2,out v);
			self.MaskAngle=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	static public void reg(IntPtr l) {
		// getTypeTable must run first, because the addMember calls that follow fill the table it
		// opens; createTypeMetatable comes last, once every member has been added.
		getTypeTable(l,"RadarAnim");
		addMember(l,Reset);
		addMember(l,Get_s);
		// OnCompletion is given a null getter, so Lua can assign, add or remove handlers but
		// cannot read the delegate back.
		addMember(l,"OnCompletion",null,set_OnCompletion,true);
		addMember(l,"beginAnlge",get_beginAnlge,set_beginAnlge,true);
		addMember(l,"endAngle",get_endAngle,set_endAngle,true);
		addMember(l,"newAngle",get_newAngle,set_newAngle,true);
		addMember(l,"m_Target",get_m_Target,set_m_Target,true);
		addMember(l,"IsMode2",get_IsMode2,set_IsMode2,true);
		addMember(l,"enterAngle",get_enterAngle,set_enterAngle,true);
		addMember(l,"MaskAngle",get_MaskAngle,set_MaskAngle,true);
		// Naming MonoBehaviour as the parent type links this table to that type's bindings.
		createTypeMetatable(l,null, typeof(RadarAnim),typeof(UnityEngine.MonoBehaviour));
	}
}
