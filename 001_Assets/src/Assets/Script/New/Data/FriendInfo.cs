/*
 * Holds one friend's record and keeps the friend table in a static Hashtable. It offers a
 * case-insensitive name lookup, an invite limit taken from MemberUpTable and a debug dump of the
 * keys.
 */
using System.Collections;

using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class FriendInfo
{
	[NonSerialized]
	public static Hashtable list = new Hashtable();
	public int sID;
	public string name;
	public int memberLv;
	public int characterID;
	public int[] abilityLv;
	public int lastStage;
	public string login;
	public int totalKill;
	public int bossKill;
	public VIP vip;
	public FriendInfo ()
	{
		abilityLv = new int[3];
		vip = new VIP();
	}	

	/// <summary>
	/// Scans linearly and returns null when no name matches.
	/// </summary>
	public static FriendInfo GetFriend ( string name )
	{
		IEnumerator iter = UnityRuntimeServices.GetEnumerator(list);
		while(iter.MoveNext())
		{
			DictionaryEntry entry = (DictionaryEntry) iter.Current;
			var info = entry.Value as FriendInfo;
			if( info.name.ToLower().Equals(name.ToLower() )){
				return info;
			}
		}
		return null;
	}

	/** 是否可以采用朋友 */
	public static bool CanInviteFriend ()
	{
		// Inviting is allowed while the friend count is below the friend limit of the current lv
		// row; a limit of 5 allows inviting at 4 friends but not at 5.
		var data = MemberUpTable.GetData(MemberProfile.lv);
		return list.Count < data.friend;
	}

    public static void ShowLog(string prefix)
    {
        IEnumerator iter = UnityRuntimeServices.GetEnumerator(list);
        while (iter.MoveNext())
        {
            DictionaryEntry entry = (DictionaryEntry)iter.Current;
			UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(prefix, " Friend id = "), entry.Key));
        }
    }
}
