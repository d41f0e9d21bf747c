/*
 * On Start, sets the sibling Text to the first value returned by Lua DictManager.ParseText for
 * UIKey. An empty key, a missing Text or an empty result leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class LocalizeText : MonoBehaviour {

    public string UIKey = string.Empty;

    void Start () {
        if (!string.IsNullOrEmpty(UIKey))
        {
            Text m_Text = this.GetComponent<Text>();
            if (null != m_Text)
            {
                object[] objTextstrlist = LuaFramework.Util.CallMethod("DictManager", "ParseText", UIKey);
                if (objTextstrlist !=null && objTextstrlist.Length > 0 )
                {
                    m_Text.text = objTextstrlist[0].ToString();
                }                
            }
        }
    }

}
