/*
 * Describes one mission's settings and progress, and keeps missions in a static list searched by
 * id.
 */
using System.Collections.Generic;

using System;
using Boo.Lang.Runtime;

[Serializable]
public class MissionData
{
	[NonSerialized]
	public static bool resetNow = false;
	[NonSerialized]
	public static List<MissionData> listMissionData = new List<MissionData>();
	public int id;
    public string endTime;
    public int challengeCount;
    public int remainChallengeCount;
    public int gem;
    public int unitPoint;
    public int map;
    public string music;
    public int gameTime;
    public float plusHp;
    public int limitLv;
    public int nowPoint;
    public List<int> rewardPoint;
    public List<int> reward;
    public string subject;
    public string description;
    public string dialogStart;
    public string dialogEnd;
    /// <summary>
    /// Both lists start empty so entries can be added without a null check.
    /// </summary>
    public MissionData ()
	{
        this.rewardPoint = new List<int>();
        this.reward = new List<int>();
    }
    /// <summary>
    /// Returns the first mission with a matching id; a missing id logs an error and returns null,
    /// so callers need a null check.
    /// </summary>
    public static MissionData GetData(int id)
    {
        for (int i = 0; i < listMissionData.Count; i++)
        {
            if (id == listMissionData[i].id)
            {
                return listMissionData[i];
            }
        }
        UnityEngine.Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*MissionData GetData error : ", id), " doesn't exist"));
        return null;
    }
}
