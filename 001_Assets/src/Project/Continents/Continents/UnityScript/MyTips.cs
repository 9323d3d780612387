/*
 * Loads id/text tip pairs from the "tips" and "sys_tips" text sources into one shared static list,
 * and looks them up by id. Both readers append to that list and neither clears it, so repeated
 * loads duplicate entries.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MyTips : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and filled only by the static readers.
    /// </summary>
    [NonSerialized]
    public static List<S_TIPS> list_tips = new List<S_TIPS>();

    public static void ReadNormal()
    {
        string[] strArray = TxtReader.Read(RuntimeServices.op_Addition("GameText/", Global.LocalPath), "tips", "#", (TxtReader.ReaderType)MyGameSetting.Read_Type);
        for (int i = 0; i < strArray.Length; i++)
        {
            // A line of length 0 or 1 ends reading for the whole file, so any lines after it are
            // ignored.
            if (strArray[i].Length <= 1)
            {
                return;
            }
            char[] separator = new char[1];
            char ch1 = '$';
            separator[0] = ch1;
            // Each line has the form "id$text", and only the first two parts are used; for
            // example, "3$Hi$there" stores id 3 with text "Hi".
            string[] strArray2 = strArray[i].Split(separator);
            S_TIPS item = new S_TIPS();
            item.id = UnityBuiltins.parseInt(strArray2[0]);
            item.text = strArray2[1];
            list_tips.Add(item);
        }
    }

    public static void ReadSys()
    {
        // Unlike ReadNormal, this reader always uses the Resources reader type instead of the
        // configured one.
        string[] strArray = TxtReader.Read(RuntimeServices.op_Addition("GameText/", Global.LocalPath), "sys_tips", "#", TxtReader.ReaderType.Resources);
        for (int i = 0; i < strArray.Length; i++)
        {
            if (strArray[i].Length <= 1)
            {
                return;
            }
            char[] separator = new char[1];
            char ch1 = '$';
            separator[0] = ch1;
            string[] strArray2 = strArray[i].Split(separator);
            S_TIPS item = new S_TIPS();
            item.id = UnityBuiltins.parseInt(strArray2[0]);
            item.text = strArray2[1];
            list_tips.Add(item);
        }
    }

    public static string GetTip(int id)
    {
        // A linear search returns the first match, so with duplicate ids the tip loaded first
        // wins.
        for (int i = 0; i < list_tips.Count; i++)
        {
            if (id == list_tips[i].id)
            {
                return list_tips[i].text;
            }
        }
        // An unknown id yields an empty string rather than null.
        return string.Empty;
    }

    public virtual void Main()
    {
    }
}
