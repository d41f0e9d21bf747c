/*
 * Exposes Manager to Lua as a class deriving from Base, with only equality and tostring
 * metamethods. Register must run on the LuaState before any Lua script uses the type.
 */
using System;
using LuaInterface;

public class ManagerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Manager), typeof(Base), null);
		L.RegFunction("__eq", new LuaCSFunction(ManagerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
