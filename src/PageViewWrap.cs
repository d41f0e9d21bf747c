/*
 * Lets Lua drive a PageView component and adjust its settings. Register opens a class table
 * deriving from MonoBehaviour and adds the callable methods along with the equality and tostring
 * metamethods. It then pairs a getter and setter for the page-change callback and for two float
 * settings. Method callbacks validate every argument with Check calls. Field accessors read the
 * receiver with an unchecked ToObject, so a wrong receiver fails at the cast or field access, and
 * the catch reports a nil-index error naming the field.
 */
using LuaInterface;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class PageViewWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(PageView), typeof(MonoBehaviour), null);
		L.RegFunction("pageTo", new LuaCSFunction(PageViewWrap.pageTo));
		L.RegFunction("OnBeginDrag", new LuaCSFunction(PageViewWrap.OnBeginDrag));
		L.RegFunction("OnEndDrag", new LuaCSFunction(PageViewWrap.OnEndDrag));
		L.RegFunction("OnEndDrags", new LuaCSFunction(PageViewWrap.OnEndDrags));
		L.RegFunction("__eq", new LuaCSFunction(PageViewWrap.op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// OnPageChanged is exposed as a read-write field, so Lua assigns a function to it rather
		// than calling a registration method.
		L.RegVar("OnPageChanged", new LuaCSFunction(PageViewWrap.get_OnPageChanged), new LuaCSFunction(PageViewWrap.set_OnPageChanged));
		L.RegVar("smooting", new LuaCSFunction(PageViewWrap.get_smooting), new LuaCSFunction(PageViewWrap.set_smooting));
		L.RegVar("sensitivity", new LuaCSFunction(PageViewWrap.get_sensitivity), new LuaCSFunction(PageViewWrap.set_sensitivity));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int pageTo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PageView view = (PageView)ToLua.CheckObject<PageView>(L, 1);
			// luaL_checknumber rejects anything that is not a number, and the cast to int
			// truncates toward zero. So 2.7 selects page 2, and -1.5 becomes -1.
			int to = (int)LuaDLL.luaL_checknumber(L, 2);
			view.pageTo(to);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnBeginDrag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PageView pageView = (PageView)ToLua.CheckObject<PageView>(L, 1);
			// CheckObject requires argument 2 to be a PointerEventData. A value of any other type
			// raises a Lua error before the drag handler runs.
			PointerEventData eventData = (PointerEventData)ToLua.CheckObject<PointerEventData>(L, 2);
			pageView.OnBeginDrag(eventData);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnEndDrag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PageView pageView = (PageView)ToLua.CheckObject<PageView>(L, 1);
			PointerEventData eventData = (PointerEventData)ToLua.CheckObject<PointerEventData>(L, 2);
			pageView.OnEndDrag(eventData);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnEndDrags(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			PageView pageView = (PageView)ToLua.CheckObject<PageView>(L, 1);
			PointerEventData eventData = (PointerEventData)ToLua.CheckObject<PointerEventData>(L, 2);
			pageView.OnEndDrags(eventData);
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
			// Comparing through Unity's overloaded == on the cast operands means a destroyed
			// PageView compares equal to null.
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
	private static int get_OnPageChanged(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			Action<int> onPageChanged = ((PageView)obj).OnPageChanged;
			ToLua.Push(L, onPageChanged);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnPageChanged on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_smooting(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			float smooting = ((PageView)obj).smooting;
			LuaDLL.lua_pushnumber(L, smooting);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index smooting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_sensitivity(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			// Getters leave exactly one value on the stack and return 1, while setters consume
			// their value and return 0.
			float sensitivity = ((PageView)obj).sensitivity;
			LuaDLL.lua_pushnumber(L, sensitivity);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index sensitivity on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_OnPageChanged(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PageView pageView = (PageView)obj;
			// CheckDelegate turns the function at index 2 into an Action<int>. Plain assignment
			// replaces any handler already stored instead of adding to it.
			Action<int> onPageChanged = (Action<int>)ToLua.CheckDelegate<Action<int>>(L, 2);
			pageView.OnPageChanged = onPageChanged;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index OnPageChanged on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_smooting(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PageView pageView = (PageView)obj;
			// The Lua double is narrowed to float. For example, writing 0.1 stores
			// 0.100000001490116, and that is the value get_smooting pushes back later.
			float smooting = (float)LuaDLL.luaL_checknumber(L, 2);
			pageView.smooting = smooting;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index smooting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_sensitivity(IntPtr L)
	{
		object obj = null;
		try
		{
			obj = ToLua.ToObject(L, 1);
			PageView pageView = (PageView)obj;
			// This narrows to float in the same way as smooting. No range check is made here, so
			// any number Lua passes is stored.
			float sensitivity = (float)LuaDLL.luaL_checknumber(L, 2);
			pageView.sensitivity = sensitivity;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index sensitivity on a nil value");
		}
	}
}
