/*
 * Stores stage and level caps both as per-asset fields and as static fields with identical
 * defaults.
 */
using UnityEngine;

public class GameLimit : ScriptableObject{
	public int _stage = 102020;
	public int _uniqueWeaponLv = 18;
	public int _characterLv = 20;
	public int _memberLv = 10;
	
	static public int stage = 102020;
	static public int uniqueWeaponLv = 18;
	static public int characterLv = 20;
	static public int memberLv = 10;
}
