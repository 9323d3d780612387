/*
 * Loads character rows from the comma-separated PlayerData text into a static list shared by the
 * whole program, then answers lookups by id and by unlock stage. Read must run before GetData or
 * GetNewOpen, since both only scan that list. Read clears the list and refills it, so calling it
 * again replaces the data. Assign makes a copy of another entry whose arrays are not shared with
 * the source.
 */
#pragma warning disable 109
using System;
[Serializable]
public class TableCharacter 
{
	public TableCharacter () {
		// Sized to three up front because Read writes exactly three entries into it without
		// allocating the array itself.
		defaultLv = new Int32[3];
	}
	public Int32 id;
	public string atlasFull;
	public string spriteFull;
	public string atlasIcon;
	public string spriteIcon;
	public Int32 idWeapon;
	public Int32 idSkill;
	public string atlasSkill;
	public string spriteSkill;
	public Int32 detectRange;
	public Int32 criticalRate;
	public Single criticalDamage;
	public Int32 strength;
	public Int32 strengthRecover;
	public Int32 strengthCost;
	public Boolean skillRun;
	public Int32 skillCD;
	public Int32 purchaseType;
	public Int32 price;
	public PLAYERSOUNDINFO[] soundinfo;
	public Int32 openStage;
	public Int32[] defaultLv ;
	[System.NonSerialized]
	public static System.Collections.Generic.List<TableCharacter>  list= new System.Collections.Generic.List<TableCharacter>() ;
	public virtual  void  Assign ( TableCharacter  src  ) 
	{
		id = src.id;
		atlasFull = src.atlasFull;
		spriteFull = src.spriteFull;
		atlasIcon = src.atlasIcon;
		spriteIcon = src.spriteIcon;
		idWeapon = src.idWeapon;
		idSkill = src.idSkill;
		atlasSkill = src.atlasSkill;
		spriteSkill = src.spriteSkill;
		detectRange = src.detectRange;
		criticalRate = src.criticalRate;
		criticalDamage = src.criticalDamage;
		strength = src.strength;
		strengthRecover = src.strengthRecover;
		strengthCost = src.strengthCost;
		skillRun = src.skillRun;
		skillCD = src.skillCD;
		purchaseType = src.purchaseType;
		price = src.price;
		// Fresh arrays are built so the copy and src never share soundinfo or defaultLv; a null
		// array in src throws here.
		soundinfo = new PLAYERSOUNDINFO[src.soundinfo.Length]; 
		int  i  = 0;
		while ( i  < soundinfo.Length)
		{
			soundinfo [ i ] = new PLAYERSOUNDINFO ();
			soundinfo [ i ].Assign ( src.soundinfo [ i ] ) ;
			i++;
		}
		openStage = src.openStage;
		defaultLv = ( ( int [] )( src.defaultLv.Clone () ));
	}
	public static  void  Read () 
	{
		list.Clear ();
		string [] text  = TxtReader.Read( "GameText/common/", "PlayerData", MyGameSetting.Read_Type);
		int  i  = 0;
		while ( i  < text.Length)
		{
			// The first empty line ends the read through the break below, so any rows after a
			// blank line are never loaded.
			if ( text [ i ].Length > 0 ){
				string [] result  = (string[])(text [ i ].Split (','));
				TableCharacter data  = new TableCharacter ();
				int  a  = 0;
				// Columns are read strictly in order as a advances: 19 scalar fields, 3 sound
				// pairs, openStage, then 3 levels, 29 in all. A shorter row throws, and extra
				// columns are ignored.
				data.id = (Int32) Int32.Parse(result [ a ++]) ; 
				data.atlasFull = result [ a ++];
				data.spriteFull = result [ a ++];
				data.atlasIcon = result [ a ++];
				data.spriteIcon = result [ a ++];
				data.idWeapon = (Int32) Int32.Parse(result [ a ++]) ; 
				data.idSkill = (Int32) Int32.Parse(result [ a ++]) ; 
				data.atlasSkill = result [ a ++];
				data.spriteSkill = result [ a ++];
				data.detectRange = (Int32) Int32.Parse(result [ a ++]) ; 
				data.criticalRate = (Int32) Int32.Parse(result [ a ++]) ; 
				// Invariant culture keeps a value like "1.5" parsing the same on every device
				// locale.
				data.criticalDamage = Single.Parse(result [ a ++], System.Globalization.CultureInfo.InvariantCulture) ; 
				data.strength = (Int32) Int32.Parse(result [ a ++]) ; 
				data.strengthRecover = (Int32) Int32.Parse(result [ a ++]) ; 
				data.strengthCost = (Int32) Int32.Parse(result [ a ++]) ; 
				// Only the exact value 1 gives true; 0, 2 or any other number gives false.
				data.skillRun = ((Int32) Int32.Parse(result [ a ++]) ) == 1 ? true : false; 
				data.skillCD = (Int32) Int32.Parse(result [ a ++]) ; 
				data.purchaseType = (Int32) Int32.Parse(result [ a ++]) ; 
				data.price = (Int32) Int32.Parse(result [ a ++]) ; 
				// Each of the three sound entries takes two columns, a number and then a name.
				int  charGetCount  = 3;
				data.soundinfo = new PLAYERSOUNDINFO[ charGetCount ]; 
				int  j  = 0;
				while ( j  < charGetCount)
				{
					data.soundinfo [ j ] = new PLAYERSOUNDINFO ();
					data.soundinfo [ j ].heap_value = (Int32) Int32.Parse(result [ a ++]) ; 
					data.soundinfo [ j ].name = result [ a ++];
					j++;
				}
				data.openStage = (Int32) Int32.Parse(result [ a ++]) ; 
				for ( j  = 0; j  < 3; j++) {
					// Stored one lower than in the file, so a column value of 1 becomes 0.
					data.defaultLv [ j ] = ( System.Int32.Parse(result [ a ++]) - 1 );
				}
				list.Add (data);
				i++;
				continue;
			}
			break;
		}
	}
	/// <summary>
	/// Returns the first entry with a matching id, so a later duplicate id is never reached; a
	/// missing id logs an error and returns null.
	/// </summary>
	public static  TableCharacter  GetData ( int  id  ) 
	{
		int  i  = 0;
		while ( i  < list.Count)
		{
			if ( list [ i ].id == id ){
				return list [ i ];
			}
			i++;
		}
		UnityEngine.Debug.LogError("*TableCharacter GetData error : "+id+" doesn\'t exist");
		return null;
	}
	/// <summary>
	/// Appends to listID without clearing it, adding the id of every character whose openStage
	/// equals stageID, in table order.
	/// </summary>
	public static  void  GetNewOpen ( int  stageID  ,   System.Collections.Generic.List<Int32> listID  ) 
	{
		int  i  = 0;
		while ( i  < list.Count)
		{
			if ( list [ i ].openStage == stageID ){
				listID.Add (list [ i ].id);
			}
			i++;
		}
	}
}
