/*
 * Holds the game's settings in static fields that Init fills once. The resource text and then the
 * GAME_SETTING variable are parsed into one table, so a later value for a key replaces an earlier
 * one. Each field is then read from that table, with an empty string or zero for a missing key.
 * Until Init runs, the fields keep their defaults, such as isOnline being true.
 */
using System;
using System.Collections;
using UnityEngine;

// The game's settings: read by Init from Resources/GameSetting ("key=value" lines); the environment
// variable GAME_SETTING ("key=value;key=value") overrides them key by key.
public class MyGameSetting
{
	[NonSerialized]
	public static bool isOnline = true;
	[NonSerialized]
	public static TxtReader.ReaderType Read_Type = TxtReader.ReaderType.Resources;
	[NonSerialized]
	public static string ver = string.Empty;
	[NonSerialized]
	public static bool bIap;
	[NonSerialized]
	public static string[] iap = new string[0];
	[NonSerialized]
	public static string daldario_game_id = string.Empty;
	[NonSerialized]
	public static int daldario_lang_index;
	[NonSerialized]
	public static int Ad_Type;
	[NonSerialized]
	public static string Ad_String = string.Empty;
	[NonSerialized]
	public static int Ad_Int;
	[NonSerialized]
	public static int OfferWall_Type;
	[NonSerialized]
	public static string OfferWall_String = string.Empty;
	[NonSerialized]
	public static int OfferWall_Int;
	[NonSerialized]
	public static int ConsumeBasePoint;
	// the game server's address, and the patch (asset bundle) server's
	[NonSerialized]
	public static string server = string.Empty;
	[NonSerialized]
	public static string patchServer = string.Empty;

	public static void Init()
	{
		Hashtable values = new Hashtable();
		TextAsset asset = (TextAsset)Resources.Load("GameSetting", typeof(TextAsset));
		if (asset != null)
			Add(values, asset.text);
		Add(values, Environment.GetEnvironmentVariable("GAME_SETTING"));

		// A flag is true only for the exact text "1", so a missing isOnline key makes it false
		// even though its default is true.
		isOnline = Get(values, "isOnline") == "1";
		ver = Get(values, "ver");
		bIap = Get(values, "bIap") == "1";
		iap = Get(values, "iap").Split(',');
		daldario_game_id = Get(values, "daldario_game_id");
		daldario_lang_index = GetInt(values, "daldario_lang_index");
		Ad_Type = GetInt(values, "Ad_Type");
		Ad_String = Get(values, "Ad_String");
		Ad_Int = GetInt(values, "Ad_Int");
		OfferWall_Type = GetInt(values, "OfferWall_Type");
		OfferWall_String = Get(values, "OfferWall_String");
		OfferWall_Int = GetInt(values, "OfferWall_Int");
		ConsumeBasePoint = GetInt(values, "ConsumeBasePoint");
		server = Get(values, "server");
		patchServer = Get(values, "patch_server");
	}

	private static void Add(Hashtable values, string text)
	{
		if (text == null)
			return;
		// Splitting on both newline and semicolon lets one parser read both formats; e.g. "a=1;b =
		// 2" gives a as "1" and b as "2". Trim also drops a '\r' left by Windows line ends.
		foreach (string line in text.Split('\n', ';'))
		{
			int i = line.IndexOf('=');
			// i > 0 skips lines with no '=' and lines that start with one, so no key is empty;
			// text after the first '=' is kept whole, so a value may hold '='.
			if (i > 0)
				values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
		}
	}

	private static string Get(Hashtable values, string key)
	{
		return values.ContainsKey(key) ? (string)values[key] : string.Empty;
	}

	private static int GetInt(Hashtable values, string key)
	{
		string s = Get(values, key);
		// int.Parse throws FormatException on text that is not a whole number, so a bad setting
		// stops Init.
		return s.Length > 0 ? int.Parse(s) : 0;
	}
}
