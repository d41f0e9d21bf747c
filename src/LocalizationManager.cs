using UnityEngine.UI;

/// <summary>
/// 多语言: switches DictManager's language and tells the localized texts to refresh.
/// </summary>
public class LocalizationManager
{
    public delegate void GameVoidDelegate();

    public static GameVoidDelegate OnLocalize;

    public const string kUILayerName = "UI";

    // DictManager's text for key in the current language.
    internal static string ParseText(string key)
    {
        object[] result = LuaFramework.Util.CallMethod("DictManager", "ParseText", key);
        return result != null && result.Length > 0 ? result[0].ToString() : key;
    }

    // Shows the text's key now, where LocalizeText reads it only at Start.
    public static void InitValue(LocalizeText text)
    {
        Text uiText = text.GetComponent<Text>();
        if (uiText != null)
            uiText.text = ParseText(text.UIKey);
    }

    public static void SwitchLanguage()
    {
        LuaFramework.Util.CallMethod("DictManager", "SwitchLanguage");
        if (OnLocalize != null)
            OnLocalize();
    }
}
