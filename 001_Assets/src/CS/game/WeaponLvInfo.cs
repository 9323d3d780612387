/*
 * Serializable data holding an integer id and an integer lv.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class WeaponLvInfo
{
	public int id;
	public int lv;
}
