/*
 * Holds three lists of power values for weapons, unique weapons and skills, each filled from its
 * own comma-separated file by the shared Read routine. Each row becomes an id followed by its
 * values. GetMissionPower and GetPower pick a list by type code 0, 1 or 2 and scan it linearly for
 * the id. When no id matches, they log an error and return 0. The Read methods must run before
 * these lookups.
 */
#pragma warning disable 109
using System;
[Serializable]
public class TablePower 
{
	public TablePower () {
		valueList = new System.Collections.Generic.List<Int32> ();
	}
	public Int32 id;
	public System.Collections.Generic.List<Int32 > valueList ;
	[System.NonSerialized]
	public static System.Collections.Generic.List<TablePower>  listWeapon= new System.Collections.Generic.List<TablePower>() ;
	[System.NonSerialized]
	public static System.Collections.Generic.List<TablePower>  listUniqueWeapon= new System.Collections.Generic.List<TablePower>() ;
	[System.NonSerialized]
	public static System.Collections.Generic.List<TablePower>  listSkill= new System.Collections.Generic.List<TablePower>() ;
	public static  void  ReadUniqueWeapon () 
	{
		Read("CharacterWeapon", listUniqueWeapon);
	}
	public static  void  ReadWeapon () 
	{
		Read("WeaponUpData", listWeapon);
	}
	public static  void  ReadSkill () 
	{
		Read("SkillPowerData", listSkill);
	}
	/// <summary>
	/// Clears the target list first, so calling it again replaces the data instead of appending to
	/// it; parsing stops at the first empty line.
	/// </summary>
	public static  void  Read ( string  name ,   System.Collections.Generic.List<TablePower>  listSave ) 
	{
		listSave.Clear ();
		string [] text  = TxtReader.Read( "GameText/common/", name, MyGameSetting.Read_Type);
		int  i  = 0;
		while ( i  < text.Length)
		{
			if ( text [ i ].Length > 0 ){
				string [] result  = (string[])(text [ i ].Split (','));
				TablePower data  = new TablePower ();
				data.id = (Int32.Parse(result [ 0 ])); 
				int  j  = 1;
				while ( j  < result.Length)
				{
					data.valueList.Add (Int32.Parse(result [ j ])); 
					j++;
				}
				listSave.Add (data);
				i++;
				continue;
			}
			break;
		}
	}
	public static  int  GetMissionPower ( int  id  ,   int  type  ) 
	{
		System.Collections.Generic.List<TablePower >  list  = null;
		// A type other than 0, 1 or 2 leaves list null, and the Count access below then throws
		// NullReferenceException.
		switch (type) {
		case 0:
			list=listWeapon;
			break;
		case 1:
			list=listUniqueWeapon;
			break;
		case 2:
			list=listSkill;
			break;
		}
		int  i  = 0;
		while ( i  < list.Count)
		{
			if ( list [ i ].id == id ){
				// Always uses the first value after the id, whatever the level.
				return list [ i ].valueList [ 0 ];
			}
			i++;
		}
		UnityEngine.Debug.LogError("* TableWeaponPower GetMissionPower Error - Can't find id : "+id);
		return 0;
	}
	public static  int  GetPower ( int  id  ,   int  lv  ,   int  type  ) 
	{
		System.Collections.Generic.List<TablePower >  list  = null;
		switch (type) {
		case 0:
			list=listWeapon;
			break;
		case 1:
			list=listUniqueWeapon;
			break;
		case 2:
			list=listSkill;
			break;
		}
		int  i  = 0;
		while ( i  < list.Count)
		{
			if ( list [ i ].id == id ){
				// Level lv maps to value index lv+1, clamped to the last value; with five values,
				// lv 2 reads index 3 and lv 9 reads index 4.
				return list [ i ].valueList [ UnityEngine.Mathf.Min(lv+1, list [ i ].valueList.Count -1) ];
			}
			i++;
		}
		UnityEngine.Debug.LogError("* TableWeaponPower Error - Can't find id : "+id);
		return 0;
	}
}
