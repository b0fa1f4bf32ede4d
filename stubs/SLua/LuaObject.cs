// Stand-in for SLua's LuaObject: what the generated Lua_*.cs wrappers call to read arguments,
// push results and register a type, over a real Lua 5.4 state (KeraLua). C# objects live in Lua
// as userdata holding an id; arrays, lists and vectors go over as Lua tables.
// Every wrapper function returns its values after a leading flag (true, or false and a message);
// the Lua-side wrapper built by createTypeMetatable reads it and raises the Lua error itself, so no
// C# frame is ever unwound by Lua.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;
using LuaInterface;
using UnityEngine;

namespace SLua
{
    /// <summary>The ref forms of checkType (a class cannot overload out against ref).</summary>
    public class LuaObjectRef
    {
        public static bool checkType<T>(IntPtr l, int p, ref T v)
        {
            v = (T)LuaObject.ToCS(Lua.FromIntPtr(l), p, typeof(T));
            return true;
        }
    }

    public class LuaObject : LuaObjectRef
    {
        // Objects handed to Lua, by id, with the count of their userdata that Lua still holds.
        static readonly Dictionary<int, object> objects = new Dictionary<int, object>();
        static readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<int, int> holders = new Dictionary<int, int>();
        static int nextId;
        static readonly List<Delegate> keepAlive = new List<Delegate>();

        class Registration
        {
            public string name;
            public readonly Dictionary<string, LuaCSFunction> methods = new Dictionary<string, LuaCSFunction>(), statics = new Dictionary<string, LuaCSFunction>();
            public readonly Dictionary<string, LuaCSFunction> getters = new Dictionary<string, LuaCSFunction>(), setters = new Dictionary<string, LuaCSFunction>();
            public readonly Dictionary<string, LuaCSFunction> sgetters = new Dictionary<string, LuaCSFunction>(), ssetters = new Dictionary<string, LuaCSFunction>();
        }
        static Registration pending;

        internal static string Key(Type t) { return "slua:" + t.FullName; }

        // ---- reading arguments ----

        public static object checkSelf(IntPtr l)
        {
            object o = ToCS(Lua.FromIntPtr(l), 1, typeof(object));
            if (o == null) throw new Exception("expect self, but get nil or a non-object");
            return o;
        }

        public static bool checkType<T>(IntPtr l, int p, out T v)
        {
            v = (T)ToCS(Lua.FromIntPtr(l), p, typeof(T));
            return true;
        }

        public static bool checkArray<T>(IntPtr l, int p, out T[] v)
        {
            v = (T[])ToCS(Lua.FromIntPtr(l), p, typeof(T[]));
            return true;
        }

        public static bool checkEnum<T>(IntPtr l, int p, out T v) where T : struct
        {
            v = (T)ToCS(Lua.FromIntPtr(l), p, typeof(T));
            return true;
        }

        /// <summary>True when the arguments from index from to total are exactly of the given types.</summary>
        public static bool matchType(IntPtr l, int total, int from, params Type[] t)
        {
            if (total - from + 1 != t.Length) return false;
            Lua lua = Lua.FromIntPtr(l);
            for (int i = 0; i < t.Length; i++)
                if (!Matches(lua, from + i, t[i])) return false;
            return true;
        }

        static bool Matches(Lua lua, int p, Type t)
        {
            LuaType lt = lua.Type(p);
            if (t == typeof(string)) return lt == LuaType.String || lt == LuaType.Nil;
            if (t == typeof(bool)) return lt == LuaType.Boolean;
            if (t.IsPrimitive || t.IsEnum) return lt == LuaType.Number;
            if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color) || t.IsArray || typeof(IList).IsAssignableFrom(t))
                return lt == LuaType.Table || (t == typeof(char[]) && lt == LuaType.String);
            if (lt == LuaType.Nil) return !t.IsValueType;
            object o = lt == LuaType.UserData ? ObjectAt(lua, p) : null;
            return o != null && t.IsInstanceOfType(o);
        }

        static object ObjectAt(Lua lua, int p)
        {
            IntPtr ud = lua.ToUserData(p);
            if (ud == IntPtr.Zero) return null;
            object o;
            return objects.TryGetValue(Marshal.ReadInt32(ud), out o) ? o : null;
        }

        static string Name(Lua lua, int p) { return lua.TypeName(lua.Type(p)); }

        internal static object ToCS(Lua lua, int p, Type t)
        {
            LuaType lt = lua.Type(p);
            if (lt == LuaType.Nil || lt == LuaType.None)
            {
                if (t.IsValueType) throw new Exception(string.Format("expect {0} at arg {1}, but get nil", t.Name, p));
                return null;
            }
            if (t == typeof(object))
            {
                switch (lt)
                {
                    case LuaType.Boolean: return lua.ToBoolean(p);
                    case LuaType.Number: return lua.IsInteger(p) ? (object)lua.ToInteger(p) : lua.ToNumber(p);
                    case LuaType.String: return lua.ToString(p, false);
                    case LuaType.UserData: return ObjectAt(lua, p);
                    case LuaType.Table: return new LuaTable(lua, p);
                    case LuaType.Function: return new LuaFunction(lua, p);
                    default: return null;
                }
            }
            if (t == typeof(LuaFunction) && lt == LuaType.Function) return new LuaFunction(lua, p);
            if (t == typeof(LuaTable) && lt == LuaType.Table) return new LuaTable(lua, p);
            if (t == typeof(string) && lt == LuaType.String) return lua.ToString(p, false);
            if (t == typeof(bool) && lt == LuaType.Boolean) return lua.ToBoolean(p);
            if ((t.IsPrimitive || t.IsEnum) && t != typeof(bool) && lt == LuaType.Number)
            {
                if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(lua.ToNumber(p), t);
                double d = lua.ToNumber(p);
                if (d != Math.Floor(d)) throw new Exception(string.Format("expect {0} at arg {1}, but get {2}", t.Name, p, d));
                if (t.IsEnum) return Enum.ToObject(t, (long)d);
                if (t == typeof(char)) return (char)(long)d;
                return Convert.ChangeType((long)d, t);
            }
            if (t == typeof(char[]) && lt == LuaType.String) return lua.ToString(p, false).ToCharArray();
            if (lt == LuaType.Table)
            {
                int top = lua.GetTop(), at = lua.AbsIndex(p);
                try
                {
                    if (t == typeof(Vector2)) return new Vector2(Field(lua, at, "x"), Field(lua, at, "y"));
                    if (t == typeof(Vector3)) return new Vector3(Field(lua, at, "x"), Field(lua, at, "y"), Field(lua, at, "z"));
                    if (t == typeof(Color)) return new Color(Field(lua, at, "r"), Field(lua, at, "g"), Field(lua, at, "b"), Field(lua, at, "a"));
                    Type e = t.IsArray ? t.GetElementType() : t.IsGenericType && typeof(IList).IsAssignableFrom(t) ? t.GetGenericArguments()[0] : null;
                    if (e != null)
                    {
                        int n = (int)lua.RawLen(at);
                        IList list = t.IsArray ? (IList)Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
                        for (int i = 1; i <= n; i++)
                        {
                            lua.RawGetInteger(at, i);
                            object v = ToCS(lua, -1, e);
                            lua.Pop(1);
                            if (t.IsArray) list[i - 1] = v; else list.Add(v);
                        }
                        return list;
                    }
                }
                finally { lua.SetTop(top); }
            }
            if (lt == LuaType.UserData)
            {
                object o = ObjectAt(lua, p);
                if (o != null && t.IsInstanceOfType(o)) return o;
            }
            throw new Exception(string.Format("expect {0} at arg {1}, but get {2}", t.Name, p, Name(lua, p)));
        }

        static float Field(Lua lua, int at, string name)
        {
            lua.GetField(at, name);
            float v = (float)lua.ToNumber(-1);
            lua.Pop(1);
            return v;
        }

        // ---- pushing results ----

        public static void pushValue(IntPtr l, object o) { Push(Lua.FromIntPtr(l), o); }

        internal static void Push(Lua lua, object o)
        {
            if (o == null || (o is UnityEngine.Object && (UnityEngine.Object)o == null)) { lua.PushNil(); return; }
            switch (o)
            {
                case bool b: lua.PushBoolean(b); return;
                case string s: lua.PushString(s); return;
                case float f: lua.PushNumber(f); return;
                case double d: lua.PushNumber(d); return;
                case char c: lua.PushInteger(c); return;
                case Enum e: lua.PushInteger(Convert.ToInt64(e)); return;
                case Vector2 v2: PushTable(lua, "x", v2.x, "y", v2.y); return;
                case Vector3 v3: PushTable(lua, "x", v3.x, "y", v3.y, "z", v3.z); return;
                case Color col: PushTable(lua, "r", col.r, "g", col.g, "b", col.b, "a", col.a); return;
                case Rect r: PushTable(lua, "x", r.x, "y", r.y, "width", r.width, "height", r.height); return;
                case LuaTable t: t.Push(lua); return;
                case LuaFunction fn: fn.Push(lua); return;
            }
            if (o.GetType().IsPrimitive) { lua.PushInteger(Convert.ToInt64(o)); return; }
            if (o is IList)
            {
                IList list = (IList)o;
                lua.CreateTable(list.Count, 0);
                for (int i = 0; i < list.Count; i++) { Push(lua, list[i]); lua.RawSetInteger(-2, i + 1); }
                return;
            }
            int id;
            if (!ids.TryGetValue(o, out id)) { id = nextId++; objects[id] = o; ids[o] = id; holders[id] = 0; }
            holders[id]++;
            Marshal.WriteInt32(lua.NewUserData(4), id);
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                if (lua.GetMetaTable(Key(t)) != LuaType.Nil) { lua.SetMetaTable(-2); return; }
                lua.Pop(1);
            }
            lua.GetMetaTable("slua:object");
            lua.SetMetaTable(-2);
        }

        static void PushTable(Lua lua, params object[] kv)
        {
            lua.CreateTable(0, kv.Length / 2);
            for (int i = 0; i < kv.Length; i += 2) { lua.PushNumber((float)kv[i + 1]); lua.SetField(-2, (string)kv[i]); }
        }

        public static int error(IntPtr l, Exception e) { return error(l, e.Message); }

        public static int error(IntPtr l, string err)
        {
            Lua lua = Lua.FromIntPtr(l);
            lua.PushBoolean(false);
            lua.PushString(err);
            return 2;
        }

        // ---- registering a type ----

        public static void getTypeTable(IntPtr l, string t) { pending = new Registration { name = t }; }

        /// <summary>A method: named by the C# method, static when the name ends in "_s" (dropped).</summary>
        public static void addMember(IntPtr l, LuaCSFunction func)
        {
            string name = func.Method.Name;
            if (name.EndsWith("_s")) pending.statics[name.Substring(0, name.Length - 2)] = func;
            else pending.methods[name] = func;
        }

        public static void addMember(IntPtr l, string name, LuaCSFunction get, LuaCSFunction set, bool instance)
        {
            if (get != null) (instance ? pending.getters : pending.sgetters)[name] = get;
            if (set != null) (instance ? pending.setters : pending.ssetters)[name] = set;
        }

        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self) { createTypeMetatable(l, con, self, null); }

        /// <summary>Builds the type under its (dotted) global name: the class table holds the static
        /// members and calls the constructor; instances look up methods and properties here, then in
        /// the parent type's.</summary>
        public static void createTypeMetatable(IntPtr l, LuaCSFunction con, Type self, Type parent)
        {
            Lua lua = Lua.FromIntPtr(l);
            int top = lua.GetTop();
            lua.GetGlobal("__slua_class");
            lua.PushString(pending.name);
            lua.PushString(Key(self));
            if (parent != null) lua.PushString(Key(parent)); else lua.PushNil();
            foreach (Dictionary<string, LuaCSFunction> d in new[] { pending.methods, pending.statics, pending.getters, pending.setters, pending.sgetters, pending.ssetters })
            {
                lua.NewTable();
                foreach (KeyValuePair<string, LuaCSFunction> kv in d) { PushFunction(lua, kv.Value); lua.SetField(-2, kv.Key); }
            }
            if (con != null) PushFunction(lua, con); else lua.PushNil();
            if (lua.PCall(10, 0, 0) != LuaStatus.OK) Debug.LogError(lua.ToString(-1, false));
            lua.SetTop(top);
            pending = null;
        }

        /// <summary>Pushes a C# function; an exception that leaves it becomes its false flag and message.</summary>
        internal static void PushFunction(Lua lua, LuaCSFunction f)
        {
            KeraLua.LuaFunction native = l =>
            {
                try { return f(l); }
                catch (Exception e) { return error(l, e); }
            };
            lock (keepAlive) keepAlive.Add(native);
            lua.PushCFunction(native);
        }

        // The stand-in's own metamethods answer after a leading flag, as the wrappers do (the Lua side
        // wraps them in LuaState's boot script).

        /// <summary>__eq of C# objects: the same object behind both.</summary>
        internal static int Equal(IntPtr l)
        {
            Lua lua = Lua.FromIntPtr(l);
            lua.PushBoolean(true);
            lua.PushBoolean(ReferenceEquals(ObjectAt(lua, 1), ObjectAt(lua, 2)));
            return 2;
        }

        internal static int ToStringOf(IntPtr l)
        {
            Lua lua = Lua.FromIntPtr(l);
            object o = ObjectAt(lua, 1);
            string s = o == null ? "nil" : o.ToString();
            lua.PushBoolean(true);
            lua.PushString(s);
            return 2;
        }

        /// <summary>__gc: the object is let go when Lua holds no userdata of it any more.</summary>
        internal static int Release(IntPtr l)
        {
            Lua lua = Lua.FromIntPtr(l);
            int id = Marshal.ReadInt32(lua.ToUserData(1));
            if (--holders[id] == 0) { ids.Remove(objects[id]); objects.Remove(id); holders.Remove(id); }
            lua.PushBoolean(true);
            return 1;
        }
    }
}
