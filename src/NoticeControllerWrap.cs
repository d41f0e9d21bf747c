/*
 * Lets Lua drive a NoticeController component, which Register sets up as a class deriving from
 * MonoBehaviour. Each callback checks the argument count, validates the receiver at stack index 1
 * and forwards to the C# method of the same name. It returns the number of values it left on the
 * Lua stack, and exceptions are routed to toluaL_exception.
 */
using LuaInterface;
using System;
using System.Collections;
using UnityEngine;

public class NoticeControllerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(NoticeController), typeof(MonoBehaviour), null);
		L.RegFunction("Init", new LuaCSFunction(NoticeControllerWrap.Init));
		L.RegFunction("AddMessage", new LuaCSFunction(NoticeControllerWrap.AddMessage));
		L.RegFunction("Scrolling", new LuaCSFunction(NoticeControllerWrap.Scrolling));
		L.RegFunction("__eq", new LuaCSFunction(NoticeControllerWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Init(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			NoticeController noticeController = (NoticeController)ToLua.CheckObject<NoticeController>(L, 1);
			noticeController.Init();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddMessage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			NoticeController noticeController = (NoticeController)ToLua.CheckObject<NoticeController>(L, 1);
			// CheckString raises a Lua error when argument 2 is not a string, so in that case no
			// message is added.
			string message = ToLua.CheckString(L, 2);
			noticeController.AddMessage(message);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Scrolling(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			NoticeController noticeController = (NoticeController)ToLua.CheckObject<NoticeController>(L, 1);
			// The IEnumerator is pushed to Lua exactly as returned. Nothing here starts it as a
			// coroutine, so the caller must drive it or start it.
			IEnumerator scrolling = noticeController.Scrolling();
			ToLua.Push(L, scrolling);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Because both operands are cast to UnityEngine.Object, this compares with Unity's
			// overloaded ==, which treats a destroyed controller as equal to null.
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
