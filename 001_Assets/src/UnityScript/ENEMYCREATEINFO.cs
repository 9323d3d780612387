using UnityEngine;
using System.Collections.Generic;

// One enemy waiting to be created: its wave, role id and level, speed and hp scales, where it comes in and
// which way it faces (x = -99: not set, the wave manager chooses), the on-stage list it joins and its loot.
[System.Serializable]
public class ENEMYCREATEINFO
{
	public int wave;
	public int id;
	public int lv;
	public float plus_speed;
	public float plus_hp;
	/// <summary>
	/// An x of -99 marks pos and dir as not set, so a real position or direction must not have x =
	/// -99.
	/// </summary>
	public Vector3 pos = new Vector3(-99, 0, 0);
	public Vector3 dir = new Vector3(-99, 0, 0);
	public bool isOnWaveList = true;
	/// <summary>
	/// This list is not serialized, so it is not kept with saved data and must be set at run time.
	/// </summary>
	[System.NonSerialized]
	public List<EnemyAI> list_type;
	public C_LOOTINFO1 lootInfo;
}
