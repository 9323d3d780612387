/*
 * Wraps the Game Center plugin in static state. Init builds the full leaderboard and achievement
 * ID prefix from the name, device and locale, requests authentication and subscribes the plugin
 * callbacks. It must run before SendLeaderBoard, Show or reportAchievement read the stored IDs.
 * Login and logout events set IsLogin and pass it to every callback registered through
 * Set_LoggedCall. Score and achievement results are only logged, except that a finished
 * achievement report sets bResendFinish. In the lite build most entry points return without
 * calling the plugin, and CheckAuthenticate reports false.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;


[Serializable]
public class MyGameCenter : MonoBehaviour
{
	/// <summary>
	/// These callbacks receive the new login state on each login or logout. Init clears the list,
	/// so anything registered before Init is dropped.
	/// </summary>
	[NonSerialized]
	public static List<Action<bool>> List_LoggedCall = new List<Action<bool>>();

	[NonSerialized]
	public static List<string> list_achievemet = new List<string>();

	[NonSerialized]
	public static bool IsLogin;

	/// <summary>
	/// Holds the full leaderboard IDs, each prefixed with the adjusted name. Init fills it, and
	/// SendLeaderBoard and Show index into it.
	/// </summary>
	[NonSerialized]
	private static string[] _LeaderBoardID;

	[NonSerialized]
	private static string _name;

	[NonSerialized]
	public static bool bResendFinish;

	public MyGameCenter() {}

	public static void Init(string name, string[] LeaderBoardID)
	{
		if( Global.bLite) return;
		// The suffixes chain, so on an iPad with the Japanese locale the name "game" becomes
		// "gameHDJA".
		if( MyDevice.Type == DEVICETYPE.iPad) name = RuntimeServices.op_Addition(name, "HD");
		if( Global.LocalPath == "Ja/") name = RuntimeServices.op_Addition(name, "JA");
		_name = name;
		_LeaderBoardID = new string[LeaderBoardID.Length];
		// Each ID is name + "." + entry; for example, name "gameHD" and entry "score" give
		// "gameHD.score".
		for( int i = 0; i < LeaderBoardID.Length; i++) _LeaderBoardID[i] = RuntimeServices.op_Addition(RuntimeServices.op_Addition(name, "."), LeaderBoardID[i]);
		GameCenterPlugin.authenticateLocalPlayer();
		// Removing each handler before adding it stops repeated Init calls from subscribing it
		// twice, which would make it run twice per event.
		GameCenterPlugin.onLocalPlayerLoggedIn -= new GameCenterPlugin.EventTypeNullArgs(onLocalPlayerLoggedIn);
		GameCenterPlugin.onLocalPlayerLoggedIn += new GameCenterPlugin.EventTypeNullArgs(onLocalPlayerLoggedIn);
		GameCenterPlugin.onLocalPlayerLoggedOut -= new GameCenterPlugin.EventTypeNullArgs(onLocalPlayerLoggedOut);
		GameCenterPlugin.onLocalPlayerLoggedOut += new GameCenterPlugin.EventTypeNullArgs(onLocalPlayerLoggedOut);
		GameCenterPlugin.onReportScoreFinished -= new GameCenterPlugin.EventType_long_String(onReportScoreFinished);
		GameCenterPlugin.onReportScoreFinished += new GameCenterPlugin.EventType_long_String(onReportScoreFinished);
		GameCenterPlugin.onFailedToReportScore -= new GameCenterPlugin.EventType_long_String_String(onFailedToReportScore);
		GameCenterPlugin.onFailedToReportScore += new GameCenterPlugin.EventType_long_String_String(onFailedToReportScore);
		List_LoggedCall.Clear();
		GameCenterPlugin.setAchievementsAutoUpdate(true);
		GameCenterPlugin.onReportAchievementFinished -= new GameCenterPlugin.EventType_String_float(onReportAchievementFinished);
		GameCenterPlugin.onFailedToReportAchievement -= new GameCenterPlugin.EventType_String_float_String(onFailedToReportAchievement);
		GameCenterPlugin.onReportAchievementFinished += new GameCenterPlugin.EventType_String_float(onReportAchievementFinished);
		GameCenterPlugin.onFailedToReportAchievement += new GameCenterPlugin.EventType_String_float_String(onFailedToReportAchievement);
		Debug.Log("GameCenter init");
	}

	public static bool CheckAuthenticate()
	{
		return (!Global.bLite) ? GameCenterPlugin.isPlayerAuthenticated() : false;
	}

	public static void Set_LoggedCall(Action<bool> fun)
	{
		if( Global.bLite) return;
		List_LoggedCall.Add(fun);
	}

	public static void SendLeaderBoard(int map, int index, int score)
	{
		if( Global.bLite) return;
		// Each map has two leaderboards: map 1, index 1 gives 1*2+1 = 3. Init must have run first,
		// because the array stays null until then.
		int i = map * 2 + index;
		GameCenterPlugin.reportScore(score, _LeaderBoardID[i]);
	}

	public static void onReportScoreFinished(long score, string ID)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ID : ", ID), ", score : "), score));
	}

	public static void onFailedToReportScore(long score, string category, string errorDescription)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ID : ", category), ", score : "), score), ", errorDescription : "), errorDescription));
	}

	public static void Show(int index)
	{
		if( Global.bLite) return;
		// Unlike SendLeaderBoard, this method uses index directly as the array position, without
		// the map*2+index mapping.
		GameCenterPlugin.showLeaderboard(_LeaderBoardID[index]);
	}

	public static void onLocalPlayerLoggedIn()
	{
		IsLogin = true;
		int i;
		// Callbacks run in registration order, and IsLogin is already true when they see it.
		for( i = 0; i < List_LoggedCall.Count; i++) List_LoggedCall[i].Invoke(IsLogin);
		Debug.Log("GameCenter Loggin");
	}

	public static void onLocalPlayerLoggedOut()
	{
		IsLogin = false;
		int i;
		for( i = 0; i < List_LoggedCall.Count; i++) List_LoggedCall[i].Invoke(IsLogin);
		Debug.Log("GameCenter Loggout");
	}

	public static void resendAchievement()
	{
		bResendFinish = true;
	}

	public static void reportAchievement(int id_achievement)
	{
		if( Global.bLite) return;
		// Builds the ID as name + ".ach" + number, so name "gameHD" with id 5 gives "gameHD.ach5".
		// It uses the suffixed name stored by Init.
		string text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(_name, ".ach"), id_achievement);
		Debug.Log(RuntimeServices.op_Addition("*reportAchievement - ", text));
		GameCenterPlugin.reportAchievement(text);
	}

	public static void onReportAchievementFinished(string sID, float percentComplete)
	{
		if( !Global.bLite) {
			Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*onReportAchievementFinished - id = ", sID), ", complete = "), percentComplete));
			// This sets bResendFinish, and nothing in this class clears it again.
			resendAchievement();
		}
	}

	/// <summary>
	/// This handler only logs. Unlike the finished handler, it neither checks bLite nor sets
	/// bResendFinish.
	/// </summary>
	public static void onFailedToReportAchievement(string sID, float percentComplete, string errorDescription)
	{
		Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*onFailedToReportAchievement - id = ", sID), ", complete = "), percentComplete));
		Debug.Log(RuntimeServices.op_Addition("*error - ", errorDescription));
	}

	public static void ShowAchievement()
	{
		if( Global.bLite) return;
		GameCenterPlugin.showAchievements();
	}
}
