/*
 * Serializable record of one stage's ID, characters, names, strength and stars.
 */
using System;

[Serializable]
public class StageData
{
	[NonSerialized]
	public static int max = 3;
	public int stageID;
	public int[] characterID;
	public string[] name;
	public int strength;
	public int star;

	public StageData ()
	{
	}
}
