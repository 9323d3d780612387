/*
 * Fills '&'-delimited placeholders in a template with values, and cuts strings to a display width
 * counted from their UTF-8 bytes. The int overload only widens its values to float and hands off
 * to the float version.
 */
using System;
using System.Text;
using Boo.Lang.Runtime;

[Serializable]
public class ColdText
{
    public static string Combine(string text, params int[] value_in)
    {
        float[] floatValues = new float[value_in.Length];
        for (int i = 0; i < value_in.Length; i++)
        {
            floatValues[i] = value_in[i];
        }
        return Combine(text, floatValues);
    }

    public static string Combine(string text, params float[] value_in)
    {
        char[] separator = new char[1];
        separator[0] = '&';
        // Splitting "Gold: &n& left" on '&' gives three parts; odd parts (1, 3, 5...) are the
        // placeholders, so value k lands in part 2k+1 and the joined result for 5 is "Gold: 5
        // left".
        string[] parts = text.Split(separator);
        int index = 0;
        for (; index < value_in.Length; index++)
        {
            int slot = (index * 2) + 1;
            // Values beyond the placeholder count are dropped, and placeholders without a value
            // keep their own text.
            if (slot >= parts.Length)
            {
                break;
            }
            parts[slot] = RuntimeServices.op_Addition(string.Empty, value_in[index]);
        }
        string result = string.Empty;
        for (index = 0; index < parts.Length; index++)
        {
            result = RuntimeServices.op_Addition(result, parts[index]);
        }
        return result;
    }

    public static string Combine(string text, params string[] value_in)
    {
        char[] separator = new char[1];
        separator[0] = '&';
        string[] parts = text.Split(separator);
        int index = 0;
        for (; index < value_in.Length; index++)
        {
            int slot = (index * 2) + 1;
            if (slot >= parts.Length)
            {
                break;
            }
            parts[slot] = value_in[index];
        }
        string result = string.Empty;
        for (index = 0; index < parts.Length; index++)
        {
            result = RuntimeServices.op_Addition(result, parts[index]);
        }
        return result;
    }

    /// <summary>
    /// Width counts 1 per ASCII byte and 2 per multibyte character, stepping by that character's
    /// lead-byte length so a character is not split. With "ab" plus a three-byte character and
    /// length 3, the loop reaches width 4 and keeps all five bytes, so a two-wide character
    /// straddling the limit stays.
    /// </summary>
    public static string CutUTF8(string text, int length)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        if (bytes.Length <= length)
        {
            return text;
        }
        int width = 0;
        int index = 0;
        while (index < bytes.Length)
        {
            if (width >= length)
            {
                break;
            }
            if (bytes[index] < 0x80)
            {
                width++;
                index++;
            }
            else if ((bytes[index] > 0xbf) && (bytes[index] < 0xe0))
            {
                width += 2;
                index += 2;
            }
            else if ((bytes[index] > 0xdf) && (bytes[index] < 240))
            {
                width += 2;
                index += 3;
            }
            else if ((bytes[index] > 0xef) && (bytes[index] < 0xf8))
            {
                width += 2;
                index += 4;
            }
        }
        return ((width != 0) ? Encoding.UTF8.GetString(bytes, 0, index) : string.Empty);
    }
}
