/// <summary>
/// Exposes the LocalizationManager class to a ToLua state. Register binds a zero-argument
/// constructor as New and the static InitValue and SwitchLanguage calls. It also binds the static
/// OnLocalize delegate as a read-write variable and kUILayerName as read-only, since it has no
/// setter. A factory turns a Lua function into a GameVoidDelegate. Lua code can build a delegate
/// with that factory and assign it to OnLocalize, so that invoking OnLocalize on the managed side
/// runs the wrapped Lua function. Every callback returns the count of values it pushed and turns
/// managed exceptions into Lua errors through toluaL_exception.
/// </summary>
public class LocalizationManagerWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(LocalizationManager), typeof(object));
        L.RegFunction("InitValue", new LuaInterface.LuaCSFunction(InitValue));
        L.RegFunction("SwitchLanguage", new LuaInterface.LuaCSFunction(SwitchLanguage));
        L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateLocalizationManager));
        L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
        L.RegVar("OnLocalize", new LuaInterface.LuaCSFunction(get_OnLocalize), new LuaInterface.LuaCSFunction(set_OnLocalize));
        L.RegVar("kUILayerName", new LuaInterface.LuaCSFunction(get_kUILayerName), null);
        L.RegFunction("GameVoidDelegate", new LuaInterface.LuaCSFunction(LocalizationManager_GameVoidDelegate));
        L.EndClass();
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int _CreateLocalizationManager(System.IntPtr L)
    {
        try
        {
            // lua_gettop gives the number of arguments passed. New() with a count of 0 builds an
            // instance, while New(1), with a count of 1, raises the ctor error instead.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                LocalizationManager obj = new LocalizationManager();
                LuaInterface.ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LocalizationManager.New");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int InitValue(System.IntPtr L)
    {
        try
        {
            // InitValue is static, so its one argument is the LocalizeText to fill, not a
            // manager instance.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            LocalizeText arg0 = (LocalizeText)LuaInterface.ToLua.CheckObject<LocalizeText>(L, 1);
            // The static call receives the checked LocalizeText directly and pushes nothing back,
            // hence the 0.
            LocalizationManager.InitValue(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int SwitchLanguage(System.IntPtr L)
    {
        try
        {
            // No arguments are allowed, so a colon call like mgr:SwitchLanguage() passes the
            // instance and fails this check; the dot form must be used.
            LuaInterface.ToLua.CheckArgsCount(L, 0);
            LocalizationManager.SwitchLanguage();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_OnLocalize(System.IntPtr L)
    {
        try
        {
            // Pushes whatever delegate is currently stored, including one assigned from Lua
            // through set_OnLocalize.
            LuaInterface.ToLua.Push(L, LocalizationManager.OnLocalize);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_kUILayerName(System.IntPtr L)
    {
        try
        {
            // Pushed as a Lua string. With no setter registered, Lua can only read this value.
            LuaInterface.LuaDLL.lua_pushstring(L, LocalizationManager.kUILayerName);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_OnLocalize(System.IntPtr L)
    {
        try
        {
            // The new value is taken from slot 2, and slot 1 is not read. The plain assignment
            // replaces any earlier handler rather than adding to it.
            LocalizationManager.GameVoidDelegate arg0 = (LocalizationManager.GameVoidDelegate)LuaInterface.ToLua.CheckDelegate<LocalizationManager.GameVoidDelegate>(L, 2);
            LocalizationManager.OnLocalize = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int LocalizationManager_GameVoidDelegate(System.IntPtr L)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(L);
            // The function is checked before the count is looked at, so a call with no arguments
            // fails here.
            LuaInterface.LuaFunction func = LuaInterface.ToLua.CheckLuaFunction(L, 1);

            // With only the function, as in GameVoidDelegate(f), the delegate calls f without a
            // self.
            if (count == 1)
            {
                System.Delegate ld = LuaInterface.DelegateTraits<LocalizationManager.GameVoidDelegate>.Create(func);
                LuaInterface.ToLua.Push(L, ld);
            }
            else
            {
                // Any other count takes this path: slot 2 must be a table, which is bound as self
                // so the function runs like a method on it. Arguments past slot 2 are ignored.
                LuaInterface.LuaTable self = LuaInterface.ToLua.CheckLuaTable(L, 2);
                System.Delegate ld = LuaInterface.DelegateTraits<LocalizationManager.GameVoidDelegate>.Create(func, self);
                LuaInterface.ToLua.Push(L, ld);
            }

            // Both branches push exactly one delegate.
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
}
