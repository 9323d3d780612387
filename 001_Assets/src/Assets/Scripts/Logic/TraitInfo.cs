/*
 * Holds one trait slot's id, level and index, with -1 meaning unset.
 */
using System;

[System.Serializable]
public class TraitInfo
{
	public TraitInfo(){
		trait = -1;
		lv = -1;
		index = -1;
	}
	
	public int trait;
	public int lv;
	public int index;
	
	public virtual void Reset(){
		trait = -1;
		lv = -1;
		index = -1;
	}
}
