using System;
using System.Collections.Generic;
using LuaInterface;

namespace SLua
{
    /// <summary>
    /// Turns a Lua function into a C# delegate that calls it. A plain function assigns (op 0);
    /// {"+=", f} adds (op 1) and {"-=", f} removes (op 2) the delegate of that function.
    /// </summary>
    public class LuaDelegation : LuaObject
    {
        static Dictionary<LuaFunction, Delegate> _delegates = new Dictionary<LuaFunction, Delegate>();

        static int checkFunction(IntPtr l, int p, out LuaFunction f)
        {
            int op = 0;
            object v;
            checkType(l, p, out v);
            LuaTable t = v as LuaTable;
            if (t != null)
            {
                op = "+=".Equals(t[1]) ? 1 : "-=".Equals(t[1]) ? 2 : 0;
                f = t[2] as LuaFunction;
            }
            else
            {
                f = v as LuaFunction;
            }
            if (f == null)
            {
                throw new Exception("expect function or {\"+=\", function} at arg " + p);
            }
            return op;
        }

        public static int checkDelegate(IntPtr l, int p, out RadarAnim.VoidDelegate ua)
        {
            LuaFunction f;
            int op = checkFunction(l, p, out f);
            Delegate d;
            if (!_delegates.TryGetValue(f, out d))
            {
                d = new RadarAnim.VoidDelegate(() => f.call());
                _delegates[f] = d;
            }
            ua = (RadarAnim.VoidDelegate)d;
            return op;
        }
    }
}
