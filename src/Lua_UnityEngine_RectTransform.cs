/*
 * Exposes UnityEngine.RectTransform to Lua scripts run through SLua. Each static method is a
 * Lua-callable entry point: it reads the target object and its arguments from the Lua stack, calls
 * the matching Unity or DOTween member, and pushes results back. Every entry point follows the
 * same protocol. It pushes a leading boolean success flag, then any return value, and its int
 * result tells Lua how many values were pushed. Exceptions are caught and routed to SLua's error
 * helper so they do not cross the native boundary. reg builds the type table that binds the
 * Lua-side names to these functions, with UnityEngine.Transform as the base type.
 */
using DG.Tweening;

/// <summary>
/// Inherits from SLua.LuaObject, so the unqualified checkType, pushValue, matchType, addMember and
/// error calls below resolve to the same helpers as their fully qualified forms. The class holds no
/// fields, and every member is static and works only through the Lua state pointer l.
/// </summary>
public class Lua_UnityEngine_RectTransform : SLua.LuaObject
{

	/// <summary>
	/// MonoPInvokeCallback marks the method as a native callback so it can be handed to the Lua C
	/// library as a function pointer; every entry point below carries it for the same reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int constructor(System.IntPtr l)
	{
		try
		{
			// Builds a RectTransform with the parameterless constructor; any arguments passed from
			// Lua are not read.
			UnityEngine.RectTransform o = new UnityEngine.RectTransform();
			// The success flag goes first and the new object second, matching the count of 2
			// returned below.
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, o);
			return 2;
		}
		catch (System.Exception e)
		{
			// error turns the caught exception into the Lua-side failure result, and its return
			// value is what Lua takes as the number of results.
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int ForceUpdateRectTransforms(System.IntPtr l)
	{
		try
		{
			// checkSelf reads the receiver from stack index 1. If it holds another type, the cast
			// throws InvalidCastException, which lands in the catch below like any other failure.
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			self.ForceUpdateRectTransforms();
			// A void Unity call still pushes true so Lua can tell success from failure; returning
			// 1 reports that single value.
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetLocalCorners(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector3[] a1;
			// Reads the Lua array at index 2 into a1, and Unity then writes the rectangle's four
			// corners, in the object's local space, into that C# array.
			SLua.LuaObject.checkArray( l, 2, out a1 );
			self.GetLocalCorners(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int GetWorldCorners(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector3[] a1;
			SLua.LuaObject.checkArray( l, 2, out a1 );
			// Works like GetLocalCorners, except that Unity writes the corners in world space into
			// a1.
			self.GetWorldCorners(a1);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int SetInsetAndSizeFromParentEdge(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.RectTransform.Edge a1;
			// checkEnum converts the value at index 2 to RectTransform.Edge. The floats at 3 and 4
			// are the inset from that edge and the size, so (Left, 10, 200) places the rect 10
			// units in from the parent's left edge and 200 units wide.
			SLua.LuaObject.checkEnum(l, 2, out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			System.Single a3;
			SLua.LuaObject.checkType(l, 4, out a3);
			self.SetInsetAndSizeFromParentEdge(a1, a2, a3);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int SetSizeWithCurrentAnchors(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.RectTransform.Axis a1;
			// The Axis at index 2 picks horizontal or vertical, and the float at 3 is the wanted
			// size. With x anchors at 0 and 1 under a parent 400 wide, a size of 300 gives
			// sizeDelta.x of 300 - 400 = -100.
			SLua.LuaObject.checkEnum(l, 2, out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			self.SetSizeWithCurrentAnchors(a1, a2);
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOAnchorPos(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 a1 = default(UnityEngine.Vector2);
			// Struct arguments are read by ref into a default-initialized local, so the target
			// starts as (0,0) before SLua fills it from index 2.
			SLua.LuaObject.checkType(l, 2, ref a1);
			System.Single a2;
			// The float at 3 is the tween duration and the bool at 4 is DOTween's snapping flag;
			// positions 2 to 4 follow this layout in every DO binding that takes three arguments.
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			// The created tween is pushed after the flag so Lua can keep configuring or
			// controlling it; returning 2 reports both values.
			var ret=self.DOAnchorPos(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOAnchorPosX(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			System.Single a1;
			// Only the x target is read, as a plain float; duration and snapping sit at the same
			// positions as in DOAnchorPos.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			System.Boolean a3;
			SLua.LuaObject.checkType(l, 4, out a3);
			var ret=self.DOAnchorPosX(a1,a2,a3);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, ret);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOAnchorPosY(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			System.Single a1;
			// Same layout as DOAnchorPosX, but the float at 2 is the y target.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			System.Boolean a3;
			SLua.LuaObject.checkType(l, 4, out a3);
			var ret=self.DOAnchorPosY(a1,a2,a3);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, ret);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOAnchorPos3D(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector3 a1 = default(UnityEngine.Vector3);
			// Reads a full Vector3 target, so the tween drives anchoredPosition3D including its z
			// component.
			SLua.LuaObject.checkType(l, 2, ref a1);
			System.Single a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			var ret=self.DOAnchorPos3D(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOAnchorPos3DX(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			System.Single a1;
			// A single float target for the x axis of anchoredPosition3D, followed by duration and
			// snapping.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			System.Boolean a3;
			SLua.LuaObject.checkType(l, 4, out a3);
			var ret=self.DOAnchorPos3DX(a1,a2,a3);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, ret);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOAnchorPos3DY(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			System.Single a1;
			// Same as DOAnchorPos3DX, with the float at 2 used as the y target.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			System.Boolean a3;
			SLua.LuaObject.checkType(l, 4, out a3);
			var ret=self.DOAnchorPos3DY(a1,a2,a3);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, ret);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOAnchorPos3DZ(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			System.Single a1;
			// Same as DOAnchorPos3DX, with the float at 2 used as the z target.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			System.Boolean a3;
			SLua.LuaObject.checkType(l, 4, out a3);
			var ret=self.DOAnchorPos3DZ(a1,a2,a3);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, ret);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOAnchorMax(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 a1 = default(UnityEngine.Vector2);
			// Reads the target anchorMax as a Vector2 at index 2, with duration at 3 and snapping
			// at 4.
			SLua.LuaObject.checkType(l, 2, ref a1);
			System.Single a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			var ret=self.DOAnchorMax(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOAnchorMin(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 a1 = default(UnityEngine.Vector2);
			// Reads the target anchorMin as a Vector2 at index 2, with duration at 3 and snapping
			// at 4.
			SLua.LuaObject.checkType(l, 2, ref a1);
			System.Single a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			var ret=self.DOAnchorMin(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOPivot(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 a1 = default(UnityEngine.Vector2);
			// Pivot tweens take only a target and a duration; no snapping flag is read, so the
			// result count still covers just the flag and the tween.
			SLua.LuaObject.checkType(l, 2, ref a1);
			System.Single a2;
			checkType(l,3,out a2);
			var ret=self.DOPivot(a1,a2);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOPivotX(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			System.Single a1;
			// A single float pivot x target at index 2 and the duration at 3.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			var ret=self.DOPivotX(a1,a2);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, ret);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOPivotY(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			System.Single a1;
			// A single float pivot y target at index 2 and the duration at 3.
			SLua.LuaObject.checkType(l, 2, out a1);
			System.Single a2;
			SLua.LuaObject.checkType(l, 3, out a2);
			var ret=self.DOPivotY(a1,a2);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, ret);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOSizeDelta(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 a1 = default(UnityEngine.Vector2);
			// Reads the target sizeDelta as a Vector2 at index 2, with duration at 3 and snapping
			// at 4.
			SLua.LuaObject.checkType(l, 2, ref a1);
			System.Single a2;
			checkType(l,3,out a2);
			System.Boolean a3;
			checkType(l,4,out a3);
			var ret=self.DOSizeDelta(a1,a2,a3);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOPunchAnchorPos(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 a1 = default(UnityEngine.Vector2);
			// Five arguments are read: the punch vector at 2, duration at 3, an Int32 vibrato
			// count at 4, a float elasticity at 5 and snapping at 6.
			SLua.LuaObject.checkType(l, 2, ref a1);
			System.Single a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Single a4;
			checkType(l,5,out a4);
			System.Boolean a5;
			checkType(l,6,out a5);
			var ret=self.DOPunchAnchorPos(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOShakeAnchorPos(System.IntPtr l)
	{
		try
		{
			// argc is the stack height including self, so a full call with six arguments gives 7.
			int argc = LuaInterface.LuaDLL.lua_gettop(l);
			// matchType compares the stack from index 2 against the listed six types. The overload
			// with a Vector2 strength at index 3 is tried first.
			if(matchType(l,argc,2,typeof(System.Single),typeof(UnityEngine.Vector2),typeof(System.Int32),typeof(System.Single),typeof(System.Boolean),typeof(System.Boolean)))
			{
				UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
				System.Single a1;
				// Duration leads here, unlike the other DO bindings where the target value comes
				// first; strength follows at index 3.
				checkType(l,2,out a1);
				UnityEngine.Vector2 a2 = default(UnityEngine.Vector2);
				SLua.LuaObject.checkType(l, 3, ref a2);
				System.Int32 a3;
				checkType(l,4,out a3);
				System.Single a4;
				checkType(l,5,out a4);
				System.Boolean a5;
				checkType(l,6,out a5);
				System.Boolean a6;
				checkType(l,7,out a6);
				var ret=self.DOShakeAnchorPos(a1,a2,a3,a4,a5,a6);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,argc,2,typeof(System.Single),typeof(System.Single),typeof(System.Int32),typeof(System.Single),typeof(System.Boolean),typeof(System.Boolean)))
			{
				UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
				System.Single a1;
				checkType(l,2,out a1);
				System.Single a2;
				checkType(l,3,out a2);
				System.Int32 a3;
				checkType(l,4,out a3);
				System.Single a4;
				checkType(l,5,out a4);
				System.Boolean a5;
				checkType(l,6,out a5);
				System.Boolean a6;
				checkType(l,7,out a6);
				var ret=self.DOShakeAnchorPos(a1,a2,a3,a4,a5,a6);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// Reached when neither signature matches. Unlike the other failure paths, this pushes
			// false and a message itself instead of calling error, so Lua gets two values
			// describing the mismatch.
			pushValue(l,false);
			LuaInterface.LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int DOJumpAnchorPos(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 a1 = default(UnityEngine.Vector2);
			// Five arguments are read: the end position at 2, jump power at 3, an Int32 jump count
			// at 4, duration at 5 and snapping at 6.
			SLua.LuaObject.checkType(l, 2, ref a1);
			System.Single a2;
			checkType(l,3,out a2);
			System.Int32 a3;
			checkType(l,4,out a3);
			System.Single a4;
			checkType(l,5,out a4);
			System.Boolean a5;
			checkType(l,6,out a5);
			// DOTween returns a Sequence here instead of a single tweener; it is pushed to Lua in
			// the same way.
			var ret=self.DOJumpAnchorPos(a1,a2,a3,a4,a5);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_rect(System.IntPtr l)
	{
		try
		{
			// Getters push the flag and then the current value, returning 2. rect is computed by
			// Unity from the anchors, sizeDelta and pivot, and reg registers no setter for it.
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.rect);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_anchorMin(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.anchorMin);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_anchorMin(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			// Setters read the new value from index 2 and return only the flag; the assigned value
			// is not pushed back.
			UnityEngine.Vector2 v = default(UnityEngine.Vector2);
			SLua.LuaObject.checkType(l, 2, ref v);
			self.anchorMin = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_anchorMax(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.anchorMax);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_anchorMax(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 v = default(UnityEngine.Vector2);
			SLua.LuaObject.checkType(l, 2, ref v);
			// anchorMax pairs with anchorMin to set the span the rect stretches over inside its
			// parent.
			self.anchorMax = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_anchoredPosition(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.anchoredPosition);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_anchoredPosition(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 v = default(UnityEngine.Vector2);
			SLua.LuaObject.checkType(l, 2, ref v);
			// anchoredPosition is the pivot's offset from the anchor reference point, so the same
			// value lands in different places under different anchors.
			self.anchoredPosition = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_sizeDelta(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.sizeDelta);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_sizeDelta(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 v = default(UnityEngine.Vector2);
			SLua.LuaObject.checkType(l, 2, ref v);
			// sizeDelta is the size minus the anchor span. With anchors stretched across a
			// 400-wide parent, a sizeDelta.x of 0 gives a width of 400 and -20 gives 380.
			self.sizeDelta = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_pivot(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.pivot);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_pivot(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 v = default(UnityEngine.Vector2);
			SLua.LuaObject.checkType(l, 2, ref v);
			// The value is assigned as read, with no range check in this binding.
			self.pivot = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_anchoredPosition3D(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.anchoredPosition3D);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_anchoredPosition3D(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			// Unlike set_anchoredPosition, this also sets the z component from the Vector3 at
			// index 2.
			UnityEngine.Vector3 v = default(UnityEngine.Vector3);
			SLua.LuaObject.checkType(l, 2, ref v);
			self.anchoredPosition3D = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_offsetMin(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.offsetMin);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_offsetMin(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 v = default(UnityEngine.Vector2);
			SLua.LuaObject.checkType(l, 2, ref v);
			// Setting offsetMin moves the rect's lower-left edge and so changes sizeDelta and
			// anchoredPosition together. With pivot x 0.5, lowering offsetMin.x by 10 grows
			// sizeDelta.x by 10 and shifts anchoredPosition.x by -5.
			self.offsetMin = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int get_offsetMax(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			SLua.LuaObject.pushValue(l, true);
			SLua.LuaObject.pushValue(l, self.offsetMax);
			return 2;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	public static int set_offsetMax(System.IntPtr l)
	{
		try
		{
			UnityEngine.RectTransform self = (UnityEngine.RectTransform)SLua.LuaObject.checkSelf(l);
			UnityEngine.Vector2 v = default(UnityEngine.Vector2);
			SLua.LuaObject.checkType(l, 2, ref v);
			// Setting offsetMax moves the upper-right edge. With pivot x 0.5, raising offsetMax.x
			// by 10 grows sizeDelta.x by 10 and shifts anchoredPosition.x by +5.
			self.offsetMax = v;
			SLua.LuaObject.pushValue(l, true);
			return 1;
		}
		catch (System.Exception e)
		{
			return SLua.LuaObject.error(l, e);
		}
	}

	public static void reg(System.IntPtr l)
	{
		// getTypeTable opens the table for this type name, the addMember calls fill it, and
		// createTypeMetatable at the end turns it into the type's metatable, so that call has to
		// stay last.
		SLua.LuaObject.getTypeTable(l, "UnityEngine.RectTransform");
		// The one-argument form registers a method function, with its Lua name taken from the
		// delegate's method name.
		addMember(l, ForceUpdateRectTransforms);
		addMember(l, GetLocalCorners);
		addMember(l, GetWorldCorners);
		addMember(l, SetInsetAndSizeFromParentEdge);
		addMember(l, SetSizeWithCurrentAnchors);
		addMember(l, DOAnchorPos);
		addMember(l, DOAnchorPosX);
		addMember(l, DOAnchorPosY);
		addMember(l, DOAnchorPos3D);
		addMember(l, DOAnchorPos3DX);
		addMember(l, DOAnchorPos3DY);
		addMember(l, DOAnchorPos3DZ);
		addMember(l, DOAnchorMax);
		addMember(l, DOAnchorMin);
		addMember(l, DOPivot);
		addMember(l, DOPivotX);
		addMember(l, DOPivotY);
		addMember(l, DOSizeDelta);
		addMember(l, DOPunchAnchorPos);
		addMember(l, DOShakeAnchorPos);
		addMember(l, DOJumpAnchorPos);
		// The property form takes the Lua name, getter, setter and true for an instance member.
		// rect passes null as its setter, so Lua can read it but not assign it.
		addMember(l, "rect", get_rect, null, true);
		addMember(l, "anchorMin", get_anchorMin, set_anchorMin, true);
		addMember(l, "anchorMax", get_anchorMax, set_anchorMax, true);
		addMember(l, "anchoredPosition", get_anchoredPosition, set_anchoredPosition, true);
		addMember(l, "sizeDelta", get_sizeDelta, set_sizeDelta, true);
		addMember(l, "pivot", get_pivot, set_pivot, true);
		addMember(l, "anchoredPosition3D", get_anchoredPosition3D, set_anchoredPosition3D, true);
		addMember(l, "offsetMin", get_offsetMin, set_offsetMin, true);
		addMember(l, "offsetMax", get_offsetMax, set_offsetMax, true);
		// Passes constructor for creating the object from Lua and names UnityEngine.Transform as
		// the parent type, so members not listed here are looked up through that parent link.
		createTypeMetatable(l, constructor, typeof(UnityEngine.RectTransform), typeof(UnityEngine.Transform));
	}
}
