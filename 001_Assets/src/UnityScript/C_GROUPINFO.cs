using UnityEngine;
using System.Collections.Generic;

// A group of enemy kinds a wave may send ("id#lv#prob;…" in the Stage table).
[System.Serializable]
public class C_GROUPINFO
{
	/// <summary>
	/// One entry per id#lv#prob item of the group.
	/// </summary>
	public List<C_SINGLEINFO> list_single = new List<C_SINGLEINFO>();
}
