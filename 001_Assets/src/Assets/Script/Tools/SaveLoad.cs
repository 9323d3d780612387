/*
 * Stores ints, floats and strings in PlayerPrefs under keys built from a slot number and a tag
 * number, and turns ints into scrambled strings and back. Init must run before EnCode or DeCode,
 * because until then the five code rows are null.
 */
using System;
using UnityEngine;

[Serializable]
public class SaveLoad : MonoBehaviour
{
	[NonSerialized]
	private static string[] String_Code = new string[5];	
	[NonSerialized]
	public static string SaveHeadTag = "Save";

	public static void Init()
	{
		String_Code[0] = "*,^,f,_,8,1,9,z,3,a";
		String_Code[1] = "5,%,t,@,m,s,4,e,q,b";
		String_Code[2] = "f,6,^,r,7,d,2,v,n,q";
		String_Code[3] = "@,8,!,6,y,j,5,%,k,a";
		String_Code[4] = "u,t,z,5,9,m,q,c,g,l";
		
		// Strips the commas so each row becomes a ten-character string, and the character at
		// position d stands for digit d.
		for ( int i = 0; i < String_Code.Length; i++ )
		{
			string[] split = String_Code[i].Split(","[0]);
			String_Code[i] = string.Empty;
			for ( int j = 0; j < split.Length; j++ )
			{
				String_Code[i] = String_Code[i] + split[j];
			}
		}
	}
	
	/// <summary>
	/// Returns the position of the character in the row, or -1 when it is absent.
	/// </summary>
	private static int Get_StringCode_Value(string check_code, char str)
	{
		for( int i = 0; i < check_code.Length; i++ )
		{
			if(str == check_code[i])
				return i;
		}
		return -1;
	}
	
	/// <summary>
	/// The output is the chosen row number, a "+", an optional "-", and then one row character per
	/// decimal digit, least significant digit first. For 42 the digits written are 2 and then 4,
	/// taken from the chosen row. Zero still writes one digit.
	/// </summary>
	public static string EnCode(int ivalue)
	{
		int rnd = (UnityEngine.Random.Range(0, 5 ));
		string save = rnd + "+";		
		if(ivalue < 0 )
		{
			ivalue = - ivalue;
			save = save + "-";	
		}
		
		for(;;)
		{
			int value = ivalue % 10;
			save = save + String_Code[rnd][value];
			ivalue = ivalue / 10;
			if(ivalue <= 0){ break; }
		}
		return save;
	}

	public static int DeCode(string svalue)
	{
		// The row number is the first character, and digits start after the "+" and any "-".
		// Reading from the end back to the start restores the most significant digit first.
		int rnd = int.Parse(svalue.Substring(0, 1));
		int start = 2;
		bool negative = svalue.Length > start && svalue[start] == '-';
		if (negative)
			start++;

		int ivalue = 0;
		for (int i = svalue.Length - 1; i >= start; i--)
		{
			ivalue = ivalue * 10 + Get_StringCode_Value(String_Code[rnd], svalue[i]);
		}
		return negative ? -ivalue : ivalue;
	}

	public static void DeleteSave(int index)
	{
		string Tag = GetTag(index,SaveHeadTag);

		PlayerPrefs.DeleteKey(Tag);		
	}

	public static void SaveDataINT(int fileindex,int tagtype,int Num)
	{
		string Tag = GetTag(fileindex , string.Empty + tagtype);
		PlayerPrefs.SetInt(Tag, Num);
	}

	public static void SaveDataFLOAT(int fileindex,int tagtype,float Num)
	{
		string Tag = GetTag(fileindex , string.Empty + tagtype);
		PlayerPrefs.SetFloat(Tag, Num);
	}

	public static void SaveDataSTRING(int fileindex,int tagtype,string str)
	{
		string Tag = GetTag(fileindex , string.Empty + tagtype);
		PlayerPrefs.SetString(Tag, str);
	}


	public static int LoadDataINT(int fileindex,int tagtype,int defaultValue)
	{
		string Tag = GetTag(fileindex , string.Empty + tagtype);
		return PlayerPrefs.GetInt(Tag, defaultValue);
	}
	
	public static float LoadDataFLOAT(int fileindex,int tagtype,float defaultValue)
	{
		string Tag = GetTag(fileindex , string.Empty + tagtype);
		return PlayerPrefs.GetFloat(Tag, defaultValue);
	}

	public static string LoadDataSTRING(int fileindex,int tagtype,string defaultValue)
	{
		string Tag = GetTag(fileindex , string.Empty + tagtype);
		return PlayerPrefs.GetString(Tag, defaultValue);
	}

	/// <summary>
	/// Slots 0, 1 and 2 add "A", "B" and "C" to the head name. Any other slot uses the bare head
	/// name, so those slots all share keys.
	/// </summary>
	public static string GetTag(int i,string headName)
	{
		string TagNow = null;
		switch (i)
		{
		case 0:
			TagNow = headName + "A";
			break;
		case 1:
			TagNow = headName + "B";
			break;
		case 2:
			TagNow = headName + "C";
			break;
		default:
			TagNow = headName;
			break;
		}
		return TagNow;			
	}

	public static void SaveImmediately()
	{
		PlayerPrefs.Save();
	}
}
