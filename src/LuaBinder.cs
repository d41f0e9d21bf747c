using LuaInterface;

// Registers every wrap with Lua: the start of the Lua side.
public static class LuaBinder
{
    public static void Bind(LuaState L)
    {
        ManagerWrap.Register(L);
        UnityEngine_HandheldWrap.Register(L);
        PageViewWrap.Register(L);
        PanCameraWrap.Register(L);
        MicroPhoneInputWrap.Register(L);
        NoticeControllerWrap.Register(L);
        LocalizationManagerWrap.Register(L);
        LocalizatioLanguageWrap.Register(L);
    }
}
