/*
 * Stops typing in inputField once the weighted length would pass MaxLimit. Awake hooks the
 * validator, so inputField must be assigned before then.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputLimit : MonoBehaviour
{
    public InputField inputField;

    //最大字符限制 
    public int MaxLimit = 12;

    //中文
    int numChinese;
    //字符
    int numChar;
    //其他
    int numOther;

    void Awake()
    {
        inputField.onValidateInput = new InputField.OnValidateInput(_OnValidateInput);
    }

    char _OnValidateInput(string text, int charIndex, char addedChar)
    {
        // Returning '\0' makes InputField drop the char. With MaxLimit 12 and five CJK chars (10),
        // one more CJK char is allowed (12), but then a Latin char (13) is refused.
        if (CalculatePlaces(text+ addedChar) > MaxLimit)
            return '\0';
        else
            return addedChar;
    }

    /// <summary>
    /// 计算IinputField字符串字符
    /// </summary>
    /// <param name="mString"></param>
    /// <returns></returns>
    public int CalculatePlaces(string mString)
    {
        numChinese = 0;
        numChar = 0;
        numOther = 0;

        int count = 0;//返回值

        //处理输入的字符
        foreach (char c in mString.ToCharArray())
        {
            // CJK chars in 4E00–9FA5 and every char above 00FF count 2, while 0000–00FF count 1.
            // The three counters are only tallied.
            if (c >= 0x4E00 && c <= 0x9FA5)//汉字范围
            {
                count += 2;//一个汉字等于两个字符 
                numChinese++;
            }
            else if (c >= 0x0000 && c <= 0x00ff)
            {
                count++;
                numChar++;
            }
            else
            {
                count += 2;
                numOther++;
            }
        }
        return count;
    }
}
