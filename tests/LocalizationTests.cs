/*
 * Drives the localization components from Lua on a freshly started host and checks the label text
 * after each key change and language switch. Both tests assign the static
 * LocalizationManager.OnLocalize, so each sets it to null again before it returns; otherwise a
 * later test would start with a handler still attached.
 */
using LuaInterface;
using UnityEngine.UI;
using Xunit;

public class LocalizationTests
{
    [Fact]
    public void LocalizatioLanguageShowsItsKeyInTheCurrentLanguage()
    {
        LuaState lua = Host.Start();
        // Cleared before the label is loaded, so no handler left by an earlier test runs on the
        // switch below.
        LocalizationManager.OnLocalize = null;
        Text text = Example.Load<LocalizatioLanguage>("Label", c => { }, typeof(Text)).GetComponent<Text>();
        lua["language"] = text.GetComponent<LocalizatioLanguage>();
        lua.DoString("language:SetKey('start')");
        Assert.Equal("开始游戏", text.text);
        // One switch moves to the English texts, and the label follows without another SetKey
        // call.
        lua.DoString("LocalizationManager.SwitchLanguage()");
        Assert.Equal("Start Game", text.text);
        // One chunk reads the old key, sets 'title' and redraws with OnLocalize; it returns the
        // old key, 'start'.
        Assert.Equal("start", lua.DoString("local k = language.KeyString language.KeyString = 'title' language:OnLocalize() return k")[0]);
        Assert.Equal("Main Menu", text.text);
        // A table is not accepted as a key, so the assignment fails under pcall and KeyString
        // keeps 'title'.
        Assert.Equal(new object[] { false, "title" }, lua.DoString("return pcall(function() language.KeyString = {} end), language.KeyString"));
        LocalizationManager.OnLocalize = null;
    }

    [Fact]
    public void LocalizationManagerSwitchesAndCallsOnLocalize()
    {
        LuaState lua = Host.Start();
        LocalizeText title = Example.Load<LocalizeText>("Title", c => c.UIKey = "title", typeof(Text));
        lua["titleText"] = title;
        // kUILayerName reads 'UI' and refuses assignment. OnLocalize takes a plain function or a
        // GameVoidDelegate bound to an owner table. Each switch calls only the handler set just
        // before it, so calls and owner.n each end at 1. InitValue with no argument fails.
        object[] r = lua.DoString(@"local r = { LocalizationManager.kUILayerName, (pcall(function() LocalizationManager.kUILayerName = 'x' end)) }
            local calls, owner = 0, { n = 0 }
            LocalizationManager.OnLocalize = function() calls = calls + 1 end
            LocalizationManager.SwitchLanguage()
            LocalizationManager.OnLocalize = LocalizationManager.GameVoidDelegate(function(self) self.n = self.n + 1 end, owner)
            LocalizationManager.SwitchLanguage()
            return r[1], r[2], calls, owner.n, LocalizationManager.New() ~= nil, (pcall(LocalizationManager.InitValue))");
        Assert.Equal(new object[] { "UI", false, 1.0, 1.0, true, false }, r);
        title.UIKey = "start";
        // InitValue with a LocalizeText redraws it from its current UIKey.
        lua.DoString("LocalizationManager.InitValue(titleText)");
        Assert.Equal("开始游戏", title.GetComponent<Text>().text);
        LocalizationManager.OnLocalize = null;
    }
}
