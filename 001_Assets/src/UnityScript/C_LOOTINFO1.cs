using UnityEngine;
using System.Collections.Generic;

// What an enemy drops when it dies: loot id → { amount, number of objects the amount is shared over }.
[System.Serializable]
public class C_LOOTINFO1
{
	/// <summary>
	/// Each value holds two numbers: [0] the amount, [1] how many objects it is shared over.
	/// </summary>
	public Dictionary<int, int[]> loot = new Dictionary<int, int[]>();
}
