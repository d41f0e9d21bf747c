/*
 * Lets Lua drive a PanCamera component: Lua can call the physics step and camera placement
 * directly, and can read and write the ray and the move flag as fields. Each callback reads its
 * values off the Lua stack and forwards them to the component. It returns the count of results
 * pushed, and exceptions are routed to toluaL_exception.
 */
using LuaInterface;
using System;
using UnityEngine;

public class PanCameraWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(PanCamera), typeof(MonoBehaviour), null);
		L.RegFunction("FixedUpdate", new LuaCSFunction(PanCameraWrap.FixedUpdate));
		L.RegFunction("SetCameraPosition", new LuaCSFunction(PanCameraWrap.SetCameraPosition));
		L.RegFunction("__eq", new LuaCSFunction(PanCameraWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("ray", new LuaCSFunction(PanCameraWrap.get_ray), new LuaCSFunction(PanCameraWrap.set_ray));
		L.RegVar("canMove", new LuaCSFunction(PanCameraWrap.get_canMove), new LuaCSFunction(PanCameraWrap.set_canMove));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int FixedUpdate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			PanCamera panCamera = (PanCamera)ToLua.CheckObject<PanCamera>(L, 1);
			// Unity calls a MonoBehaviour's FixedUpdate on its own, so a call from Lua runs one
			// extra step on top of those.
			panCamera.FixedUpdate();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetCameraPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PanCamera panCamera = (PanCamera)ToLua.CheckObject<PanCamera>(L, 1);
			// Argument 2 is read with ToVector3 rather than a Check call, so it is not
			// type-checked here the way the receiver is.
			Vector3 newCamraPos = ToLua.ToVector3(L, 2);
			panCamera.SetCameraPosition(newCamraPos);
			return 0;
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
			// Unity's overloaded == treats a destroyed PanCamera as equal to null.
			bool b = obj == obj2;
			LuaDLL.lua_pushboolean(L, b);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ray(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Ray ray = ((PanCamera)obj).ray;
			// Ray is a struct, so Lua receives a copy. Changing that copy in Lua does not alter
			// the camera's ray until it is written back through the setter.
			ToLua.Push(L, ray);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ray on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_canMove(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			bool canMove = ((PanCamera)obj).canMove;
			LuaDLL.lua_pushboolean(L, canMove);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index canMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_ray(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PanCamera panCamera = (PanCamera)obj;
			// ToRay reads argument 2 without the kind of explicit check that the canMove setter
			// makes.
			Ray ray = ToLua.ToRay(L, 2);
			panCamera.ray = ray;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index ray on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_canMove(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PanCamera panCamera = (PanCamera)obj;
			// luaL_checkboolean rejects a non-boolean argument with a Lua error, so canMove stays
			// unchanged.
			bool canMove = LuaDLL.luaL_checkboolean(L, 2);
			panCamera.canMove = canMove;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index canMove on a nil value");
		}
	}
}
