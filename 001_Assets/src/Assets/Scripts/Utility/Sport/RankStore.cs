using System;
using System.Collections;
using System.Collections.Generic;

// The stage rankings fetched from the server, kept per stage until a new result or a restart clears them:
// the top players and the friends, each a list of RankData by rank.
public class RankStore
{
	[NonSerialized]
	public static Hashtable tableTop = new Hashtable();
	[NonSerialized]
	public static Hashtable tableFriend = new Hashtable();

	public static List<RankData> GetTable(int stageID, bool isFriend)
	{
		return (isFriend ? tableFriend : tableTop)[stageID] as List<RankData>;
	}

	public static void SetTable(int stageID, bool isFriend, List<RankData> list)
	{
		(isFriend ? tableFriend : tableTop)[stageID] = list;
	}

	public static void ClearTable(int stageID)
	{
		tableTop.Remove(stageID);
		tableFriend.Remove(stageID);
		RankData.tableLocal.Remove(stageID);
	}

	public static void Initial()
	{
		tableTop.Clear();
		tableFriend.Clear();
		RankData.tableLocal.Clear();
	}
}
