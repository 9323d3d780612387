using System;
using System.Text;
using Boo.Lang.Runtime;

[Serializable]
public class ColdText
{
    public static string Combine(string text, params int[] value_in)
    {
        float[] numArray = new float[value_in.Length];
        for (int i = 0; i < value_in.Length; i++)
        {
            numArray[i] = value_in[i];
        }
        return Combine(text, numArray);
    }

    public static string Combine(string text, params float[] value_in)
    {
        char[] separator = new char[1];
        char ch1 = '&';
        separator[0] = ch1;
        string[] strArray = text.Split(separator);
        int index = 0;
        for (; index < value_in.Length; index++)
        {
            int num2 = (index * 2) + 1;
            if (num2 >= strArray.Length)
            {
                break;
            }
            strArray[num2] = RuntimeServices.op_Addition(string.Empty, value_in[index]);
        }
        string str2 = string.Empty;
        for (index = 0; index < strArray.Length; index++)
        {
            str2 = RuntimeServices.op_Addition(str2, strArray[index]);
        }
        return str2;
    }

    public static string Combine(string text, params string[] value_in)
    {
        char[] separator = new char[1];
        char ch1 = '&';
        separator[0] = ch1;
        string[] strArray = text.Split(separator);
        int index = 0;
        for (; index < value_in.Length; index++)
        {
            int num2 = (index * 2) + 1;
            if (num2 >= strArray.Length)
            {
                break;
            }
            strArray[num2] = value_in[index];
        }
        string str2 = string.Empty;
        for (index = 0; index < strArray.Length; index++)
        {
            str2 = RuntimeServices.op_Addition(str2, strArray[index]);
        }
        return str2;
    }

    public static string CutUTF8(string text, int length)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        if (bytes.Length <= length)
        {
            return text;
        }
        int num = 0;
        int index = 0;
        while (index < bytes.Length)
        {
            if (num >= length)
            {
                break;
            }
            if (bytes[index] < 0x80)
            {
                num++;
                index++;
            }
            else if ((bytes[index] > 0xbf) && (bytes[index] < 0xe0))
            {
                num += 2;
                index += 2;
            }
            else if ((bytes[index] > 0xdf) && (bytes[index] < 240))
            {
                num += 2;
                index += 3;
            }
            else if ((bytes[index] > 0xef) && (bytes[index] < 0xf8))
            {
                num += 2;
                index += 4;
            }
        }
        return ((num != 0) ? Encoding.UTF8.GetString(bytes, 0, index) : string.Empty);
    }
}
