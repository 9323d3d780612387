/*
 * Serializable loot settings for experience, materials and gold; Assign overwrites them from
 * another instance and clones the material arrays.
 */
using UnityEngine;
using System;

[Serializable]
public class C_LOOTINFO{
	public int expAmount = 0;
	public int expLootRate = 0;
	public int[] matLootID = null;
	public int[] matLootRate = null;
	public int matLootCount = 0;
	public int goldAmount = 0;
	public int goldLootRate = 0;
	 


	public virtual void  Assign ( C_LOOTINFO src   ){
		expAmount = src.expAmount;
		expLootRate = src.expLootRate;
		// Cloning keeps later edits to src out of this object; matLootRate is copied only when
		// matLootID is non-null.
		if(src.matLootID != null) {
			matLootID = (int[])src.matLootID.Clone();
			matLootRate = (int[])src.matLootRate.Clone();
		}
		matLootCount = src.matLootCount;
		goldAmount = src.goldAmount;
		goldLootRate = src.goldLootRate;
	}
}
