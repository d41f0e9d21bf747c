// Stand-in for tolua's ToLua: moves values between the Lua stack and C#. nil, booleans, numbers
// and strings are Lua's own; Vector3, Color and Ray are plain tables; a C# object is a userdata
// whose metatable is the class table of its nearest registered type.
using System;
using System.Linq;
using System.Linq.Expressions;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    /// <summary>
    /// Every conversion acts on LuaState.current, the latest LuaState made. The Check methods throw
    /// a LuaException with a bad-argument message, which the thunk returns as false and the
    /// message. CheckObject and CheckString give null for nil, and CheckObject turns a number into
    /// an enum. ToVar gives each Lua function or table its single LuaBaseRef and maps a userdata
    /// back through the objects dictionary, with anything not found there coming back as null.
    /// Table fields are read raw, and a missing one gives 0, or 1 for alpha. Push picks by runtime
    /// type, and any type it doesn't list becomes a userdata.
    /// </summary>
    public static class ToLua
    {
        internal static Exception ArgError(IntPtr L, int stackPos, string expected)
        {
            Lua lua = LuaDLL.State(L);
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})",
                stackPos, expected, lua.TypeName(lua.Type(stackPos))));
        }

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = LuaDLL.lua_gettop(L);
            if (n != count)
                throw new LuaException(string.Format("no overload for method takes '{0}' arguments", n));
        }

        public static object ToObject(IntPtr L, int stackPos)
        {
            Lua lua = LuaDLL.State(L);
            object o = null;
            if (lua.IsUserData(stackPos)) LuaState.current.objects.TryGetValue(lua.ToUserData(stackPos), out o);
            return o;
        }

        public static object CheckObject(IntPtr L, int stackPos, Type type)
        {
            Lua lua = LuaDLL.State(L);
            if (type.IsEnum && lua.IsNumber(stackPos)) return Enum.ToObject(type, (long)lua.ToNumber(stackPos));
            object o = ToObject(L, stackPos);
            if (lua.IsNil(stackPos) || type.IsInstanceOfType(o)) return o;
            throw ArgError(L, stackPos, type.FullName);
        }

        public static object CheckObject<T>(IntPtr L, int stackPos)
        {
            return CheckObject(L, stackPos, typeof(T));
        }

        public static string CheckString(IntPtr L, int stackPos)
        {
            Lua lua = LuaDLL.State(L);
            if (lua.IsNil(stackPos)) return null;
            if (lua.Type(stackPos) != LuaType.String) throw ArgError(L, stackPos, "string");
            return lua.ToString(stackPos, false);
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int stackPos)
        {
            if (LuaDLL.State(L).Type(stackPos) != LuaType.Function) throw ArgError(L, stackPos, "function");
            return (LuaFunction)LuaState.current.ToRef(stackPos);
        }

        public static LuaTable CheckLuaTable(IntPtr L, int stackPos)
        {
            if (LuaDLL.State(L).Type(stackPos) != LuaType.Table) throw ArgError(L, stackPos, "table");
            return (LuaTable)LuaState.current.ToRef(stackPos);
        }

        public static T CheckDelegate<T>(IntPtr L, int stackPos) where T : Delegate
        {
            LuaType type = LuaDLL.State(L).Type(stackPos);
            if (type == LuaType.Function) return DelegateTraits<T>.Create(CheckLuaFunction(L, stackPos));
            return (T)CheckObject(L, stackPos, typeof(T));
        }

        // Pushes a field of the table at stackPos, read raw: no metamethod runs (it might raise).
        static void RawField(IntPtr L, int stackPos, string name)
        {
            Lua lua = LuaDLL.State(L);
            stackPos = lua.AbsIndex(stackPos);
            if (!lua.IsTable(stackPos)) throw ArgError(L, stackPos, "table");
            lua.PushString(name);
            lua.RawGet(stackPos);
        }

        // A field of the table at stackPos as a number.
        static float Field(IntPtr L, int stackPos, string name, float unset = 0f)
        {
            Lua lua = LuaDLL.State(L);
            RawField(L, stackPos, name);
            float f = lua.IsNumber(-1) ? (float)lua.ToNumber(-1) : unset;
            lua.Pop(1);
            return f;
        }

        public static Vector3 ToVector3(IntPtr L, int stackPos)
        {
            return new Vector3(Field(L, stackPos, "x"), Field(L, stackPos, "y"), Field(L, stackPos, "z"));
        }

        public static Color ToColor(IntPtr L, int stackPos)
        {
            return new Color(Field(L, stackPos, "r"), Field(L, stackPos, "g"), Field(L, stackPos, "b"), Field(L, stackPos, "a", 1f));
        }

        public static Ray ToRay(IntPtr L, int stackPos)
        {
            Lua lua = LuaDLL.State(L);
            stackPos = lua.AbsIndex(stackPos);
            RawField(L, stackPos, "origin");
            RawField(L, stackPos, "direction");
            Ray ray = new Ray(ToVector3(L, -2), ToVector3(L, -1));
            lua.Pop(2);
            return ray;
        }

        public static object ToVar(IntPtr L, int stackPos)
        {
            Lua lua = LuaDLL.State(L);
            switch (lua.Type(stackPos))
            {
                case LuaType.Boolean: return lua.ToBoolean(stackPos);
                case LuaType.Number: return lua.ToNumber(stackPos);
                case LuaType.String: return lua.ToString(stackPos, false);
                case LuaType.Function:
                case LuaType.Table: return LuaState.current.ToRef(stackPos);
                default: return ToObject(L, stackPos);
            }
        }

        public static void Push(IntPtr L, object o)
        {
            Lua lua = LuaDLL.State(L);
            switch (o)
            {
                case null: lua.PushNil(); break;
                case bool b: lua.PushBoolean(b); break;
                case string s: lua.PushString(s); break;
                case int or long or Enum: lua.PushInteger(Convert.ToInt64(o)); break;
                case float or double: lua.PushNumber(Convert.ToDouble(o)); break;
                case Vector3 v: PushTable(L, "x", v.x, "y", v.y, "z", v.z); break;
                case Color c: PushTable(L, "r", c.r, "g", c.g, "b", c.b, "a", c.a); break;
                case Ray r: PushTable(L, "origin", r.origin, "direction", r.direction); break;
                case LuaBaseRef r: lua.RawGetInteger(LuaRegistry.Index, r.reference); break;
                case LuaCSFunction f: LuaState.current.PushFunction(f); break;
                default: PushObject(L, o); break;
            }
        }

        static void PushTable(IntPtr L, params object[] fields)
        {
            Lua lua = LuaDLL.State(L);
            lua.NewTable();
            for (int i = 0; i < fields.Length; i += 2)
            {
                Push(L, fields[i + 1]);
                lua.SetField(-2, (string)fields[i]);
            }
        }

        public static void PushObject(IntPtr L, object o)
        {
            if (o == null) LuaDLL.State(L).PushNil();
            else LuaState.current.PushUserData(o);
        }

        public static void PushSealed<T>(IntPtr L, T o)
        {
            Push(L, o);
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, o != null ? o.ToString() : "nil");
            return 1;
        }
    }

    // Makes a delegate of type T that calls a Lua function, with self first where given.
    public static class DelegateTraits<T> where T : Delegate
    {
        public static T Create(LuaFunction func, LuaTable self = null)
        {
            ParameterExpression[] ps = typeof(T).GetMethod("Invoke").GetParameters()
                .Select(p => Expression.Parameter(p.ParameterType, p.Name)).ToArray();
            var args = (self == null ? new Expression[0] : new Expression[] { Expression.Constant(self, typeof(object)) })
                .Concat(ps.Select(p => Expression.Convert(p, typeof(object))));
            Expression call = Expression.Call(Expression.Constant(func), typeof(LuaFunction).GetMethod("Call"),
                Expression.NewArrayInit(typeof(object), args));
            return Expression.Lambda<T>(call, ps).Compile();
        }
    }
}
