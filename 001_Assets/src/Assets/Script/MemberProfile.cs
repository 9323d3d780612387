/*
 * Keeps the player's profile as static state shared by the whole game, along with the rules that
 * change it: gold, gem, strength, weapons, materials, items and stage progress. Most purchases
 * check a balance, deduct it and save it through GameSaveLoad. A weapon craft or upgrade changes
 * the weapon table first and then queues an entry in WeaponConsume, which reads the new lv back
 * from that table.
 */
using Boo.Lang.Runtime;
using System.Collections.Generic;
using System.Collections;
using UnityScript.Lang;
using System;
/// <summary>
/// Member profile.
/// </summary>
public static class MemberProfile
{
	[NonSerialized]
	public static string account;
	[NonSerialized]
	public static string password;
	[NonSerialized]
	public static string token;
	[NonSerialized]
	public static int lv = 0;
	[NonSerialized]
	public static int exp = 0;
	[NonSerialized]
	public static int needExp = 0;
	[NonSerialized]
	public static int lastStage = 0;
	[NonSerialized]
	public static int server_last_stage = 0;
	[NonSerialized]
	public static int kill = 0;
	[NonSerialized]
	public static int killBoss = 0;
	[NonSerialized]
	public static string totalTime;
	[NonSerialized]
	public static string inviteCode;
	[NonSerialized]
	public static string name = string.Empty;
	[NonSerialized]
	public static int gold = 0;
	[NonSerialized]
	public static int gem = 0;
	[NonSerialized]
	public static int useCharacter = 6040001;
	/// <summary>
	/// Only RecoverStrength clamps this to strengthMax; AddStrength and CostStrength do not.
	/// </summary>
	[NonSerialized]
    public static float strength = 100;
	[NonSerialized]
	public static float strengthMax = 100;
	[NonSerialized]
	public static bool purchased = false;
	[NonSerialized]
	public static bool needBind = false;
	[NonSerialized]
    public static Hashtable item = new Hashtable();
	/// <summary>
	/// Maps weapon id to lv. An absent key means the weapon is not owned, which GetWeaponLv reports
	/// as -1, while a newly crafted weapon sits at 0.
	/// </summary>
	[NonSerialized]
	public static Dictionary<int, int> weapon = new Dictionary<int, int>();
	[NonSerialized]
	public static Dictionary<int, int> material = new Dictionary<int, int>();
	[NonSerialized]
    public static List<int> tutorial = new List<int>();
	[NonSerialized]
	public static Hashtable stageData = new Hashtable();
	[NonSerialized]
	public static int maxWeapon = 2;
	[NonSerialized]
	public static List<int> cacheCraftWeapon = new List<int>();
	[NonSerialized]
	public static List<int> cacheCraftWeaponType = new List<int>();
	[NonSerialized]
	private static Dictionary<int,bool> lastEquip = new Dictionary<int, bool>();
	/// <summary>
	/// Set once GetExpScale has loaded needExp; nothing here clears it, so later lv changes do not
	/// reload needExp.
	/// </summary>
	[NonSerialized]
	private static bool isInitExp = false;
	public static void AddStrength( int amount ){
		MemberProfile.strength += amount;
	}

	/// <summary>
	/// Tries id + 1, then the first stage of the next block of 1000, and returns id itself when
	/// TableStageSetting has neither. An id of 0 starts from 101000. Unless ignore is true, each
	/// candidate is capped at GameConst.maxStage.
	/// </summary>
	public static int GetNextStage ( int id, bool ignore ){

		int crt = (id == 0) ? 101000 : id;
		int next = crt + 1;
		if( ignore == false && next > GameConst.maxStage ) {
			next = GameConst.maxStage;
		}
		if( TableStageSetting.HaveStage(next) ){
			return next;
		}
		// Example: crt 101005 gives (101 + 1) * 1000 + 1 = 102001.
		int next2 = ((crt / 1000) + 1) * 1000 + 1;
		if( ignore == false && next2 > GameConst.maxStage ){
			next2 = GameConst.maxStage;
		}
		if( TableStageSetting.HaveStage(next2) ){
			return next2;
		}
        return crt;
	}

    public static int GetLastStage()
    {
		return MemberProfile.GetNextStage(MemberProfile.lastStage, false);
    }

    public static int AdvanceStage(int stage)
    {
		// Only finishing exactly the next stage moves lastStage on; any other stage returns 0 and
		// changes nothing.
		if( MemberProfile.GetLastStage() == stage ){
        	MemberProfile.lastStage = MemberProfile.GetLastStage();
			return MemberProfile.lastStage;
		}
		return 0;
    }

    public static bool IsTutorialFinished(int step)
    {
        return tutorial.Contains(step);
    }

	public static void AssignWeaponLv ( int id, int lv )
	{
		if( weapon.ContainsKey(id) ) {
			weapon[id] = lv;
		}
		else {
			weapon.Add(id, lv);
		}
	}

	/// <summary>
	/// True means the weapon was already owned, so its lv rises by one (an upgrade); false means it
	/// was added at lv 0 (a craft). Callers use this to choose WeaponConsume.Upgrade or Craft.
	/// </summary>
	public static bool Craft_Upgrade_Weapon ( int id )
	{
        if (weapon.ContainsKey(id))
        {
			weapon[id]++;
			return true;
        }
        weapon.Add(id, 0);
		return false;
	}

	/// <summary>
	/// Gem is deducted and saved before the weapon changes; a gem craft queues a requirement array
	/// of two zeros.
	/// </summary>
	public static bool PurchaseWeaponWithGem (int id, int gem)
	{
		if( CanPurchaseWithGem(gem) == false ){
			return false;
		}
		PurchaseWithGem(gem);
		if( Craft_Upgrade_Weapon(id) ) {
			WeaponConsume.Upgrade(id, 2);
		}
		else {
			WeaponConsume.Craft(id, 2, new int[2]);
		}
		return true;
	}

	/// <summary>
	/// Returns 0 when gold is short, 1 when a material or a nonzero required weapon falls short,
	/// and 2 when everything holds; gold is checked first, so 0 wins over 1. A required weapon
	/// needs lv 5 or more, and an unowned one reports -1.
	/// </summary>
	public static int CanPurchaseWeaponWithMat(WeaponRequireMaterial require)
	{
		if( CanPurchaseWithGold(require.gold) == false ){
			return 0;
		}
        for(int i = 0; i<require.idStuff.Length; i = ( i + 1 )){
            if( GetMaterialQuantity(require.idStuff[i]) < require.quantity[i] ){
				return 1;
			}
        }
        for(int i = 0; i<require.idWeapon.Length; i = ( i + 1 )){
			if( require.idWeapon[i] == 0 ){
				continue;
			}
			if( GetWeaponLv(require.idWeapon[i]) < 5 ){
				return 1;
			}
        }
		return 2;
	}

	/// <summary>
	/// Checks nothing itself and expects a prior CanPurchaseWeaponWithMat result of 2; the
	/// Dictionary indexer below throws KeyNotFoundException for an absent material id.
	/// </summary>
	public static void PurchaseWeaponWithMat(int id, WeaponRequireMaterial require)
	{
        for(int i = 0; i<require.idStuff.Length; i = ( i + 1 )){
            if( require.idStuff[i] == 0 || require.quantity[i] == 0 ){
				continue;
			}
            material[require.idStuff[i]] -= require.quantity[i];
        }
        // delete weapon
        for(int i = 0; i<require.idWeapon.Length; i = ( i + 1 )){
			if( require.idWeapon[i] == 0 ){
				continue;
			}
			MemberProfile.DeleteWeapon(require.idWeapon[i]);
        }
        PurchaseWithGold(require.gold);
		if( Craft_Upgrade_Weapon(id) ) {
			WeaponConsume.Upgrade(id, 1);
		}
		else {
			WeaponConsume.Craft(id, 1, require.idWeapon);
		}
	}

	public static int GetWeaponLv ( int id )
	{
		return ( weapon.ContainsKey(id) == false ) ? -1 : weapon[id];
	}

	public static int GetWeaponCountByQuality ( int quality )
	{
		int count = 0;
        foreach (KeyValuePair<int, int> pair in weapon)
        {
            if(WEAPONINFO.GetData(pair.Key).rank == quality){
				count++;
			}
        }
		return count;
	}

	public static void DeleteWeapon ( int id )
	{
		weapon.Remove(id);
		MyCharacterInfo.AllDismountWeaponThenEquipUniqueWeapon( id );
	}

	public static void AddMaterial( int id, int count )
	{
		if( material.ContainsKey(id) ) {
			material[id] += count;
		}
		else {
			material.Add(id, count);
		}
	}

	public static int GetMaterialQuantity ( int id )
	{
		return ( material.ContainsKey(id) == false ) ? 0 : material[id];
	}

	public static bool CanPurchaseWithGold ( int price )
	{
		return price <= MemberProfile.gold;
	}

	public static bool CanPurchaseWithGem ( int price )
	{
		return price <= MemberProfile.gem;
	}

	/// <summary>
	/// When the price cannot be paid, gold is left untouched and no save happens.
	/// </summary>
	public static bool PurchaseWithGold( int price )
	{
		if( MemberProfile.gold < price ){
			return false;
		}
		MemberProfile.gold -= price;
		GameSaveLoad.SaveGold();
		return true;
	}

	public static bool PurchaseWithGem( int price )
	{
		if( MemberProfile.gem < price ){
			return false;
		}
		MemberProfile.gem -= price;
		GameSaveLoad.SaveGem();
		return true;
	}

	public static bool PurchaseGoldCommodity( int id, int count, int price )
	{
		if( MemberProfile.gold < price ){
			return false;
		}
		MemberProfile.gold -= price;
		PurchaseCommodity(id, count);
		GameSaveLoad.SaveGold();
		return true;
	}

	public static bool PurchaseGemCommodity( int id, int count, int price )
	{
		if( MemberProfile.gem < price ){
			return false;
		}
		MemberProfile.gem -= price;
		PurchaseCommodity(id, count);
		GameSaveLoad.SaveGem();
		return true;
	}

	/// <summary>
	/// The Hashtable indexer yields null for a missing id, so the first purchase creates the record
	/// and later ones add to its count; the item table is saved on each call.
	/// </summary>
	public static void PurchaseCommodity( int id, int count )
	{
		var data = MemberProfile.item[id] as TransferItem;
		if( data != null ){
			data.count += count;
		}
		else {
			data = new TransferItem();
			data.id = id;
			data.count = count;
			MemberProfile.item[id] = data;
		}
		GameSaveLoad.SaveOwnItem();
	}

	/// <summary>
	/// An unknown id only logs a warning; nothing is saved.
	/// </summary>
	public static void EquipItem( int id, bool isEquip )
	{
		var data = MemberProfile.item[id] as TransferItem;
		if( data != null ){
			data.isEquip = isEquip;
			GameSaveLoad.SaveOwnItem();
		}
		else {
			UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Equip warning : no [", id), "]"));
		}
	}

	/// <summary>
	/// Returns null, not an empty array, when nothing is equipped.
	/// </summary>
	public static int[] GetEquipForServer ()
	{
        List<int> equip = new List<int>();
		IEnumerator iter = UnityRuntimeServices.GetEnumerator(item);
		while(iter.MoveNext())
		{
			DictionaryEntry entry = (DictionaryEntry) iter.Current;
			var data = entry.Value as TransferItem;
            if (data.isEquip)
            {
                equip.Add(data.id);
            }
		}
		return ( equip.Count <= 0 ) ? null : equip.ToArray();
	}

	public static bool AddExp (int count)
	{
		int olv = MemberProfile.lv;
		return olv != MemberProfile.lv;
	}

	/// <summary>
	/// Example: exp 30 with needExp 120 gives 0.25; parseFloat keeps the division from being
	/// integer division.
	/// </summary>
	public static float GetExpScale ()
	{
		if( isInitExp == false ){
		    MemberProfile.needExp = MemberUpTable.GetData(MemberProfile.lv).exp;
			isInitExp = true;
		}
		return MemberProfile.exp / UnityBuiltins.parseFloat(MemberProfile.needExp);
	}

	public static int[] GetMemberLvDifferent ()
	{
		return ( MemberProfile.lv - 1 < 0 ) ? new int[2] : MemberProfile.GetMemberLvDifferent(MemberProfile.lv, MemberProfile.lv - 1);
	}

	/// <summary>
	/// Gives the strength and friend gains from the lv2 row to the lv1 row of MemberUpTable; at lv
	/// 0 the overload above returns zeros instead.
	/// </summary>
	public static int[] GetMemberLvDifferent( int lv1, int lv2 )
	{
		MemberUpTable current = MemberUpTable.GetData(lv1);
		MemberUpTable prev = MemberUpTable.GetData(lv2);
		return new int[2]{ current.strength - prev.strength, current.friend - prev.friend};
	}

	public static bool CanPurchaseCharacter ( bool useGold, int price ) 
	{
		// gold
		if( useGold ){
			return gold >= price;
		}
		return gem >= price;
	}

	/// <summary>
	/// Deducts the chosen currency and marks the character as purchased; unlike PurchaseWithGold,
	/// nothing is saved.
	/// </summary>
	public static bool PurchaseCharacter ( bool useGold, int id, int price )
	{
        if (useGold)
        {
            if (MemberProfile.gold < price)
            {
				return false;
            }
			gold -= price;
        }
        else
        {
            if (MemberProfile.gem < price)
            {
                return false;
            }
			gem -= price;
        }
		var data = MyCharacterInfo.GetData(id);
		data.state = (int)ConstUnitState.purchase;
		return true;
	}

	public static void SetStar( int stage, int count )
	{
		// Later calls overwrite the star count, even with a lower one.
		StageData data = stageData[stage] as StageData;
		if( data == null ){
			data = new StageData();
			data.stageID = stage;
			stageData[stage] = data;
		}
		data.star = count;
	}

	/// <summary>
	/// Returns false when strength is already full; otherwise it clamps and returns true only while
	/// strength is still below max. Example: 95 + 10 with max 100 gives 100 and false.
	/// </summary>
	public static bool RecoverStrength ( int amount )
	{
		if( strength >= strengthMax ){
			return false;
		}
		strength = UnityEngine.Mathf.Min(strengthMax, MemberProfile.strength + amount);
		return strength < strengthMax;
	}

	public static bool CostStrength ( int amount )
	{
		if( MemberProfile.strength < amount ){
			return false;
		}
		MemberProfile.strength -= amount;
		return true;
	}
}
