/*
 * Exposes SkillBulletData to Lua through SLua, with one static callback for the constructor, each
 * method, and each field's getter and setter. Every callback reads its arguments off the Lua stack
 * at l, calls into the C# object, and pushes the results back. Each callback pushes a true status
 * flag before any result and returns the count of values it pushed, so Lua receives the flag
 * first. Any exception is caught and handed to error rather than escaping into native code. reg
 * ties it together: it opens the SkillBulletData type table, registers the four methods and the
 * field properties, then builds the metatable with constructor as the creation hook.
 */
using System;
using SLua;
using LuaInterface;
using System.Collections.Generic;
/// <summary>
/// Derives from LuaObject to inherit checkSelf, checkType, pushValue, error and the registration
/// helpers called unqualified below; every member is static because Lua invokes each one as a plain
/// C function pointer with only the state l.
/// </summary>
public class Lua_SkillBulletData : LuaObject {
	/// <summary>
	/// Marks the method as a native callback so it can still be called through a function pointer
	/// from Lua when managed code is compiled ahead of time; every callback in this class carries
	/// the same attribute for that reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int constructor(IntPtr l) {
		try {
				// No arguments are read from the stack, so anything Lua passes to the constructor
				// is ignored and the parameterless SkillBulletData constructor is always used.
				SkillBulletData o;
				o=new SkillBulletData();
				// The flag comes first and the new object second, so the return value of 2 counts
				// both; returning 1 would leave Lua with only the flag.
				pushValue(l,true);
				pushValue(l,o);
				return 2;
		}
		catch(Exception e) {
			// Whatever error returns becomes this callback's result count, so a failure reports
			// through the same channel as a success instead of letting the exception cross the
			// native boundary.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int SetSkillExplodeData(IntPtr l) {
		try {
			// The receiver sits in stack slot 1, because a Lua colon call passes the object first.
			// If it is not a SkillBulletData, the cast throws and the catch below reports it.
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			SkillExplodeData a1;
			// The method argument is read from slot 2, right after the receiver.
			checkType(l,2,out a1);
			self.SetSkillExplodeData(a1);
			// Only the flag is pushed and 1 is returned, so no result from SetSkillExplodeData
			// reaches Lua.
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int RemoveSkillExplodeData(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			SkillExplodeData a1;
			checkType(l,2,out a1);
			// Same shape as SetSkillExplodeData: the receiver comes from slot 1, the
			// SkillExplodeData from slot 2, and only the flag goes back.
			self.RemoveSkillExplodeData(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ClearSkillExplodeData(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// Takes no argument beyond the receiver, so any extra values Lua passes are never
			// read.
			self.ClearSkillExplodeData();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetSkillExplodeData(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Int32 a1;
			// Unlike Set and Remove, this method takes an Int32 rather than a SkillExplodeData, so
			// checkType converts slot 2 to an integer.
			checkType(l,2,out a1);
			var ret=self.GetSkillExplodeData(a1);
			pushValue(l,true);
			// Whatever GetSkillExplodeData returns is pushed after the flag, and the count of 2
			// covers both.
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_id(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.id);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_id(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.id=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_state(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.state);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_state(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Int32 v;
			// checkType reads slot 2 as Int32 for the integer fields id, state, nFlyType,
			// nAttackCount and ownerid.
			checkType(l,2,out v);
			self.state=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_nFlyType(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.nFlyType);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_nFlyType(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.nFlyType=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_nAttackCount(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.nAttackCount);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_nAttackCount(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.nAttackCount=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ownerid(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ownerid);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ownerid(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.ownerid=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_radius(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.radius);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_radius(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// Lua numbers are doubles, but radius is Single, so the value is narrowed. For
			// example, 0.1 is stored as 0.100000001490116… and reads back that way through
			// get_radius. The same narrowing applies to every float field below.
			System.Single v;
			checkType(l,2,out v);
			self.radius=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_obj(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.obj);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_obj(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// obj holds a UnityEngine.Transform reference read from slot 2. Assigning it only
			// changes which Transform the field points at.
			UnityEngine.Transform v;
			checkType(l,2,out v);
			self.obj=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dir(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			// Vector3 is a struct, so Lua receives a copy of dir. Changing that copy's components
			// in Lua leaves the field untouched.
			pushValue(l,self.dir);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dir(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			UnityEngine.Vector3 v;
			checkType(l,2,out v);
			// Because of that copy, changing dir from Lua means building or editing a vector and
			// assigning the whole value back through this setter.
			self.dir=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_speed(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.speed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_speed(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.speed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_scaleSpeed(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.scaleSpeed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_scaleSpeed(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.scaleSpeed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rotateSpeed(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.rotateSpeed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rotateSpeed(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.rotateSpeed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_power(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.power);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_power(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// power is a BigNumber rather than a Lua number, so slot 2 must hold a value checkType
			// can read as that type.
			BigNumber v;
			checkType(l,2,out v);
			self.power=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_intervalTime(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.intervalTime);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_intervalTime(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.intervalTime=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isLeft(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isLeft);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isLeft(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// isLeft and bCheckCollsion are both read as System.Boolean.
			System.Boolean v;
			checkType(l,2,out v);
			self.isLeft=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bCheckCollsion(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.bCheckCollsion);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bCheckCollsion(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.bCheckCollsion=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_collisions(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.collisions);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_collisions(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// The field is replaced by the list checkType produces from slot 2, rather than having
			// its existing list edited in place.
			System.Collections.Generic.List<System.Int32> v;
			checkType(l,2,out v);
			self.collisions=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bind(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.bind);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_bind(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			UnityEngine.Transform v;
			checkType(l,2,out v);
			self.bind=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_belongAirHead(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.belongAirHead);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_belongAirHead(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// belongAirHead has the same type as the receiver, so one SkillBulletData can be
			// linked to another, or to itself, from Lua.
			SkillBulletData v;
			checkType(l,2,out v);
			self.belongAirHead=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_headingTo(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.headingTo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_headingTo(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			UnityEngine.Vector3 v;
			// headingTo is a Vector3 like dir and follows the same copy-then-assign-back rule.
			checkType(l,2,out v);
			self.headingTo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_skillExplodeDatas(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			// This property gives Lua direct access to the skillExplodeDatas field, separate from
			// the SetSkillExplodeData, RemoveSkillExplodeData and ClearSkillExplodeData methods
			// registered above.
			pushValue(l,self.skillExplodeDatas);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_skillExplodeDatas(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Collections.Generic.List<SkillExplodeData> v;
			checkType(l,2,out v);
			// The setter swaps the whole list reference in one assignment and calls none of the
			// explode-data methods.
			self.skillExplodeDatas=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get__updateskillExplodeDatas(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			// A second List<SkillExplodeData> field, exposed on its own under its
			// leading-underscore name.
			pushValue(l,self._updateskillExplodeDatas);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set__updateskillExplodeDatas(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Collections.Generic.List<SkillExplodeData> v;
			checkType(l,2,out v);
			// Replaced wholesale like skillExplodeDatas, and independently of it.
			self._updateskillExplodeDatas=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_tarGo(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.tarGo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_tarGo(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// tarGo is read from slot 2 as a UnityEngine.GameObject, unlike obj and bind, which
			// take Transforms.
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.tarGo=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AccelerationPeriod(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AccelerationPeriod);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AccelerationPeriod(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			// AccelerationPeriod, AngleSpeed, MaxRatTime and passTime are all float fields, so
			// each is narrowed from a Lua double as described for radius.
			self.AccelerationPeriod=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_AngleSpeed(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.AngleSpeed);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_AngleSpeed(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.AngleSpeed=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MaxRatTime(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.MaxRatTime);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MaxRatTime(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.MaxRatTime=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_passTime(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.passTime);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_passTime(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.passTime=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fightRange(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fightRange);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fightRange(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// fightRange is a Vector2, so it is passed by value and, like dir, must be assigned
			// back whole after editing.
			UnityEngine.Vector2 v;
			checkType(l,2,out v);
			self.fightRange=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_shootTime(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.shootTime);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_shootTime(IntPtr l) {
		try {
			SkillBulletData self=(SkillBulletData)checkSelf(l);
			// shootTime is the only System.Double field, so it keeps a Lua number's full precision
			// without narrowing.
			System.Double v;
			checkType(l,2,out v);
			self.shootTime=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// reg must run against a Lua state before any script there can construct SkillBulletData or
	/// reach its members.
	/// </summary>
	static public void reg(IntPtr l) {
		// getTypeTable opens the table that the following addMember calls fill in. The order
		// matters: members are added after it is opened and before createTypeMetatable closes
		// registration.
		getTypeTable(l,"SkillBulletData");
		// The four methods are registered without an explicit name string, so Lua sees each under
		// its callback's own name.
		addMember(l,SetSkillExplodeData);
		addMember(l,RemoveSkillExplodeData);
		addMember(l,ClearSkillExplodeData);
		addMember(l,GetSkillExplodeData);
		// Each field is registered as a property with its getter and setter pair, and the trailing
		// true marks it as an instance member. The name strings are what Lua scripts must use,
		// spelled exactly as written, including bCheckCollsion and _updateskillExplodeDatas.
		addMember(l,"id",get_id,set_id,true);
		addMember(l,"state",get_state,set_state,true);
		addMember(l,"nFlyType",get_nFlyType,set_nFlyType,true);
		addMember(l,"nAttackCount",get_nAttackCount,set_nAttackCount,true);
		addMember(l,"ownerid",get_ownerid,set_ownerid,true);
		addMember(l,"radius",get_radius,set_radius,true);
		addMember(l,"obj",get_obj,set_obj,true);
		addMember(l,"dir",get_dir,set_dir,true);
		addMember(l,"speed",get_speed,set_speed,true);
		addMember(l,"scaleSpeed",get_scaleSpeed,set_scaleSpeed,true);
		addMember(l,"rotateSpeed",get_rotateSpeed,set_rotateSpeed,true);
		addMember(l,"power",get_power,set_power,true);
		addMember(l,"intervalTime",get_intervalTime,set_intervalTime,true);
		addMember(l,"isLeft",get_isLeft,set_isLeft,true);
		addMember(l,"bCheckCollsion",get_bCheckCollsion,set_bCheckCollsion,true);
		addMember(l,"collisions",get_collisions,set_collisions,true);
		addMember(l,"bind",get_bind,set_bind,true);
		addMember(l,"belongAirHead",get_belongAirHead,set_belongAirHead,true);
		addMember(l,"headingTo",get_headingTo,set_headingTo,true);
		addMember(l,"skillExplodeDatas",get_skillExplodeDatas,set_skillExplodeDatas,true);
		addMember(l,"_updateskillExplodeDatas",get__updateskillExplodeDatas,set__updateskillExplodeDatas,true);
		addMember(l,"tarGo",get_tarGo,set_tarGo,true);
		addMember(l,"AccelerationPeriod",get_AccelerationPeriod,set_AccelerationPeriod,true);
		addMember(l,"AngleSpeed",get_AngleSpeed,set_AngleSpeed,true);
		addMember(l,"MaxRatTime",get_MaxRatTime,set_MaxRatTime,true);
		addMember(l,"passTime",get_passTime,set_passTime,true);
		addMember(l,"fightRange",get_fightRange,set_fightRange,true);
		addMember(l,"shootTime",get_shootTime,set_shootTime,true);
		// Runs last and binds constructor as the creation function for typeof(SkillBulletData), so
		// calling the type from Lua reaches the constructor callback.
		createTypeMetatable(l,constructor, typeof(SkillBulletData));
	}
}
