using UnityEngine;

// One kind of enemy in a wave group: role id, level and the chance (%) that a send picks it.
[System.Serializable]
public class C_SINGLEINFO
{
	public int id;
	public int lv;
	/// <summary>
	/// The chance, out of 100, that a send picks this kind.
	/// </summary>
	public int proability;
}
