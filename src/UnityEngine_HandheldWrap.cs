/// <summary>
/// Exposes the static members of UnityEngine.Handheld to Lua through the ToLua binding layer.
/// Register must be called with a LuaState to build the Handheld class table and bind each
/// Lua-visible name to one of the static callbacks below. Each callback reads its arguments from
/// the Lua stack by position, calls the matching Unity method, pushes any result, and returns the
/// number of values it pushed. Every callback catches managed exceptions and passes them to
/// toluaL_exception, so failures are reported to Lua as errors.
/// </summary>
public class UnityEngine_HandheldWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction call between BeginClass and EndClass attaches to this class table, so
		// new bindings must be added inside that pair.
		L.BeginClass(typeof(UnityEngine.Handheld), typeof(object), null);
		L.RegFunction("PlayFullScreenMovie", new LuaInterface.LuaCSFunction(PlayFullScreenMovie));
		L.RegFunction("Vibrate", new LuaInterface.LuaCSFunction(Vibrate));
		L.RegFunction("GetActivityIndicatorStyle", new LuaInterface.LuaCSFunction(GetActivityIndicatorStyle));
		L.RegFunction("StartActivityIndicator", new LuaInterface.LuaCSFunction(StartActivityIndicator));
		L.RegFunction("StopActivityIndicator", new LuaInterface.LuaCSFunction(StopActivityIndicator));
		L.RegFunction("ClearShaderCache", new LuaInterface.LuaCSFunction(ClearShaderCache));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateUnityEngine_Handheld));
		// String conversion for Lua uses ToLua's shared op_ToString rather than a
		// Handheld-specific callback.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// This attribute marks the method as a callback invoked from native code, which ahead-of-time
	/// compiled platforms require for delegates handed to native code.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUnityEngine_Handheld(System.IntPtr L)
	{
		try
		{
			// The stack top equals the number of arguments Lua passed, and New accepts only zero
			// arguments.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				var obj = new UnityEngine.Handheld();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error carrying this message, and its return value is
				// passed straight back to Lua.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.Handheld.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int PlayFullScreenMovie(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The overload is chosen only by argument count. For example, a Lua call with a path
			// and a color has a count of 2 and reaches the two-argument overload.
			if (count == 1)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				bool o = UnityEngine.Handheld.PlayFullScreenMovie(arg0);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 2)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				UnityEngine.Color arg1 = LuaInterface.ToLua.ToColor(L, 2);
				bool o = UnityEngine.Handheld.PlayFullScreenMovie(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 3)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				UnityEngine.Color arg1 = LuaInterface.ToLua.ToColor(L, 2);
				// Each enum argument is fetched as an object checked against the enum type and
				// then unboxed by the cast.
				UnityEngine.FullScreenMovieControlMode arg2 = (UnityEngine.FullScreenMovieControlMode)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.FullScreenMovieControlMode));
				bool o = UnityEngine.Handheld.PlayFullScreenMovie(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else if (count == 4)
			{
				string arg0 = LuaInterface.ToLua.CheckString(L, 1);
				UnityEngine.Color arg1 = LuaInterface.ToLua.ToColor(L, 2);
				UnityEngine.FullScreenMovieControlMode arg2 = (UnityEngine.FullScreenMovieControlMode)LuaInterface.ToLua.CheckObject(L, 3, typeof(UnityEngine.FullScreenMovieControlMode));
				UnityEngine.FullScreenMovieScalingMode arg3 = (UnityEngine.FullScreenMovieScalingMode)LuaInterface.ToLua.CheckObject(L, 4, typeof(UnityEngine.FullScreenMovieScalingMode));
				bool o = UnityEngine.Handheld.PlayFullScreenMovie(arg0, arg1, arg2, arg3);
				LuaInterface.LuaDLL.lua_pushboolean(L, o);
				return 1;
			}
			else
			{
				// Calls with no arguments or with more than four arguments end up here.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Handheld.PlayFullScreenMovie");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Vibrate(System.IntPtr L)
	{
		try
		{
			// Vibrate requires exactly zero arguments. Returning 0 tells Lua that no values were
			// pushed.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UnityEngine.Handheld.Vibrate();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetActivityIndicatorStyle(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			int o = UnityEngine.Handheld.GetActivityIndicatorStyle();
			// The style is handed to Lua as a plain integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartActivityIndicator(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UnityEngine.Handheld.StartActivityIndicator();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StopActivityIndicator(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			// Like Start, Stop rejects any Lua arguments before it calls into Unity.
			UnityEngine.Handheld.StopActivityIndicator();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ClearShaderCache(System.IntPtr L)
	{
		try
		{
			// Extra Lua arguments are rejected here before the shader cache is cleared.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			UnityEngine.Handheld.ClearShaderCache();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
