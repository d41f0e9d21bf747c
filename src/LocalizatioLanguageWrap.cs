/// <summary>
/// Exposes LocalizatioLanguage, a MonoBehaviour, to a ToLua state. Register opens a class entry
/// with MonoBehaviour as its base and binds two instance methods, an equality metamethod, tostring,
/// and a read-write KeyString property. Register must run on the LuaState before any Lua script
/// uses the type. Each callback reads its arguments from the Lua stack, with the receiver at index
/// 1, calls the managed member, and returns how many values it pushed. Managed exceptions are
/// caught and passed to toluaL_exception, so they reach Lua as errors.
/// </summary>
public class LocalizatioLanguageWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(LocalizatioLanguage), typeof(UnityEngine.MonoBehaviour));
        L.RegFunction("OnLocalize", new LuaInterface.LuaCSFunction(OnLocalize));
        L.RegFunction("SetKey", new LuaInterface.LuaCSFunction(SetKey));
        // __eq makes Lua's == operator go through op_Equality below.
        L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
        L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
        // KeyString gets both a getter and a setter, so Lua can read and assign it like a field.
        L.RegVar("KeyString", new LuaInterface.LuaCSFunction(get_KeyString), new LuaInterface.LuaCSFunction(set_KeyString));
        L.EndClass();
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int OnLocalize(System.IntPtr L)
    {
        try
        {
            // Exactly one argument, the receiver, is accepted, so a dot call with no instance
            // fails here.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            LocalizatioLanguage obj = (LocalizatioLanguage)LuaInterface.ToLua.CheckObject<LocalizatioLanguage>(L, 1);
            obj.OnLocalize();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int SetKey(System.IntPtr L)
    {
        try
        {
            // Two slots are used: the receiver at 1 from a colon call, and the key at 2.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            LocalizatioLanguage obj = (LocalizatioLanguage)LuaInterface.ToLua.CheckObject<LocalizatioLanguage>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.SetKey(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // ToObject is used instead of CheckObject, so either side may be nil. The comparison
            // uses UnityEngine.Object's overloaded ==, under which a destroyed object equals null.
            UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
            bool o = arg0 == arg1;
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            // One boolean was pushed, hence the 1.
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_KeyString(System.IntPtr L)
    {
        // Declared outside the try so the catch can pass the receiver, possibly null, to
        // toluaL_exception with the nil-index message.
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            // If slot 1 was nil, o is null and this read throws, which produces the nil-index
            // error.
            string ret = ((LocalizatioLanguage)o).KeyString;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index KeyString on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_KeyString(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            LocalizatioLanguage obj = (LocalizatioLanguage)o;
            // The receiver is cast before the value is checked, so a nil receiver fails only at
            // the assignment below.
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.KeyString = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index KeyString on a nil value");
        }
    }
}
