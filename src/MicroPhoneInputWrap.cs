/*
 * Binds MicroPhoneInput to Lua as a class table deriving from MonoBehaviour, and maps each Lua
 * name to a static callback. Each callback reads its arguments off the Lua stack, calls the
 * matching C# member and pushes any result. It then returns how many values it pushed. Exceptions
 * are caught and passed to toluaL_exception rather than being allowed to unwind into native Lua
 * code.
 */
using LuaInterface;
using System;
using UnityEngine;

public class MicroPhoneInputWrap
{
	public static void Register(LuaState L)
	{
		// BeginClass opens the class table that every RegFunction and RegVar below fills in, and
		// EndClass closes it, so new registrations must stay between the two.
		L.BeginClass(typeof(MicroPhoneInput), typeof(MonoBehaviour), null);
		L.RegFunction("getInstance", new LuaCSFunction(MicroPhoneInputWrap.getInstance));
		L.RegFunction("Awake", new LuaCSFunction(MicroPhoneInputWrap.Awake));
		L.RegFunction("StartRecord", new LuaCSFunction(MicroPhoneInputWrap.StartRecord));
		L.RegFunction("StopRecord", new LuaCSFunction(MicroPhoneInputWrap.StopRecord));
		L.RegFunction("PlayRecord", new LuaCSFunction(MicroPhoneInputWrap.PlayRecord));
		L.RegFunction("GetAudioFromFileLenth", new LuaCSFunction(MicroPhoneInputWrap.GetAudioFromFileLenth));
		L.RegFunction("GetSaveFilePath", new LuaCSFunction(MicroPhoneInputWrap.GetSaveFilePath));
		L.RegFunction("GetMicLength", new LuaCSFunction(MicroPhoneInputWrap.GetMicLength));
		L.RegFunction("__eq", new LuaCSFunction(MicroPhoneInputWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so Lua reads and writes _audio and audio as if
		// they were plain fields.
		L.RegVar("_audio", new LuaCSFunction(MicroPhoneInputWrap.get__audio), new LuaCSFunction(MicroPhoneInputWrap.set__audio));
		L.RegVar("audio", new LuaCSFunction(MicroPhoneInputWrap.get_audio), new LuaCSFunction(MicroPhoneInputWrap.set_audio));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback target for native code, which ahead-of-time
	/// platforms need for methods handed to Lua as function pointers.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int getInstance(IntPtr L)
	{
		try
		{
			// This is a static call, and the count check demands zero arguments. Calling it with
			// colon syntax passes a receiver, so the check fails.
			ToLua.CheckArgsCount(L, 0);
			MicroPhoneInput microPhoneInput = MicroPhoneInput.getInstance();
			ToLua.Push(L, microPhoneInput);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Awake(IntPtr L)
	{
		try
		{
			// Instance methods expect the receiver at index 1, so Lua must call them with colon
			// syntax. CheckObject raises an error if that value is not a MicroPhoneInput.
			ToLua.CheckArgsCount(L, 1);
			MicroPhoneInput microPhoneInput = (MicroPhoneInput)ToLua.CheckObject<MicroPhoneInput>(L, 1);
			microPhoneInput.Awake();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StartRecord(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MicroPhoneInput microPhoneInput = (MicroPhoneInput)ToLua.CheckObject<MicroPhoneInput>(L, 1);
			microPhoneInput.StartRecord();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StopRecord(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MicroPhoneInput microPhoneInput = (MicroPhoneInput)ToLua.CheckObject<MicroPhoneInput>(L, 1);
			microPhoneInput.StopRecord();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int PlayRecord(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MicroPhoneInput microPhoneInput = (MicroPhoneInput)ToLua.CheckObject<MicroPhoneInput>(L, 1);
			microPhoneInput.PlayRecord();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetAudioFromFileLenth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MicroPhoneInput microPhoneInput = (MicroPhoneInput)ToLua.CheckObject<MicroPhoneInput>(L, 1);
			float audioFromFileLenth = microPhoneInput.GetAudioFromFileLenth();
			// The float widens exactly into a Lua number. The return of 1 tells Lua that one
			// result is waiting on the stack.
			LuaDLL.lua_pushnumber(L, audioFromFileLenth);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetSaveFilePath(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			MicroPhoneInput microPhoneInput = (MicroPhoneInput)ToLua.CheckObject<MicroPhoneInput>(L, 1);
			string saveFilePath = microPhoneInput.GetSaveFilePath();
			LuaDLL.lua_pushstring(L, saveFilePath);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetMicLength(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			// The method is static, so no receiver is read or checked, and the bool goes back to
			// Lua as a boolean.
			bool b = MicroPhoneInput.GetMicLength();
			LuaDLL.lua_pushboolean(L, b);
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
			// Both operands are cast to UnityEngine.Object so that Unity's overloaded == runs,
			// which also treats a destroyed object as equal to null. An operand of any other type
			// throws at the cast and reaches the catch.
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

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get__audio(IntPtr L)
	{
		// obj is declared outside the try so the catch can pass whatever was read at index 1 to
		// toluaL_exception, together with a message naming the field.
		object obj = null;
		try
		{
			// ToObject does no type check. A receiver of the wrong type fails at the cast, and a
			// null one fails on the field access, and both reach the catch.
			obj = ToLua.ToObject(L, 1);
			AudioSource audio = ((MicroPhoneInput)obj)._audio;
			// AudioSource is a sealed class, so PushSealed can push the value under its exact
			// type.
			ToLua.PushSealed<AudioSource>(L, audio);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index _audio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_audio(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			AudioSource audio = ((MicroPhoneInput)obj).audio;
			ToLua.PushSealed<AudioSource>(L, audio);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index audio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set__audio(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MicroPhoneInput microPhoneInput = (MicroPhoneInput)obj;
			// The receiver is read before the value. If the value is not an AudioSource,
			// CheckObject raises an error before anything is assigned.
			AudioSource audio = (AudioSource)ToLua.CheckObject(L, 2, typeof(AudioSource));
			microPhoneInput._audio = audio;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index _audio on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_audio(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			MicroPhoneInput microPhoneInput = (MicroPhoneInput)obj;
			AudioSource audio = (AudioSource)ToLua.CheckObject(L, 2, typeof(AudioSource));
			microPhoneInput.audio = audio;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index audio on a nil value");
		}
	}
}
