// Stand-in for tolua's LuaDLL: the few Lua C API calls that the wraps use, over KeraLua (Lua 5.4).
// A wrap never raises a Lua error from C#: toluaL_exception and luaL_throw push the message and
// return ErrorMark, and the thunk that Lua calls turns that into `false, message` (see LuaState).
using System;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type) { }
    }

    public static class LuaDLL
    {
        public const int ErrorMark = -1;

        internal static Lua State(IntPtr L)
        {
            Lua lua = Lua.FromIntPtr(L);
            lua.Encoding = Encoding.UTF8;
            return lua;
        }

        public static int lua_gettop(IntPtr L) { return State(L).GetTop(); }

        public static void lua_pushboolean(IntPtr L, bool b) { State(L).PushBoolean(b); }

        public static void lua_pushinteger(IntPtr L, long n) { State(L).PushInteger(n); }

        public static void lua_pushnumber(IntPtr L, double n) { State(L).PushNumber(n); }

        public static void lua_pushstring(IntPtr L, string s) { State(L).PushString(s); }

        public static double luaL_checknumber(IntPtr L, int stackPos)
        {
            if (!State(L).IsNumber(stackPos)) throw ToLua.ArgError(L, stackPos, "number");
            return State(L).ToNumber(stackPos);
        }

        public static bool luaL_checkboolean(IntPtr L, int stackPos)
        {
            if (!State(L).IsBoolean(stackPos)) throw ToLua.ArgError(L, stackPos, "boolean");
            return State(L).ToBoolean(stackPos);
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            State(L).PushString(message);
            return ErrorMark;
        }

        // A getter or setter passes its target: a nil target gets the given message.
        public static int toluaL_exception(IntPtr L, Exception e, object o = null, string msg = null)
        {
            return luaL_throw(L, o == null && msg != null ? msg : e.Message);
        }
    }
}
