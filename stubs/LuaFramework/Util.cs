// Stand-in for LuaFramework's Util: calls a function of a Lua module in the running LuaState.
using LuaInterface;

namespace LuaFramework
{
    public static class Util
    {
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaFunction function = LuaState.current.GetFunction(module + "." + func);
            return function == null ? null : function.Call(args);
        }
    }
}
