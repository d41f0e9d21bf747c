/*
 * Adds CheckLimit to InputField, which trims the field's text so that its weighted length fits
 * characterLimit. It uses one of four counting rules, chosen by splitType. Each rule walks the
 * text one char at a time and adds 1 or 2 per char. It stops before the first char that would push
 * the total past the limit. CheckLimit writes the result back into the field.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;
using UnityEngine.Serialization;
using System;

public class CustomInputField : InputField
{
    /// <summary>
    /// 切割枚举，目前可以使用ASCII和GB两种方式进行切割
    /// <para>值为1表示ASCII编码</para>
    /// <para>值为2表示GB编码</para>
    /// <para>值为3表示Unicode编码</para>
    /// <para>值为4表示UTF-8编码</para>
    /// </summary>
    public enum SplitType
    {
        ASCII = 1,
        GB = 2,
        Unicode = 3,
        UTF8 = 4
    }
    [FormerlySerializedAs("SplitType")]
    [SerializeField]
    SplitType splitType = SplitType.ASCII;

    public void CheckLimit()
    {
        text = GetSplitName((int)splitType);
    }

    public string GetSplitName(int checkType)
    {
        // A characterLimit of 0 means no limit, so the text comes back whole.
        if (characterLimit == 0)
        {
            return text;
        }
        // The ASCII, GB and UTF-8 counters add at least 1 per char, so no char beyond
        // characterLimit+1 could be kept. With a limit of 4, "abcdef" is cut to "abcde" first.
        string temp = text.Substring(0, text.Length < characterLimit + 1 ? text.Length : characterLimit + 1);
        if (checkType == (int)SplitType.ASCII)
        {
            return SplitNameByASCII(temp);
        }
        else if (checkType == (int)SplitType.GB)
        {
            return SplitNameByGB(temp);
        }
        else if (checkType == (int)SplitType.Unicode)
        {
            return SplitNameByUnicode(temp);
        }
        else if (checkType == (int)SplitType.UTF8)
        {
            return SplitNameByUTF8(temp);
        }
        // Under a limit, an unknown type gives an empty string, which CheckLimit writes into the field.
        return "";
    }

    ///按每个字符的字节数计算，UTF-8 一个中文3个字节
    ///采用UTF-8编码方式
    private string SplitNameByUTF8(string temp)
    {
        string result = "";
        int maxLength = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            string s = temp.Substring(i, 1);
            //采用UTF-8编码方式（这里可以自行设置编码方式，根据需求选择合适的编码格式）
            byte[] btValue = UTF8Encoding.UTF8.GetBytes(s);
            string temp_str = "[" + temp + "]";
            for (int j = 0; j < btValue.Length; j++)
            {
                //先将字节转换成二进制
                temp_str += System.Convert.ToString(btValue[j], 2) + "  ";
            }
            // A char that needs more than one UTF-8 byte counts 2 whatever its byte count. So "é"
            // (2 bytes) and "中" (3 bytes) both count 2, while "a" counts 1.
            if (System.Text.Encoding.UTF8.GetByteCount(s) > 1)
            {
                maxLength += 2;
            }
            else
            {
                maxLength++;
            }
            if (maxLength > characterLimit)
            {
                break;
            }
            result += s;
        }
        return result;
    }

    ///按每个字符的字节数计算，采用Unicode编码方式
    /// Unicode一个中文固定2个字节, 英文数字2个字节
    private string SplitNameByUnicode(string temp)
    {
        string result = "";
        int maxLength = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            string s = temp.Substring(i, 1);

            //采用Unicode编码方式（这里可以自行设置编码方式，根据需求选择合适的编码格式）
            byte[] btValue = UnicodeEncoding.Unicode.GetBytes(s);
            //HighByte:高位字节, LowByte:低位字节
            if (btValue.Length == 2)
            {
                // UnicodeEncoding.Unicode is little-endian UTF-16, so index 1 is the high byte. It
                // is zero only for U+0000–U+00FF. "A" (41 00) counts 1, and "中" U+4E2D (2D 4E)
                // counts 2.
                if (btValue[1] == 0)
                {//英文
                    maxLength++;
                }
                else
                {//中文
                    maxLength += 2;
                }
            }
            if (maxLength > characterLimit)
            {
                break;
            }
            result += s;
        }
        return result;
    }

    ///采用GB编码方式
    private string SplitNameByGB(string temp)
    {
        string result = "";
        int maxLength = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            string s = temp.Substring(i, 1);
            // The weight depends on Encoding.Default, which varies with the runtime and system. A
            // char that encodes to one byte counts 1, and anything longer counts 2.
            if (System.Text.Encoding.Default.GetBytes(s).Length == 1)
            {
                //如果是英文在体积上进行加1
                maxLength++;
            }
            else
            {
                //为汉字的话体积上增加2
                maxLength += 2;
            }
            //如果满足体积小于等于限制的时候执行输出
            if (maxLength > characterLimit)
            {
                break;
            }
            result += s;
        }
        return result;
    }

    ///采用ascii编码方式
    private string SplitNameByASCII(string temp)
    {
        //ASCII 英文采用一个字节，汉字两个字节
        byte[] btNamestr = ASCIIEncoding.ASCII.GetBytes(temp);
        string tempstr = "";
        int sublength = 0;
        for (int i = 0; i < temp.Length; i++)
        {
            // The ASCII encoder writes '?' (63) for each char it cannot encode, so those chars
            // count 2. A typed '?' also counts 2.
            if (btNamestr[i] == 63)
            {
                sublength += 2;
            }
            else
            {
                sublength += 1;
            }
            // With a limit of 4, "ab中cd" runs 1, 2, 4, 5 and stops at "c", giving "ab中". With a
            // limit of 5, it gives "ab中c".
            if (sublength <= characterLimit)
            {
                tempstr += temp.Substring(i, 1);
            }
            else if (sublength > characterLimit)
            {
                break;
            }
        }
        if (sublength <= characterLimit)
        {
            tempstr = temp;
        }
        return tempstr;
    }
}
