using UnityEngine;
using System.Collections.Generic;

// How a wave sends one class of enemies (soldiers, sergeants or kings): their speed and hp scales, the groups
// they come from, the first send after send_first seconds, then send_count of them every send_blank seconds,
// never more than count_limit on the field at once, count_total in all.
[System.Serializable]
public class C_ENEMYSENDINFO
{
	public float plus_speed;
	public float plus_hp;
	public int group_total;
	public int group_choose;
	/// <summary>
	/// One entry per group this class can come from. Each group lists its kinds of enemy and the
	/// chance of each.
	/// </summary>
	public List<C_GROUPINFO> list_enemygroup = new List<C_GROUPINFO>();
	public float send_first;
	public float send_blank;
	public int send_count;
	public int count_limit;
	public int count_total;
}
