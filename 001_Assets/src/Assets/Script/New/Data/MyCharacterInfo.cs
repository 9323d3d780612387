/*
 * Tracks each local character: three lv/exp tracks indexed by type, an unlock state and weapon
 * slots, plus a static list of characters and the selected one. Add builds a character from stored
 * values and enters its starting weapons into MemberProfile.weapon at lv 0. Exp methods roll
 * surplus exp into new levels using TableCharacterUp needs for lv + 1.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class MyCharacterInfo {
	[NonSerialized]
	public static MyCharacterInfo current;
	
    public int id;
	public int[] lv;
	public int[] exp;
	public float[] expPercentage;
	public int state;
	public int[] needExps;
    public int[] equipWeapon;
	[NonSerialized]
	public static List<MyCharacterInfo> locals = new List<MyCharacterInfo>();
	public bool purchasedShield = false;

	public MyCharacterInfo ()
	{
		this.lv = new int[3];
		this.exp = new int[3];
		this.expPercentage = new float[3];
		this.needExps = new int[3];
        this.equipWeapon = new int[MemberProfile.maxWeapon];
	}

	/// <summary>
	/// Clears every slot holding wpnID; if the character's own TableCharacter weapon is in no slot,
	/// it goes into the last cleared slot. Example: slots [W, 0] with own weapon U become [U, 0].
	/// Returns that slot's old value, which is 0 after clearing, or 0 when nothing is re-equipped.
	/// </summary>
	public virtual int DismountWeaponThenEquipUniqueWeapon ( int wpnID )
	{
		int duplicate = 0;
		int index = 0;
		int uniqueID = TableCharacter.GetData(this.id).idWeapon;
        for(int i = 0; i<MemberProfile.maxWeapon; i = ( i + 1 )){
            if( this.equipWeapon[i] == uniqueID ){
				duplicate = 1;
			}
            else if( this.equipWeapon[i] == wpnID ) {
				if( duplicate == 0 ) {
					duplicate = 2;
				}
				index = i;
				this.DismountWeapon(i);
			}
        }
		return ( duplicate != 2 ) ? 0 : this.EquipWeapon(index, uniqueID);
	}

	public virtual int[] GetEquipWeapon ()
	{
		List<int> weapons = new List<int>();
        for(int i = 0; i < equipWeapon.Length; i = ( i + 1 )){
            if( this.equipWeapon[i] > 0){
                weapons.Add( this.equipWeapon[i] );
			}
        }
		return weapons.ToArray();
	}

	public virtual int GetEquipWeaponCount ()
	{
		int count = this.equipWeapon.Length;
        for(int i = 0; i<equipWeapon.Length; i = ( i + 1 )){
            if( this.equipWeapon[i] == 0 ){
            	count--;
			}
        }
		return count;
	}

	public virtual int EquipWeapon ( int index, int id )
	{
		// An index past the end logs an error and returns 0 without changing any slot.
		if( index >= this.equipWeapon.Length ){
			UnityEngine.Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*MyCharacterInfo EquipWeapon Error - index ", index), " out range"));
			return 0;
		}
		int old = this.equipWeapon[index];
		this.equipWeapon[index] = id;
		return old;
	}

	public virtual void DismountWeapon ( int index )
	{
		if( index >= this.equipWeapon.Length ){
			UnityEngine.Debug.LogError(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*MyCharacterInfo DismountWeapon Error - index ", index), " out range"));
		}
		else{
			this.equipWeapon[index] = 0;
		}
	}

	public virtual bool CanEquipWeapon ( int requireLv )
	{
		return requireLv <= this.lv[0];
	}

	/// <summary>
	/// True only when no slot is empty; [A, 0] gives false.
	/// </summary>
	public virtual bool CanDismountWeapon ()
	{
        for(int i = 0; i < equipWeapon.Length; i = ( i + 1 )){
            if( this.equipWeapon[i] == 0 ){
				return false;
			}
        }
		return true;
	}

	public virtual int GetWeaponEquipIndex ( int id )
	{
        for(int i = 0; i<equipWeapon.Length; i = ( i + 1 )){
            if(id > 0 && this.equipWeapon[i] == id ){
				return i;
			}
        }
		return -1;
	}

	/// <summary>
	/// Simulates the gain without changing state: returns 2 when lv[0] is already at maxLv, 1 when
	/// the gain would reach it, and 0 otherwise. Example: lv 4, exp 80, need 100, amount 30 and
	/// maxLv 5 give texp 110, then tlv 5, so the result is 1.
	/// </summary>
	public virtual int IsMaxLvWhenEarnExp ( int amount, int maxLv )
	{
		if( this.lv[0] >= maxLv ) {
			return 2;
		}
		int tlv = this.lv[0];
		int texp = this.exp[0] + amount;
		int noe = this.needExps[0];
		int i = 0;
		while( texp >= noe ) {
			if( ++tlv >= maxLv ) {
				return 1;
			}
			texp -= noe;
			// new need exp
			noe = TableCharacterUp.GetData(tlv+1);
			// Stops after 102 passes so that a zero need from the table cannot loop forever.
			if( i++ > 100 )
			{
				break;
			}
		}
		return 0;
	}

	/// <summary>
	/// Returns the exp left over once checkLv is reached. Example: lv 3, exp 50, need 100, amount
	/// 200, checkLv 4 and next need 120: texp 250 takes tlv to 4 with 150 left, and 150 - 120 gives
	/// 30. Returns 0 when checkLv is never reached.
	/// </summary>
	public virtual int CalculateOverExp ( int amount, int checkLv )
	{
		int tlv = this.lv[0];
		int texp = this.exp[0] + amount;
		int noe = this.needExps[0];
		int i = 0;
		while( texp >= noe ) {
			if( tlv >= checkLv ) {
				return UnityEngine.Mathf.Max( 0, texp - noe );
			}
			tlv++;
			texp -= noe;
			// new need exp
			noe = TableCharacterUp.GetData(tlv+1);
			if( i++ > 100 )
			{
				break;
			}
		}
		return 0;
	}

	/// <summary>
	/// Levels up the type track while exp covers need; the character track stops at
	/// GameConst.maxCharacterLv with exp pinned to need. Returns true only when lv changed, and
	/// refreshes expPercentage only when lv or exp changed.
	/// </summary>
	public virtual bool AddExp ( int type, int count )
	{
		int olv = this.lv[type];
		int oe = this.exp[type];
		this.exp[type] += count;
		int i = 0;
		while( this.exp[type] >= this.needExps[type] ) {
			if( type == (int) ConstCharacterExpType.character && this.lv[type] >= GameConst.maxCharacterLv )
			{
				this.exp[type] = this.needExps[type];
				break;
			}
			// add lv
			this.lv[type]++;
			this.exp[type] -= this.needExps[type];
			// new need exp
			this.needExps[type] = TableCharacterUp.GetData(this.lv[type]+1);
			if( i++ > 100 )
			{
				break;
			}
		}
		if( olv != this.lv[type] || oe != this.exp[type] ) {
			this.expPercentage[type] = this.exp[type] / UnityScript.Lang.UnityBuiltins.parseFloat(this.needExps[type]);
		}
		return olv != this.lv[type];
	}

	public virtual void ExpInit ( int now, int need )
	{
		this.exp[0] = now;
		this.needExps[0] = need;
		this.expPercentage[0] = this.exp[0] / UnityScript.Lang.UnityBuiltins.parseFloat(this.needExps[0]);
	}

	public static MyCharacterInfo Add( int id )
	{
		return	MyCharacterInfo.Add( id, (int)ConstUnitState.unlock, new int[3], new int[3], null );
	}

	/// <summary>
	/// Keeps the lvs array itself, and at max lv writes need into exps[0] so the percentage reads
	/// 1. A null weapon array becomes two slots with the TableCharacter weapon first. Entries are
	/// appended without a duplicate check.
	/// </summary>
	public static MyCharacterInfo Add( int id, int state, int[] lvs, int[] exps, int[] weapon )
	{
        MyCharacterInfo characterInfo = new MyCharacterInfo();
        characterInfo.id = id;
        characterInfo.state = state;
        characterInfo.lv = lvs;
		int needExp = 0;
		if( lvs[0] >= GameConst.maxCharacterLv ){
            characterInfo.lv[0] = GameConst.maxCharacterLv;
			needExp = TableCharacterUp.GetData(characterInfo.lv[0]+1);
			exps[0] = needExp;
		}
		else {
			needExp = TableCharacterUp.GetData(characterInfo.lv[0]+1);
		}
        // exp
        characterInfo.ExpInit(exps[0], needExp);
        // weapon
        if( weapon == null ) {
            weapon = new int[2];
            weapon[0] = TableCharacter.GetData(id).idWeapon;
        }
        // init level 0
        for(int i = 0; i<weapon.Length; i = ( i + 1 )){
            if( weapon[i] == 0 ){
				continue;
			}
			if( MemberProfile.GetWeaponLv(weapon[i]) == -1 ) {
				MemberProfile.AssignWeaponLv(weapon[i], 0);
			}
        }
        characterInfo.equipWeapon = weapon;
        locals.Add( characterInfo );
        return characterInfo;
	}

	public static MyCharacterInfo GetData( int id )
	{
        for( int i = 0; i<locals.Count; i = ( i + 1 ) )
        {
			var data = locals[i];
            if( data.id == id ){
				return data;
			}
        }
		return null;
	}

	public static void SetSelect(int id)
	{
		MyCharacterInfo.current = MyCharacterInfo.GetData(id);
	}

	public static void AllDismountWeaponThenEquipUniqueWeapon( int id )
	{
        for(int i = 0; i<locals.Count; i = ( i + 1 )){
           locals[i].DismountWeaponThenEquipUniqueWeapon( id );
        }
	}
}
