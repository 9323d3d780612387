/*
 * Loads localized character text from a '#'-delimited file into a static Hashtable keyed by
 * integer id, and serves lookups by that id. Read must run before GetData. Each line splits on '$'
 * into an id and seven text fields, and a later line with the same id overwrites the earlier
 * entry.
 */
#pragma warning disable 109
using System;
[Serializable]
public class TableCharacterDescription 
{
	public string characterName;
	public string characterDes;
	public string skillName;
	public string skillAtk;
	public string skillRate;
	public string skillAtkType;
	public string skillDes;
	public string weaponName;
	public string weaponAtk;
	public string weaponRate;
	public string weaponAtkType;
	public string weaponDes;
	[System.NonSerialized]
	public static System.Collections.Hashtable  table= new System.Collections.Hashtable() ;
	public static  void  Read () 
	{
		table.Clear ();
		string [] text  = TxtReader.Read( "GameText/" + Global.LocalPath, "Roles", "#", MyGameSetting.Read_Type);
		int  i  = 0;
		while ( i  < text.Length)
		{
			// Reading stops at the first line of five characters or fewer, so any rows after a
			// short or blank line are ignored.
			if ( text [ i ].Length > 5 ){
				TableCharacterDescription data  = new TableCharacterDescription ();
				int  index  = 0;
				string [] result  = (string[])(text [ i ].Split ('$'));
				int  key  = ((Int32) Int32.Parse(result [ index  ++]));
				data.characterName = result [ index ++];
				data.characterDes = result [ index ++];
				data.skillName = result [ index ++];
				data.skillAtk = result [ index ++];
				data.skillRate = result [ index ++];
				data.skillAtkType = result [ index ++];
				data.skillDes = result [ index ++];
				table [ key  ] = data ;
				i++;
				continue;
			}
			break;
		}
	}
	public static  TableCharacterDescription  GetData ( int  id  ) 
	{
		// Hashtable's indexer returns null for a missing key, so an unknown id logs a warning and
		// returns null instead of throwing.
		TableCharacterDescription  data  = table [ id  ] as TableCharacterDescription;
		if ( data == null ){
			UnityEngine.Debug.LogWarning("* TableCharacterDescription GetData warning - "+id+" doesn\'t exist");
		}
		return data;
	}
}
