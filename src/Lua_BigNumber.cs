/*
 * Exposes BigNumber to Lua scripts through SLua. Each static method is a native-callable Lua
 * function: it reads its arguments off the Lua stack, calls the matching BigNumber constructor,
 * method or member, and pushes the results back. A successful call pushes true first and then any
 * return value, and its int result is the number of values pushed. Instance functions take the
 * BigNumber itself from stack slot 1 through checkSelf and their arguments from slot 2 onward. reg
 * builds the "BigNumber" type table, attaches the functions and property accessors, and installs
 * constructor as the creation hook.
 */
using LuaInterface;

/// <summary>
/// Declares no fields. All state lives in the BigNumber instances reached through the Lua state
/// pointer l that each function receives.
/// </summary>
public class Lua_BigNumber : SLua.LuaObject
{
	/// <summary>
	/// The attribute marks the method as a callback that native code invokes through the
	/// LuaCSFunction delegate type. Ahead-of-time compiled Mono builds need it on static functions
	/// handed to the Lua library.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(System.IntPtr l)
	{
		try
		{
            // Slot 1 is not read as an argument, so argc is the number of constructor arguments
            // plus one. With no arguments argc is 1 and the parameterless constructor runs.
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            if (argc == 1)
            {
                BigNumber o = new BigNumber();
                // The constructor reply is true followed by the new object, so scripts find the
                // instance in the second return value.
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            else if (argc == 3)
            {
                // Three slots means two arguments, both read as strings. This arity test comes
                // before the single-argument type tests below, so a two-argument call never
                // reaches them.
                System.String a1; 
				checkType(l,2,out a1);
				System.String a2; 
				checkType(l,3,out a2);
				BigNumber o = new BigNumber(a1,a2);
                pushValue(l, true);
                pushValue(l, o);
				return 2;
			}
            else if (matchType(l, argc, 2, typeof(System.String)))
            {
                // A single argument is tested as a string before it is tested as a BigNumber. A
                // value that passes this test is never offered to the BigNumber constructor.
                System.String a1; 
				checkType(l,2,out a1);
				BigNumber o = new BigNumber(a1);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            } 
            else if (matchType(l, argc, 2, typeof(BigNumber)))
            {
                BigNumber a1; 
				checkType(l,2,out a1);
				BigNumber o = new BigNumber(a1);
                pushValue(l, true);
                pushValue(l, o);
                return 2;
            }
            // Any other arity or argument type becomes a Lua error here. The instance methods
            // below behave differently: they report a mismatch by returning false plus a message.
            return error(l, "New object failed.");
		}
		catch (System.Exception e)
		{
			// Every function catches all exceptions and hands them to error, so none of them
			// propagates out of the callback into the Lua library.
			return error(l, e);
		}
	}

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int SetValue(System.IntPtr l)
    {
        try
        {
            // argc counts self as well as the arguments. A value of 2 means one value to assign,
            // in slot 2, and 3 means two strings in slots 2 and 3.
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            if (matchType(l, argc, 2, typeof(System.String)))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                self.SetValue(a1);
                // Only true is pushed, and anything SetValue itself returns is not passed back.
                // Lua observes the outcome only through self.
                pushValue(l, true);
                return 1;
            }
            else if (matchType(l, argc, 2, typeof(BigNumber)))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                BigNumber a1;
                checkType(l, 2, out a1);
                self.SetValue(a1);
                pushValue(l, true);
                return 1;
            }
            else if (argc == 3)
            {
                BigNumber self = (BigNumber)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                System.String a2;
                checkType(l, 3, out a2);
                self.SetValue(a1, a2);
                pushValue(l, true);
                return 1;
            }
            // A call matching no overload is not raised as an error. Lua receives false and a
            // message as two ordinary return values, so callers must check the first value.
            pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int ShortUnitInit(System.IntPtr l)
    {
        try
        {
            // No argument count is checked. Slots 2 and 3 are read as strings whatever was passed,
            // and any exception from reading them lands in the catch.
            BigNumber self = (BigNumber)checkSelf(l);
            System.String a1;
            checkType(l, 2, out a1);
            System.String a2;
            checkType(l, 3, out a2);
            self.ShortUnitInit(a1, a2);
            pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int UpdateShortUnit(System.IntPtr l)
    {
        try
        {
            // Takes nothing beyond self, so any extra values on the stack are ignored.
            BigNumber self = (BigNumber)checkSelf(l);
            self.UpdateShortUnit();
            pushValue(l, true);
            return 1;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int Add(System.IntPtr l)
    {
        try
        {
            // The same three-way dispatch is repeated in Sub and Mut. A string is tried first,
            // then a char array read with checkArray, then another BigNumber.
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            if (matchType(l, argc, 2, typeof(System.String)))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                self.Add(a1);
                // Whatever Add returns is not pushed. Lua receives only true and must read any
                // outcome from self afterwards.
                pushValue(l, true);
                return 1;
            }
            else if (matchType(l, argc, 2, typeof(char[])))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                char[] a1;
                checkArray(l, 2, out a1);
                self.Add(a1);
                pushValue(l, true);
                return 1;
            }
            else if (matchType(l, argc, 2, typeof(BigNumber)))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                BigNumber a1;
                checkType(l, 2, out a1);
                self.Add(a1);
                pushValue(l, true);
                return 1;
            }
            // Gives the same false-plus-message reply as SetValue when the argument matches none
            // of the three types.
            pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;

        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int Sub(System.IntPtr l)
    {
        try
        {
            // Mirrors Add: the overload tests run in the same order and a success returns a single
            // true.
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            if (matchType(l, argc, 2, typeof(System.String)))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                self.Sub(a1);
                pushValue(l, true);
                return 1;
            }
            else if (matchType(l, argc, 2, typeof(char[])))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                char[] a1;
                checkArray(l, 2, out a1);
                self.Sub(a1);
                pushValue(l, true);
                return 1;
            }
            else if (matchType(l, argc, 2, typeof(BigNumber)))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                BigNumber a1;
                checkType(l, 2, out a1);
                self.Sub(a1);
                pushValue(l, true);
                return 1;
            }
            pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;

        }  
        catch (System.Exception e)   
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int Mut(System.IntPtr l)
    {
        try
        {
            // Mirrors Add and Sub: string first, then char array, then BigNumber, with only true
            // returned on success.
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            if (matchType(l, argc, 2, typeof(System.String)))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                System.String a1;
                checkType(l, 2, out a1);
                self.Mut(a1);
                pushValue(l, true);
                return 1;
            }
            else if (matchType(l, argc, 2, typeof(char[])))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                char[] a1;
                checkArray(l, 2, out a1);
                self.Mut(a1);
                pushValue(l, true);
                return 1;
            }
            else if (matchType(l, argc, 2, typeof(BigNumber)))
            {
                BigNumber self = (BigNumber)checkSelf(l);
                BigNumber a1;
                checkType(l, 2, out a1);
                self.Mut(a1);
                pushValue(l, true);
                return 1;
            }
            pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int Des(System.IntPtr l)
    {
        try
        {
            int argc = LuaInterface.LuaDLL.lua_gettop(l);
            // The two arities return different shapes. With one argument Lua gets true and a
            // float. With two, it gets only true and nothing returned by Des is passed back.
            if (argc == 2)
            {
                BigNumber self = (BigNumber)checkSelf(l);
                BigNumber a1;
                checkType(l, 2, out a1);
                System.Single ret = self.Des(a1);
                pushValue(l, true);
                pushValue(l, ret);
                return 2;
            }
            else if (argc == 3)
            {
                BigNumber self = (BigNumber)checkSelf(l);
                BigNumber a1;
                checkType(l, 2, out a1);
                System.Boolean a2;
                checkType(l, 3, out a2);
                self.Des(a1, a2);
                pushValue(l, true);
                return 1;
            }
            // Any arity other than one or two arguments ends here with false and a message.
            pushValue(l, false);
            LuaDLL.lua_pushstring(l, "No matched override function to call");
            return 2;
        }
        catch(System.Exception e)
        {
            return error(l,e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int IsLessThanZero(System.IntPtr l)
    {
        try
        {
            BigNumber self = (BigNumber)checkSelf(l);
            // The answer is the second return value; the first is always the success flag true.
            System.Boolean ret = self.IsLessThanZero();
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int CompareOther(System.IntPtr l)
    {
        try
        {
            BigNumber self = (BigNumber)checkSelf(l);
            // The other value is read as a char array through checkArray, not as a BigNumber.
            // Compare below is the BigNumber-taking counterpart.
            System.Char[] a1; checkArray(l,2,out a1);
            System.Int32 ret = self.CompareOther(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int Compare(System.IntPtr l)
    {
        try
        {
            BigNumber self = (BigNumber)checkSelf(l);
            BigNumber a1;
            checkType(l, 2, out a1);
            // The int from Compare is pushed unchanged after true.
            System.Int32 ret = self.Compare(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int PrintString(System.IntPtr l)
    {
        try
        {
            BigNumber self = (BigNumber)checkSelf(l);
            System.Int32 a1;
            // Slot 2 is read as an integer and passed to PrintString. The resulting string comes
            // back as the second value.
            checkType(l, 2, out a1);
            System.String ret = self.PrintString(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int New_s(System.IntPtr l)
    {
        try
        {
            // Static functions have no self, so their first argument sits in slot 1 rather than
            // slot 2.
            System.String a1;
            checkType(l, 1, out a1);
            BigNumber ret = BigNumber.New(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static public int Copy_s(System.IntPtr l)
    {
        try
        {
            BigNumber a1;
            checkType(l, 1, out a1);
            // Reads the source BigNumber from slot 1, like New_s, and returns whatever
            // BigNumber.Copy produces after true.
            BigNumber ret = BigNumber.Copy(a1);
            pushValue(l, true);
            pushValue(l, ret);
            return 2;
        }
        catch (System.Exception e)
        {
            return error(l, e);
        }
    }

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_MaxDigit(System.IntPtr l)
	{
		try
		{
			// The property getters all follow this shape: read the member from self, push true and
			// the value, and return 2. The setters read slot 2, assign, push true and return 1.
			int v;
			BigNumber self=(BigNumber)checkSelf(l);
			v=self.MaxDigit;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_MaxDigit(System.IntPtr l)
	{
		try
		{
			BigNumber self=(BigNumber)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.MaxDigit=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bignum(System.IntPtr l)
	{
		try
		{
			char[] v;
			BigNumber self=(BigNumber)checkSelf(l);
			v=self.bignum;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_bignum(System.IntPtr l)
	{
		try
		{
			BigNumber self=(BigNumber)checkSelf(l);
			char[] v;
			// Array members are read with checkArray rather than checkType, matching how Add, Sub
			// and Mut read their char array overloads.
			checkArray(l,2,out v);
			self.bignum=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_decimalnum(System.IntPtr l)
	{
		try
		{
			char[] v;
			BigNumber self=(BigNumber)checkSelf(l);
			v=self.decimalnum;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_decimalnum(System.IntPtr l)
	{
		try
		{
			BigNumber self=(BigNumber)checkSelf(l);
			char[] v;
			checkArray(l,2,out v);
			self.decimalnum=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_bPositive(System.IntPtr l)
	{
		try
		{
			bool v;
			BigNumber self=(BigNumber)checkSelf(l);
			v=self.bPositive;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_bPositive(System.IntPtr l)
	{
		try
		{
			BigNumber self=(BigNumber)checkSelf(l);
			bool v;
			checkType(l,2,out v);
			self.bPositive=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_hundreds_place(System.IntPtr l)
	{
		try
		{
			// The single-character members are pushed and read as char values, both in this getter
			// and in its setter.
			char v;
			BigNumber self=(BigNumber)checkSelf(l);
			v=self.hundreds_place;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_hundreds_place(System.IntPtr l)
	{
		try
		{
			BigNumber self=(BigNumber)checkSelf(l);
			char v;
			checkType(l,2,out v);
			self.hundreds_place=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_tens_place(System.IntPtr l)
	{
		try
		{
			char v;
			BigNumber self=(BigNumber)checkSelf(l);
			v=self.tens_place;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_tens_place(System.IntPtr l)
	{
		try
		{
			BigNumber self=(BigNumber)checkSelf(l);
			char v;
			checkType(l,2,out v);
			self.tens_place=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_ones_place(System.IntPtr l)
	{
		try
		{
			char v;
			BigNumber self=(BigNumber)checkSelf(l);
			v=self.ones_place;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_ones_place(System.IntPtr l)
	{
		try
		{
			BigNumber self=(BigNumber)checkSelf(l);
			char v;
			checkType(l,2,out v);
			self.ones_place=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_decimal_place(System.IntPtr l)
	{
		try
		{
			char v;
			BigNumber self=(BigNumber)checkSelf(l);
			v=self.decimal_place;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_decimal_place(System.IntPtr l)
	{
		try
		{
			BigNumber self=(BigNumber)checkSelf(l);
			char v;
			checkType(l,2,out v);
			self.decimal_place=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_unit(System.IntPtr l)
	{
		try
		{
			int v;
			BigNumber self=(BigNumber)checkSelf(l);
			v=self.unit;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int set_unit(System.IntPtr l)
	{
		try
		{
			BigNumber self=(BigNumber)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.unit=v;
			pushValue(l,true);
			return 1;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static public int get_Length(System.IntPtr l)
	{
		try
		{
			System.Int32 v;
			BigNumber self=(BigNumber)checkSelf(l);
			// Length is read-only from Lua, because reg registers no setter for it.
			v=self.Length;
			pushValue(l,true);
			pushValue(l,v);
			return 2;
		}
		catch(System.Exception e)
		{
			return error(l,e);
		}
	}

	static public void reg(System.IntPtr l)
	{
		// The name passed to getTypeTable is the one scripts see. The member registrations sit
		// between this call and createTypeMetatable.
		getTypeTable(l,"BigNumber");
        addMember(l, SetValue);
        addMember(l, ShortUnitInit);
        addMember(l, UpdateShortUnit);
        addMember(l, Add);
		addMember(l, Sub);
		addMember(l, Mut);
		addMember(l, Des);
		addMember(l, IsLessThanZero);
		addMember(l, CompareOther);
		addMember(l, Compare);
		addMember(l, PrintString);
		// New_s and Copy_s are registered the same way as the instance functions. They differ only
		// in reading their argument from slot 1.
		addMember(l, New_s);
		addMember(l, Copy_s);
		// Each property is given a name string, a getter and a setter, and true as its last
		// argument.
		addMember(l, "MaxDigit", get_MaxDigit, set_MaxDigit, true);
		addMember(l, "bignum", get_bignum, set_bignum, true);
		addMember(l, "decimalnum", get_decimalnum, set_decimalnum, true);
		addMember(l, "bPositive", get_bPositive, set_bPositive, true);
		addMember(l, "hundreds_place", get_hundreds_place, set_hundreds_place, true);
		addMember(l, "tens_place", get_tens_place, set_tens_place, true);
		addMember(l, "ones_place", get_ones_place, set_ones_place, true);
		addMember(l, "decimal_place", get_decimal_place, set_decimal_place, true);
		addMember(l, "unit", get_unit, set_unit, true);
		// Passing null as the setter leaves Length without a write function.
		addMember(l, "Length", get_Length, null, true);
		// constructor is handed over here, so creating a BigNumber from Lua goes through its
		// argument-count dispatch.
		createTypeMetatable(l,constructor, typeof(BigNumber));
	}
}
