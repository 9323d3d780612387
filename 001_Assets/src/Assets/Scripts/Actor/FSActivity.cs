/*
 * Keeps the current promotional activities in a shared static list and answers discount and bonus
 * queries across them. Each activity owns a countdown, started by CountDownInit to fire 60 seconds
 * before time_end. When it fires, OnFinished drops the activity from the list. A separate shared
 * countdown, set by SetExpire, calls ManagerReceive.FetchActivity when it ends. Lookups scan the
 * list in order and return the first matching activity's value, else 100 for discounts or 0 for
 * bonuses. CountDownInit must run on an activity before any instance or static AddEvent/DelEvent
 * reaches it, because those dereference _ccd.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable()]
public class FSActivity {

	[System.NonSerialized]
	public static List<FSActivity> list = new List<FSActivity>();

	public int id;
	public string desc;
	public string time_start;
	public string time_end;

	/// <summary>
	/// Keyed by item id; the int[] maps below are returned whole to callers, and the matching
	/// lookups fall back to {100,100} when no activity has the key.
	/// </summary>
	public Dictionary<int,int> discount_role = new Dictionary<int,int>();
	public Dictionary<int,int[]> discount_props = new Dictionary<int, int[]>();
	public Dictionary<int,int[]> discount_trait_slot = new Dictionary<int, int[]>();
	public Dictionary<int,int[]> discount_upgrade_wpn = new Dictionary<int, int[]>();
	public Dictionary<int,int[]> discount_craft_wpn = new Dictionary<int, int[]>();
	public Dictionary<int,int[]> discount_vip = new Dictionary<int, int[]>();

	/// <summary>
	/// Global discounts that count as active only when below 100, which is what AddEvent,
	/// HaveDiscountForPrepare and the Fetch methods test.
	/// </summary>
	public int discount_reset_trait = 100;
	public int discount_revive = 100;
	public int discount_shield = 100;

	public Dictionary<int,int> bonus_iap_gem_first = new Dictionary<int, int>();
	public Dictionary<int,int> bonus_iap_money_first = new Dictionary<int, int>();

	public Dictionary<int,int> bonus_iap_gem_normal = new Dictionary<int, int>();
	public Dictionary<int,int> bonus_iap_money_normal = new Dictionary<int, int>();
	
	
	public Dictionary<int,int>  discount_stage_strength = new Dictionary<int,int>();
	public Dictionary<int,int>  discount_master_strength = new Dictionary<int,int>();
	
	public Dictionary<int,int[]> bonus_stage = new Dictionary<int, int[]>();

	/// <summary>
	/// Per-activity countdown, created lazily in CountDownInit and named after id.
	/// </summary>
	public CalculateCountDown _ccd;
	[System.NonSerialized]
	public static CalculateCountDown ccd_expire;

	public virtual void CountDownInit(){

		if(_ccd == null)
			_ccd = CalculateCountDown.Get("act_"+id,true,false, true );

		// Removing before adding keeps OnFinished registered once if CountDownInit runs again,
		// since delegates built from the same instance method compare equal.
		_ccd.DelEvent(new CompilerGenerated.ag(this.OnFinished));
		_ccd.AddEvent(new CompilerGenerated.ag(this.OnFinished));
		
		// time_end is parsed with no zone, so the current time is shifted to UTC+8 to compare on
		// the same clock; e.g. time_end two hours after that shifted now gives duration 7200.
		System.DateTime now_time = System.DateTime.UtcNow.AddHours(8);
		System.DateTime end_time = System.Convert.ToDateTime(this.time_end);
		int duration = UnityScript.Lang.UnityBuiltins.parseInt((end_time - now_time).TotalSeconds);
		// The countdown ends 60 seconds early, so for the example above it runs 7140 seconds and
		// the activity leaves the list a minute before time_end.
		_ccd.StartCountDown(0,duration - 60);
	}

	public virtual void OnFinished (CalculateCountDown ccd) {
		
		// Only this activity's own countdown removes it, and the countdown is killed after
		// removal.
		if(_ccd == ccd){
			FSActivity.list.Remove(this);
			_ccd.Kill();
		}
		
	}

	/// <summary>
	/// Deleting first keeps a listener from being attached twice to this activity's countdown.
	/// </summary>
	public virtual void AddEvent(CompilerGenerated.ag fun){
		this.DelEvent(fun);
		_ccd.AddEvent(fun);
	}

	public virtual void DelEvent(CompilerGenerated.ag fun){
		_ccd.DelEvent(fun);
	}

	// Static Functions

	public static void SetExpire(string date) {

		// Same lazy-create and delete-then-add pattern as CountDownInit, but against the shared
		// countdown.
		if(ccd_expire == null)
			ccd_expire = CalculateCountDown.Get("activity_expire",true,false, true );

		ccd_expire.DelEvent(new CompilerGenerated.ag(OnFinishedExpire));
		ccd_expire.AddEvent(new CompilerGenerated.ag(OnFinishedExpire));
		
		System.DateTime now_time = System.DateTime.UtcNow.AddHours(8);
		System.DateTime end_time = System.Convert.ToDateTime(date);
		int duration = UnityScript.Lang.UnityBuiltins.parseInt((end_time - now_time).TotalSeconds);
		// Unlike CountDownInit there is no 60-second margin here.
		ccd_expire.StartCountDown(0,duration);
	}

	public static void OnFinishedExpire (CalculateCountDown ccd) {
		// Asks for a fresh activity set once the shared expiry passes; the countdown argument is
		// ignored.
		ManagerReceive.FetchActivity();
	}

	public static bool HaveActivity() {
		return (FSActivity.list.Count > 0);
	}

	/// <summary>
	/// Linear search returning the first activity with this id, or null if none.
	/// </summary>
	public static FSActivity FetchAct(int id){
		for(int i=0;i<list.Count;i++){
			FSActivity act = list[i];
			if(act.id == id)
				return act;
		}
		return null;
	}

	/// <summary>
	/// A duplicate id is logged and replaced; the new entry goes to the end, which moves it behind
	/// others in every first-match lookup.
	/// </summary>
	public static void Add(FSActivity act) {
		FSActivity old_act = FetchAct(act.id);
		if(old_act != null){
			Debug.LogWarning("*FSActivity add warning - same id = "+act.id);
			FSActivity.list.Remove(old_act);
		}
		FSActivity.list.Add(act);
	}

	[System.NonSerialized]
	public static int DISCOUNT_ROLE = 0;
	[System.NonSerialized]
	public static int DISCOUNT_PROPS = 1;
	[System.NonSerialized]
	public static int DISCOUNT_TRAIT_SLOT = 2;
	[System.NonSerialized]
	public static int DISCOUNT_UPGRADE_WPN = 3;
	[System.NonSerialized]
	public static int DISCOUNT_CRAFT_WPN = 4;
	[System.NonSerialized]
	public static int DISCOUNT_VIP = 5;
	[System.NonSerialized]
	public static int DISCOUNT_TRAIT_RESET = 6;
	[System.NonSerialized]
	public static int DISCOUNT_REVIVE = 7;
	[System.NonSerialized]
	public static int DISCOUNT_SHIELD = 8;
	[System.NonSerialized]
	public static int DISCOUNT_STAGE_STG = 9;
	[System.NonSerialized]
	public static int DISCOUNT_MASTER_STG = 10;

	[System.NonSerialized]
	public static int BONUS_IAP_GEM_FIRST = 11;
	[System.NonSerialized]
	public static int BONUS_IAP_MONEY_FIRST = 12;

	[System.NonSerialized]
	public static int BONUS_IAP_GEM_NORMAL = 13;
	[System.NonSerialized]
	public static int BONUS_IAP_MONEY_NORMAL = 14;

	[System.NonSerialized]
	public static int BONUS_STAGE = 15;

	/// <summary>
	/// Attaches fun to the countdown of each activity that carries the given offer: map types need
	/// a non-empty map, and reset, revive and shield need a value below 100. For example, with type
	/// 7 and two activities whose discount_revive are 100 and 80, only the second gets fun. An
	/// unmatched type code attaches fun to every activity.
	/// </summary>
	public static void AddEvent(int type,CompilerGenerated.ag fun){
		
		for(int i=0;i<list.Count;i++){
			
			if(type == FSActivity.DISCOUNT_ROLE){
				if(list[i].discount_role.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_PROPS){
				if(list[i].discount_props.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_TRAIT_SLOT){
				if(list[i].discount_trait_slot.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_UPGRADE_WPN){
				if(list[i].discount_upgrade_wpn.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_CRAFT_WPN){
				if(list[i].discount_craft_wpn.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_VIP){
				if(list[i].discount_vip.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_TRAIT_RESET){
				if(list[i].discount_reset_trait < 100){
					list[i]._ccd.AddEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_REVIVE){
				if(list[i].discount_revive < 100){
					list[i]._ccd.AddEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_SHIELD){
				if(list[i].discount_shield < 100){
					list[i]._ccd.AddEvent(fun);
				}
			}else
			if(type == FSActivity.DISCOUNT_STAGE_STG){
				if(list[i].discount_stage_strength.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}else
			if(type == FSActivity.DISCOUNT_MASTER_STG){
				if(list[i].discount_master_strength.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_IAP_GEM_FIRST){
				if(list[i].bonus_iap_gem_first.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_IAP_MONEY_FIRST){
				if(list[i].bonus_iap_money_first.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_IAP_GEM_NORMAL){
				if(list[i].bonus_iap_gem_normal.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_IAP_MONEY_NORMAL){
				if(list[i].bonus_iap_money_normal.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_STAGE){
				if(list[i].bonus_stage.Count > 0){
					list[i]._ccd.AddEvent(fun);
				}
			}
			else
				list[i]._ccd.AddEvent(fun);
		}		
	}
	
	/// <summary>
	/// Applies the same filter as the static AddEvent, so a listener should be removed with the
	/// type it was added with.
	/// </summary>
	public static void DelEvent(int type,CompilerGenerated.ag fun){
		
		for(int i=0;i<list.Count;i++){
			if(type == FSActivity.DISCOUNT_ROLE){
				if(list[i].discount_role.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_PROPS){
				if(list[i].discount_props.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_TRAIT_SLOT){
				if(list[i].discount_trait_slot.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_UPGRADE_WPN){
				if(list[i].discount_upgrade_wpn.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_CRAFT_WPN){
				if(list[i].discount_craft_wpn.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_VIP){
				if(list[i].discount_vip.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_TRAIT_RESET){
				if(list[i].discount_reset_trait < 100){
					list[i]._ccd.DelEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_REVIVE){
				if(list[i].discount_revive < 100){
					list[i]._ccd.DelEvent(fun);
				}
			}
			else
			if(type == FSActivity.DISCOUNT_SHIELD){
				if(list[i].discount_shield < 100){
					list[i]._ccd.DelEvent(fun);
				}
			}else
			if(type == FSActivity.DISCOUNT_STAGE_STG){
				if(list[i].discount_stage_strength.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}else
			if(type == FSActivity.DISCOUNT_MASTER_STG){
				if(list[i].discount_master_strength.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_IAP_GEM_FIRST){
				if(list[i].bonus_iap_gem_first.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_IAP_MONEY_FIRST){
				if(list[i].bonus_iap_money_first.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_IAP_GEM_NORMAL){
				if(list[i].bonus_iap_gem_normal.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_IAP_MONEY_NORMAL){
				if(list[i].bonus_iap_money_normal.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}else
			if(type == FSActivity.BONUS_STAGE){
				if(list[i].bonus_stage.Count > 0){
					list[i]._ccd.DelEvent(fun);
				}
			}
			else
				list[i]._ccd.DelEvent(fun);
		}		
	}

	public static bool HaveDiscountForCraftWpn() {

		// Clamp on constants just yields 0 or 1; e.g. useCharacter 6040123 divides to 604 and
		// gives 0, any other prefix gives 1.
		int playerPro = ((MemberProfile.useCharacter / 10000) == 604)? Mathf.Clamp(0,0,2) : Mathf.Clamp(1,0,2);

		// True as soon as any activity discounts crafting a weapon the player owns whose
		// profession matches playerPro.
		for(int i=0;i<FSActivity.list.Count;i++){
			if(FSActivity.list[i].discount_craft_wpn.Count > 0)
				foreach(KeyValuePair<int,int[]> item in FSActivity.list[i].discount_craft_wpn){
				if(MemberProfile.weapon.ContainsKey(item.Key)){
					WEAPONINFO data = WEAPONINFO.GetData(item.Key);
					if(data.profession == playerPro) {
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Same test as HaveDiscountForCraftWpn but against upgrade discounts.
	/// </summary>
	public static bool HaveDiscountForUpgradeWpn() {
		
		int playerPro = ((MemberProfile.useCharacter / 10000) == 604)? Mathf.Clamp(0,0,2) : Mathf.Clamp(1,0,2);
		
		for(int i=0;i<FSActivity.list.Count;i++){
			if(FSActivity.list[i].discount_upgrade_wpn.Count > 0)
				foreach(KeyValuePair<int,int[]> item in FSActivity.list[i].discount_upgrade_wpn){
				if(MemberProfile.weapon.ContainsKey(item.Key)){
					WEAPONINFO data = WEAPONINFO.GetData(item.Key);
					if(data.profession == playerPro) {
						return true;
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the stored array of the first activity that has the id, so changing it changes that
	/// activity; the fallback array is new on each call.
	/// </summary>
	public static int[] FetchDiscountForCraftWpn(int id) {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_craft_wpn.ContainsKey(id)) {
				return list[i].discount_craft_wpn[id];
			}
		}
		return new int[]{100,100};
	}

	public static int[] FetchDiscountForUpgradeWpn(int id) {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_upgrade_wpn.ContainsKey(id)) {
				return list[i].discount_upgrade_wpn[id];
			}
		}
		return new int[]{100,100};
	}

	/// <summary>
	/// Checks in order and stops at the first hit; revive, VIP, stage and master strength and the
	/// bonus maps are not part of this test.
	/// </summary>
	public static bool HaveDiscountForPrepare() {
		bool dis = FSActivity.HaveDiscountForCraftWpn();
		if(!dis){
			dis = FSActivity.HaveDiscountForUpgradeWpn();
		}
		if(!dis){
			dis = FSActivity.HaveDiscountForRole();
		}
		if(!dis){
			dis = FSActivity.HaveDiscountForProps();
		}
		if(!dis){
			dis = FSActivity.HaveDiscountForTraitSlot();
		}
		if(!dis){
			dis = FSActivity.FetchDiscountForResetTrait() < 100;
		}
		if(!dis){
			dis = FSActivity.FetchDiscountForShield() < 100;
		}
		return dis;
	}

	public static bool HaveDiscountForRole() {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_role.Count > 0) {
				return true;
			}
		}
		return false;
	}
	public static bool HaveDiscountForProps() {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_props.Count > 0) {
				return true;
			}
		}
		return false;
	}
	public static bool HaveDiscountForTraitSlot() {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_trait_slot.Count > 0) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 100 when no activity has the id.
	/// </summary>
	public static int FetchDiscountForStageStrength(int id) {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_stage_strength.ContainsKey(id)) {
				return list[i].discount_stage_strength[id];
			}
		}
		return 100;
	}
	
	public static int FetchDiscountForMasterStrength(int id) {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_master_strength.ContainsKey(id)) {
				return list[i].discount_master_strength[id];
			}
		}
		return 100;
	}

	/// <summary>
	/// Falls back to a new three-element array of zeros when no activity lists the stage.
	/// </summary>
	public static int[] FetchBonusForStage(int id) {
		for(int i=0;i<list.Count;i++){
			if(list[i].bonus_stage.ContainsKey(id)) {
				return list[i].bonus_stage[id];
			}
		}
		return new int[3];
	}
	
	/// <summary>
	/// Returns the first activity's value below 100, not the lowest; activities at 90 then 70 give
	/// 90.
	/// </summary>
	public static int FetchDiscountForRevive() {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_revive < 100)
				return list[i].discount_revive;
		}
		return 100;
	}

	public static int FetchDiscountForShield() {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_shield < 100)
				return list[i].discount_shield;
		}
		return 100;
	}

	public static int FetchDiscountForRole(int id) {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_role.ContainsKey(id)) {
				return list[i].discount_role[id];
			}
		}
		return 100;
	}
	
	public static int[] FetchDiscountForProps(int id) {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_props.ContainsKey(id)) {
				return list[i].discount_props[id];
			}
		}
		return new int[]{100,100};
	}
	
	public static int[] FetchDiscountForTraitSlot(int slot) {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_trait_slot.ContainsKey(slot)) {
				return list[i].discount_trait_slot[slot];
			}
		}
		return new int[]{100,100};
	}

	public static int FetchDiscountForResetTrait() {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_reset_trait < 100)
				return list[i].discount_reset_trait;
		}
		return 100;
	}

	/// <summary>
	/// Once MemberProfile.purchased is set this always gives 0, so first-purchase gem bonuses apply
	/// only before any purchase.
	/// </summary>
	public static int FetchIapBonusForFirstGem(int id) {
		if(MemberProfile.purchased)
			return 0;
		
		for(int i=0;i<list.Count;i++){
			if(list[i].bonus_iap_gem_first.ContainsKey(id)) {
				return list[i].bonus_iap_gem_first[id];
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Same purchased check as FetchIapBonusForFirstGem, applied to the money bonus map.
	/// </summary>
	public static int FetchIapBonusForFirstGold(int id) {
		if(MemberProfile.purchased)
			return 0;
		
		for(int i=0;i<list.Count;i++){
			if(list[i].bonus_iap_money_first.ContainsKey(id)) {
				return list[i].bonus_iap_money_first[id];
			}
		}
		return 0;
	}
	
	
	/// <summary>
	/// Normal bonuses have no purchased check and apply regardless of earlier purchases.
	/// </summary>
	public static int FetchIapBonusForNormalGem(int id) {
		
		for(int i=0;i<list.Count;i++){
			if(list[i].bonus_iap_gem_normal.ContainsKey(id)) {
				return list[i].bonus_iap_gem_normal[id];
			}
		}
		return 0;
	}
	
	public static int FetchIapBonusForNormalGold(int id) {
		
		for(int i=0;i<list.Count;i++){
			if(list[i].bonus_iap_money_normal.ContainsKey(id)) {
				return list[i].bonus_iap_money_normal[id];
			}
		}
		return 0;
	}

	public static bool HaveDiscountForVIP() {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_vip.Count > 0)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Unlike the parameterless overload, checks for one VIP key rather than any entry.
	/// </summary>
	public static bool HaveDiscountForVIP(int type) {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_vip.ContainsKey(type))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Indexes the first matching array directly, so an index past its length throws; 100 is
	/// returned only when no activity has the key.
	/// </summary>
	public static int FetchDiscountForVIP(int type,int index) {
		for(int i=0;i<list.Count;i++){
			if(list[i].discount_vip.ContainsKey(type)){
				return list[i].discount_vip[type][index];
			}
		}
		return 100;
	}

	

}
