using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多语言文本: shows DictManager's text for KeyString, again at each language switch.
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizatioLanguage : MonoBehaviour
{
    public string KeyString;

    void Awake()
    {
        LocalizationManager.OnLocalize += OnLocalize;
    }

    public void OnLocalize()
    {
        GetComponent<Text>().text = LocalizationManager.ParseText(KeyString);
    }

    public void SetKey(string key)
    {
        KeyString = key;
        OnLocalize();
    }
}
