/*
 * Runs the player character during a stage. Each frame it reads movement and fire input, turns the
 * character, chooses clips for animation layers 0 and 1, spawns bullets from animation events, and
 * tracks hit points, invincibility, sprint strength, and the skill and item cooldown bars. Init
 * must run before Start: it fetches baseAI, builds the model, renderers and character data. Start
 * then registers callbacks on baseAI, builds weapon data, applies auto items, ability and traits,
 * and only after that creates weapons and their power, because those read values the earlier steps
 * fill. Many trait results are written to static EnemyAI fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PlayerAI : MonoBehaviour
{
	/// <summary>
	/// Shared BaseAI on the same GameObject. Init fetches it, and it holds runtime stats (info_now,
	/// info_org), animation, fire points and live bullets.
	/// </summary>
	public BaseAI baseAI;

	/// <summary>
	/// Character table row copied in Init. SetTrait then rescales strength, cost, recovery,
	/// critical values and detect range in place.
	/// </summary>
	public TableCharacter characterInfo = new TableCharacter();
	
	public Transform transform_equip;
	public CharacterController character;

    public Joystick moveJoystick;

	public EM_WEAPONCATEGORY wpn_category;

	#region Joystick

	/// <summary>
	/// Set while the stick is off its dead zone. Only the branch that also creates myaudio_move
	/// sets it, so the release branch can stop that sound.
	/// </summary>
	private bool bMoveButton = false;
	/// <summary>
	/// Held-fire flag. ChangeAnimation starts an attack only while it is set and no role behavior
	/// is running.
	/// </summary>
	private bool bAtkButton = false;

	/// <summary>
	/// Toggled by OnTriggerRush and forced off by ControlledRush at zero strength. It selects run
	/// speed, the run clip and strength drain.
	/// </summary>
	private bool bRunButton = false;
	private bool bRunButtonOpen = false;

	/// <summary>
	/// Marks that ChangeAnimation started an attack cycle. EquipWeapon clears it so the next press
	/// sets up the fire events again.
	/// </summary>
	private bool IsAtk = false;
	private bool IsMove = false;

	#endregion

	private List<GameObject> list_hurtObj = new List<GameObject>(); // 受創外觀

	/// <summary>
	/// The first Fire event after pressing or after a weapon change always shoots. Later events
	/// shoot only when the weapon allows continue_fire.
	/// </summary>
	private bool bFirstFire = true;

	/// <summary>
	/// Started by Set_InvincibleTime on each accepted hit. While it runs, onProcessHp ignores
	/// damage and Check_Invincible makes the character blink.
	/// </summary>
	private MYTIME mytime_invincible = new MYTIME(); // 無敵時間
	/// <summary>
	/// Its block length is orgSkillCD after SetAbility and SetTrait have both changed it.
	/// OnTriggerSkill starts it and ControlledSkill reads its progress.
	/// </summary>
	public MYTIME mytimeSkill = new MYTIME();
    private float orgSkillCD = 0f;
	private MyTimeState timeStateSkill = MyTimeState.NoStart;

	private MYTIME mytime_mprecover = new MYTIME(); // MP回復時間
	private MYTIME mytime_itemcd = new MYTIME(); // 道具
	private MYTIME mytime_delay_itemcd = new MYTIME();
	private MyTimeState timestate_itemcd = MyTimeState.NoStart;

	private TableItem itemInfo;

	private EffectAI effect_run;
	private string effectNameRun;
	private EffectAI effect_fire;

	/// <summary>
	/// Maximum strength. ProcessStrength clamps to the range 0 to org_mp and divides by it to fill
	/// the bar.
	/// </summary>
	private int org_mp; // 初始MP
	/// <summary>
	/// Extra weapon power fraction for each weapon position. Init (VIP), SetAbility and
	/// SetWeaponTrait add to it, and InitializeWeaponPower turns it into powerPlus = 1 +
	/// plusPower[i].
	/// </summary>
	private float[] plusPower = new float[2]; // 升級武器所獲得的額外能力

	/// <summary>
	/// All renderers under the character, taken in Init. ChangeMat swaps them between the two
	/// materials in changeMat1, and the hurt overlays between those in changeMat2, to make the
	/// blink.
	/// </summary>
	private Renderer[] role_render; // 受傷閃爍用
	private Renderer[] hurt_render = new Renderer[2];
	private Material[] changeMat1 = new Material[2];
	private Material[] changeMat2 = new Material[2];

	/// <summary>
	/// A 0.1 second ticker started in Awake. Each time it ends during invincibility, the blink
	/// material index advances.
	/// </summary>
	private MYTIME mytime_changemat = new MYTIME();
	private int change_idx = 0;

    /// <summary>
    /// Running total for each sound type. HeapSound plays the sound once the total reaches the
    /// table threshold, then resets it to zero.
    /// </summary>
    public int[] aSoundheap = new int[3]; // n次數之後才發聲
	private MyAudio myaudio_move;

    public bool bLimitRun = false;

	public List<int> list_hurtround = new List<int>();
	public WEAPONSKILLINFO skillRole;
	private bool bSkillAnimation = false;
	
	/// <summary>
	/// Set in Awake, so the most recently awakened PlayerAI is the one that the static ChangeLight
	/// reaches.
	/// </summary>
	[System.NonSerialized]
    public static PlayerAI self;
	public Transform cacheTransform;
    public Transform cacheCameraTransform;

    public PlayerWidgetController pcw;

    /// <summary>
    /// Taken straight from MemberProfile.item, not from the clone, so count changes made in
    /// StoreUseItem show up in the profile.
    /// </summary>
    public TransferItem manualItem = null;
    /// <summary>
    /// Holds a count of 1 when a shield was purchased. The first accepted hit uses up the shield
    /// instead of hit points.
    /// </summary>
    public TransferItem shieldItem = new TransferItem();

	public List<WEAPONINFO> weaponInfo = new List<WEAPONINFO>();

	/// <summary>
	/// Counts of each item id used this stage, built by StoreUseItem. The count returned from it
	/// limits further manual uses.
	/// </summary>
	public List<TransferItem> usedItems = new List<TransferItem>();

	public MyCharacterInfo mci;

	public int skillPower;

	/// <summary>
	/// AutoItemCheck bit flags set by EquipItem for each auto item equipped. SetAbility,
	/// GetEquipHint and ControlledStrength read them.
	/// </summary>
	public int autoCheck = 0; // 道具
	public float pickupRange;
	public List<TransferItem> tmpItem = new List<TransferItem>();
	private List<string> listEquipHint = new List<string>();
	private EffectAI effectShield;
	private float additionAnimationSpeed = 1f;
	private bool isPowerfulCriticalDamage = false;
	private float plusTimeForItem = 1f;
    /// <summary>
    /// Starts at the manual item's maxCarry in EquipItem. Trait 7012 in SetTrait may scale it,
    /// because SetTrait runs later.
    /// </summary>
    private int itemMax = 0; // 持有道具上限
	private bool isAddInvincibleTime = false;
	/// <summary>
	/// Seconds of invincibility after an accepted hit. It is 3 by default and the
	/// IncreaseInvincibleTime trait adds to it.
	/// </summary>
	private float invincibleTime = 3f;
	private bool isSlowMotion = false;
	/// <summary>
	/// Strength drained per second while running. It starts from strengthCost in Init and is then
	/// scaled by traits 7002 and SlowMotion.
	/// </summary>
	private float realStrengthCost = 1f;
	private int finishSkillCDRate = 0;
	private float oneheartPowerScale = 0f; // 只剩一滴血時武器威力增加
	private int invincibleCriticalRate = 0;
	private int runAvoidRate = 0;
	private float recoverHSRate = 0f; // 強制恢復HS
	private float summonAtkBlank = 0f; // 死亡召喚遠古
	private int copyBulletRate = 0;
	private int avoidChangeRateTrait = 0; // 特質迴避切換機率

	/// <summary>
	/// Maps a string key to a looping trait EffectAI. Lookups that find null create the effect, so
	/// each key gets at most one live entry.
	/// </summary>
	private Hashtable tableEffect = new Hashtable();
	// 武器特效
	private Hashtable tableWeaponPowerful = new Hashtable();

	/// <summary>
	/// Square of characterInfo.detectRange, set in Init and again by the IncreaseDetectRange trait.
	/// ChangeDirection passes it to EnemyAI.FindClosest.
	/// </summary>
	private float checkDetectRange;
	
	#region Weapon 步槍 & 手槍
	
	/// <summary>
	/// These arrays are indexed by position in weaponInfo, which skips empty slots, not by
	/// equipment slot.
	/// </summary>
	private GameObject[] goWpn = new GameObject[MemberProfile.maxWeapon];
	private Transform[] transWpnEffect0 = new Transform[MemberProfile.maxWeapon];
	private Transform[] transWpnEffect1 = new Transform[MemberProfile.maxWeapon];
	/// <summary>
	/// Stays -1 until the first EquipWeapon call, which tells EquipWeapon there is no previous
	/// weapon to hide.
	/// </summary>
	private int indexWpn = -1;

    public bool canFire = true;
    public PointLightChange plc;

	#endregion

	/// <summary>
	/// Read once in Awake. The first death uses it to revive without the panel, then clears it.
	/// </summary>
	private bool vipRevival = false; // for VIP Revival

	/// <summary>
	/// Bonus values passed to the loot hints in ColliderLoot. Start and the IncreaseGold trait fill
	/// them.
	/// </summary>
	private int plus_gold = 0;
	private int plus_exp = 0;

	private float DirJoyReleaseStartTime;
	/// <summary>
	/// Refreshed every frame by Check_Invincible. Get_BulletNeed and OnTriggerStay read it.
	/// </summary>
	public MyTimeState invincible_timestate;
	public bool needCtrlItem;
	public bool needCtrlSkill;
	public bool needCtrlStrength;
	public float nowStrength;
	
	#region MonoBehaviour 基本函式

	/// <summary>
	/// A 1 second MP ticker and the blink ticker are set up here. The camera transform is cached
	/// only when Global.TheCamera exists, and Check_LeftButton relies on that cache.
	/// </summary>
	public virtual void Awake()
	{
		mytime_mprecover.Set_Block((float)1);
		
		mytime_changemat.Set_Block(0.1f);
		mytime_changemat.Start();

        self = this;
		cacheTransform = transform;
		if (Global.TheCamera)
            cacheCameraTransform = Global.TheCamera.transform;

		vipRevival = VIP.FetchLocalFightRevival();
	}
	
	/// <summary>
	/// The order matters. SetAbility sets orgSkillCD before trait 7006 scales it. SetTrait needs
	/// weaponInfo filled and writes tableWeaponPowerful, which InitializeCreateWeapon reads.
	/// InitializeWeaponPower must follow every step that adds to plusPower.
	/// </summary>
	public virtual void Start()
	{
		plc = (PointLightChange)gameObject.GetComponent(typeof(PointLightChange));
		
		DummyAI.list.Add(baseAI);

		// Animation end events on layer 0 go to onAnimationEnd, which handles death and rise.
		baseAI.myanimation.Set_EndCall(0, onAnimationEnd);

		baseAI.Set_ProcessHpCall(onProcessHp);

		baseAI.Set_ProcessMpCall(onProcessMp);
		
		baseAI.Set_RoleBehaviorCall(onRoleBehavior);
		baseAI.Set_RoleBehaviorEndCall(onRoleBehaviorEnd);

		mytime_mprecover.Start();
		
		InitializeWeaponInfo();

		EquipItem();

		SetAbility(); // 腳色能力

		SetTrait();

		InitializeCreateWeapon();
		InitializeWeaponPower();

		// Index 1 of the stage bonus is added to gold and index 2 to exp. The += keeps any
		// IncreaseGold trait value that SetTrait assigned earlier.
		int[] BonusOfStage = FSActivity.FetchBonusForStage(ComponentStageInfo.activeID);
		plus_gold += BonusOfStage[1];
        // When the profile level is nonzero, the stage-setting row at lv - 1 supplies the exp
        // bonus. Otherwise the constant initial bonus is used.
        int stars = MemberProfile.lv != 0 ? TableStageSetting.list[MemberProfile.lv - 1].plusRoleExp : GameConst.initRoleBonusExp;
        plus_exp = VIP.FetchLocalPlusExp() + BonusOfStage[2] + stars;
	}
	
	#endregion

	/// <summary>
	/// Empty slots (id 0) hide their HUD slot and are skipped, so weaponInfo is packed. For
	/// example, equipWeapon {0, X} hides slot 0, then puts X at weaponInfo[0] and sets sprite index
	/// 0.
	/// </summary>
	public virtual void InitializeWeaponInfo ()
	{
		int[] arr_wpn = MyCharacterInfo.current.equipWeapon;
		int index = 0;
		for(int i=0 ; i<arr_wpn.Length ; i++)
		{
			if(arr_wpn[i]==0)
			{
				pcw.HideWeapon(i);
				continue;
			}
			WEAPONINFO info = new WEAPONINFO();
			info.Assign(WEAPONINFO.GetData(arr_wpn[i]));
			weaponInfo.Add(info);
			pcw.SetWeaponSprite(index, info.atlasName, info.spriteName);
			index++;
		}
	}
	
	/// <summary>
	/// EquipWeapon(0) expects at least one weapon in weaponInfo.
	/// </summary>
	public virtual void InitializeCreateWeapon()
	{
		for(int i=0 ; i<weaponInfo.Count ; i++)
		{
			CreateWeapon(i, weaponInfo[i].prefabName );
		}
		EquipWeapon(0);
	}
	
	/// <summary>
	/// The weapon is parented under transform_equip, which Init sets, with a zeroed local pose. The
	/// wpn_eff child is looked up without a null check, while wpn_eff1 is optional. Each weapon
	/// starts inactive until EquipWeapon shows it.
	/// </summary>
	public virtual void CreateWeapon(int index, string name)
	{
		goWpn[index] = GameAssetLoad.LoadWeapon(name);
		Transform cacheTW = goWpn[index].transform;
		cacheTW.parent = transform_equip;
		cacheTW.localPosition = Vector3.zero;
		cacheTW.localEulerAngles = Vector3.zero;

		transWpnEffect0[index] = Utility.Find_ChildGameObject(goWpn[index], "wpn_eff").transform;
		GameObject goEff1 = Utility.Find_ChildGameObject(goWpn[index], "wpn_eff1");
		if (goEff1 != null)
			transWpnEffect1[index] = goEff1.transform;

		SetWeaponPowerfulEffect(index);
		
		goWpn[index].SetActive(false);
	}
	
	/// <summary>
	/// Calling with the current index does nothing. When the role behavior type is 1000 or more
	/// (the same threshold onRoleBehavior uses to hide weapons), the new weapon is shown and then
	/// hidden at once. Attack state is reset so the next press starts a fresh fire cycle.
	/// </summary>
	public virtual void EquipWeapon (int index)
	{
		if (indexWpn == index) return;
		
		if (indexWpn >= 0) goWpn[indexWpn].SetActive(false);
		
		goWpn[index].SetActive(true);
		int Behaviortype = (int)baseAI.Get_RoleBehaviorType();
		if (Behaviortype >= 1000)
			goWpn[index].SetActive(false);
		
		if (effect_fire) effect_fire.TimeToDie();

        baseAI.SetWeapon(weaponInfo[index]);

		IsAtk = false;
		bFirstFire = true;
		
		indexWpn = index;
	}
	
	/// <summary>
	/// Weapon abilities 1 to 6 map to trait keys 7014 to 7019 and an effect id. An ability outside
	/// that range leaves key -1. When SetTrait stored nothing under the key, no effect is attached.
	/// </summary>
	public virtual void SetWeaponPowerfulEffect(int index)
	{
		string EffPath = string.Empty;
		int key = -1;

		int weaponAbility = weaponInfo[index].ability;

		// 增加武器威力
		if (weaponAbility == 3)
		{
			EffPath = "179";
			key = 7014; // Powerful Flame
		}
		else if (weaponAbility == 4)
		{
			EffPath = "180";
			key = 7015; // Powerful Bubble
		}
		else if (weaponAbility == 1)
		{
			EffPath = "181";
			key = 7016; // Powerful Graph
		}
		else if (weaponAbility == 2)
		{
			EffPath = "182";
			key = 7017; // Powerful Itron
		}
		else if (weaponAbility == 5)
		{
			EffPath = "183";
			key = 7018; // Powerful Bunny
		}
		else if (weaponAbility == 6)
		{
			EffPath = "184";
			key = 7019; // Powerful Ghost
		}

		if (this.tableWeaponPowerful[key] == null) return;


		// 特效
		GameObject goEffect = GameAssetLoad.LoadEffect(EffPath);
		Transform cacheEff = goEffect.transform;
		cacheEff.parent = this.transWpnEffect1[index];
		cacheEff.localPosition = Vector3.zero;
		// When the stored trait level equals 0, the effect stays but its particle emitter child is
		// switched off.
		if (object.Equals(tableWeaponPowerful[key], 0)) // 普通威力
		{
			ParticleEmitter Par = (ParticleEmitter)goEffect.GetComponentInChildren<ParticleEmitter>();
			Par.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The result for each weapon is power times powerPlus, truncated. For example, power 100 with
	/// powerPlus 1.4 gives 140.
	/// </summary>
	public virtual int[] FetchAllWeaponPower()
	{
		int[] ary = new int[weaponInfo.Count];
		for (int i = 0; i < weaponInfo.Count; i++)
		{
			float powerRate = weaponInfo[i].powerPlus;
			float power = (float)weaponInfo[i].power * powerRate;
			ary[i] = (int)power;
		}

		return ary;
	}
	
	/// <summary>
	/// Mission stages use the mission power table. Other stages look up power by the weapon's
	/// profile level. The last argument is 1 when rank is 0 and 0 otherwise.
	/// </summary>
	public virtual void InitializeWeaponPower()
	{
		for (int i = 0; i < weaponInfo.Count; i++)
		{
		    
            if (TableStageSetting.IsMission())
            {
                weaponInfo[i].power = TablePower.GetMissionPower(weaponInfo[i].id, weaponInfo[i].rank != 0 ? 0 : 1);
            }
            else
            {
                weaponInfo[i].power = TablePower.GetPower(weaponInfo[i].id, 
                    MemberProfile.GetWeaponLv(weaponInfo[i].id), // 武器等級
                    weaponInfo[i].rank != 0 ? 0 : 1); // 武器類別，主為1，副為0
            }
            weaponInfo[i].powerPlus = 1 + plusPower[i];
		}
	}
	
	/// <summary>
	/// This only runs when some auto item flag is set. Each of the atkLv, skillLv and strength
	/// flags adds one notification, while the detectRange flag adds none.
	/// </summary>
	public virtual void GetEquipHint(List<NotificationInfo> list)
	{
		if (autoCheck > 0)
		{
			baseAI.CreateEffect(0, "168", false);
			
			if ((autoCheck & AutoItemCheck.atkLv) != 0)
				list.Add(NotificationInfo.Create(MyTips.GetTip(7030), string.Empty));
			
			if ((autoCheck & AutoItemCheck.skillLv) != 0)
				list.Add(NotificationInfo.Create(MyTips.GetTip(7032), string.Empty));

			if ((autoCheck & AutoItemCheck.strength) != 0) // 自動體力
				list.Add(NotificationInfo.Create(MyTips.GetTip(7031), string.Empty));
		}

	}

	/// <summary>
	/// The profile item table is cloned shallowly, so the entries are the same item objects. The
	/// manual item is removed from the clone so the auto-item loop skips it.
	/// </summary>
	public virtual void EquipItem()
	{
		Hashtable itemTmp = (Hashtable)MemberProfile.item.Clone();
		Hashtable itemCpy = (Hashtable)itemTmp;
		TransferItem autoItem = null;

		if (PopPanelPropShop.manualEquipID > 0)
		{
			// 複製物品，背包中移除
			autoItem = itemCpy[PopPanelPropShop.manualEquipID] as TransferItem;
			manualItem = MemberProfile.item[PopPanelPropShop.manualEquipID] as TransferItem;
			itemCpy.Remove(PopPanelPropShop.manualEquipID);

			itemInfo = TableItem.GetData(PopPanelPropShop.manualEquipID);
            if (itemInfo != null)
            {
                itemMax += itemInfo.maxCarry;
				// The HUD shows at most itemMax, even when more are owned.
				pcw.ItemInit(manualItem.id, Mathf.Min(manualItem.count, this.itemMax));
                mytime_itemcd.Set_Block(itemInfo.cd);
            }
            else
            {
                Debug.Log("Equip Item Warning - item is null");
            }
		}
		else
		{
			pcw.ItemInit(0, 0);
		}
		
		// 剩餘的道具若是自動的考慮使用
		if (itemCpy.Count > 0)
		{
			TransferItem itemInfo;
			IDictionaryEnumerator itemIter = itemCpy.GetEnumerator();
			while (itemIter.MoveNext())
			{
				DictionaryEntry pair = (DictionaryEntry) itemIter.Current;
				itemInfo = pair.Value as TransferItem;
				
				if (itemInfo.isEquip)
				{
					int key = itemInfo.id;
					switch (key)
					{
						case 2000: // strength
							autoCheck |= AutoItemCheck.strength;
							StoreUseItem(itemInfo.id, true);
							break;
						case 2001: // detect range
							autoCheck |= AutoItemCheck.detectRange;
							StoreUseItem(itemInfo.id, true);
							break;
						case 2002: // power
							autoCheck |= AutoItemCheck.atkLv;
							StoreUseItem(itemInfo.id, true);
							break;
						case 2003: // skill lv
							autoCheck |= AutoItemCheck.skillLv;
							StoreUseItem(itemInfo.id, true);
							break;
						default: Debug.Log("equip id : " + itemInfo.id);
							break;
						}
				}
			}
		}
        
        // A purchased shield gives one absorbed hit and a looping shield effect. ShieldCheck gets
        // the count either way.
        if (MyCharacterInfo.current.purchasedShield)
        {
            shieldItem.id = 2004;
            shieldItem.count = 1;
            effectShield = baseAI.CreateEffect(0, "149", true);
        }
        pcw.ShieldCheck(shieldItem.count);
	}

	/// <summary>
	/// The atkLv flag adds 0.4 to both weapons. The skill multiplier p is 1 + 0.2 (skillLv) + VIP
	/// damage, so table power 200 with skillLv and a VIP value of 0.1 gives 200 * 1.3 = 260. The
	/// skillLv flag also halves the skill cooldown.
	/// </summary>
	public virtual void SetAbility() // 腳色能力（結合道具＋VIP)
	{
		// 若在道具自動化裝備中，有攻擊力＆武器技能，則角色攻擊力增加40%
		if ((autoCheck & AutoItemCheck.atkLv) != 0)
		// OLD item id = 2002
		{
			plusPower[0] += 0.4f; // wpn power + 40%
			plusPower[1] += 0.4f; // wpn power + 40%
		}

		float p = 1f; // 自己技能威力
		if ((autoCheck & AutoItemCheck.skillLv) != 0)
			// OLD item id = 2003
			p += 0.2f;	// skill power + 20%
		
		p += VIP.FetchLocalFightDamage();
		
		skillPower = TablePower.GetPower(MemberProfile.useCharacter, mci.lv[1], 2);
		skillPower = (int)((float)skillPower*p) ;

		orgSkillCD = characterInfo.skillCD;
        // OLD item id = 2003
		if ((autoCheck & AutoItemCheck.skillLv) != 0)
		    orgSkillCD = orgSkillCD / 2;
		mytimeSkill.Set_Block(orgSkillCD);
		
		// Default pickup radius. The IncreasePickUp trait in SetTrait replaces it.
		pickupRange = 3f;
	}

	/// <summary>
	/// Adds scale to plusPower for each weapon whose ability matches the trait key: 7014 to ability
	/// 3, 7015 to 4, 7016 to 1, 7017 to 2, 7018 to 5, 7019 to 6.
	/// </summary>
	public virtual void SetWeaponTrait(int trait, float scale)
	{
		for (int i = 0; i < weaponInfo.Count; i++)
		{
			// 武器威力 +
			int k = trait;
			switch (k)
			{
			// Flame
			case 7014:
				if (weaponInfo[i].ability == 3)
					this.plusPower[i] += scale;
			break;
			// Bubble
			case 7015:
				if (weaponInfo[i].ability == 4)
					this.plusPower[i] += scale;
			break;
			// Graph
			case 7016:
				if (weaponInfo[i].ability == 1)
					this.plusPower[i] += scale;
			break;
			// Itron
			case 7017:
				if (weaponInfo[i].ability == 2)
					this.plusPower[i] += scale;
			break;
			// Bunny
			case 7018:
				if (weaponInfo[i].ability == 5)
					this.plusPower[i] += scale;
			break;
			// Ghost
			case 7019:
				if (weaponInfo[i].ability == 6)
					this.plusPower[i] += scale;
			break;
			}
		}
	}

	/// <summary>
	/// EnemyAI.TraitInit runs first, before the common and unique traits set the EnemyAI statics
	/// again. Percent traits use integer steps: strength 100 with value 20 gives 100 * 120 = 12000,
	/// then / 100 = 120.
	/// </summary>
	public virtual void SetTrait()
	{
		EnemyAI.TraitInit();
		PlayerTrait.SetCurrent(MemberProfile.useCharacter);

		// 共通特質
		List<TraitInfo> list = PlayerTrait.currentCommonList;
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				int k = list[i].trait;
				switch (k)
				{
					case 7001: // # 增加體力
					{
						this.characterInfo.strength = (int)(this.characterInfo.strength*(100 + PlayerTrait.GetValue(list[i]))) ;
						this.characterInfo.strength = this.characterInfo.strength / 100;
						this.nowStrength = characterInfo.strength;
						
						// Strength maximum and the current value follow the raised strength, so
						// the bar fills to the new cap.
						org_mp = this.characterInfo.strength;
						tableEffect.Add("StrengthMax", baseAI.CreateEffect(0, "172", true));
						break;
					}
					case 7002: // # 體力消耗降低
					{
						this.characterInfo.strengthCost = (int)(this.characterInfo.strengthCost*(100 - PlayerTrait.GetValue(list[i]))) ;
						this.characterInfo.strengthCost = this.characterInfo.strengthCost / 100;

						realStrengthCost = (float)characterInfo.strengthCost;
						break;
					}
					case 7003: // # 體力回復增加
					{
						this.characterInfo.strengthRecover = (int)(this.characterInfo.strengthRecover*(100 + PlayerTrait.GetValue(list[i]))) ;
						this.characterInfo.strengthRecover = this.characterInfo.strengthRecover / 100;
						break;
					}
					case 7004: // # 移動速度增加
					{
                        this.baseAI.info_org.speed_move = this.baseAI.info_org.speed_move * (100 + PlayerTrait.GetValue(list[i]));
                        this.baseAI.info_org.speed_move = this.baseAI.info_org.speed_move / 100;
                        this.baseAI.info_now.speed_move = this.baseAI.info_org.speed_move;
                        tableEffect.Add("IncreaseMoveSpeed", baseAI.CreateEffect(0, "173", true));
						break;
					}
					case 7005: // # 衝刺速度增加
					{
                        this.baseAI.info_org.speed_run = this.baseAI.info_org.speed_run * (100 + PlayerTrait.GetValue(list[i]));
                        this.baseAI.info_org.speed_run = this.baseAI.info_org.speed_run / 100;
                        this.baseAI.info_now.speed_run = this.baseAI.info_org.speed_run;
						effectNameRun = "174";
						break;
					}
					case 7006: // # 技能CD時間降低
					{
						// This scales the value after SetAbility's halving, so both apply: 20
						// becomes 10, and then with value 30 it becomes 7.
						orgSkillCD = orgSkillCD *  (100 - PlayerTrait.GetValue(list[i])) ;
						orgSkillCD = orgSkillCD / 100;
						mytimeSkill.Set_Block(orgSkillCD);
						tableEffect.Add("ReduceSkillCD", baseAI.CreateEffect(0, "176", true));
						break;
					}
					case 7007: // # CriticalDamage
					{
						this.characterInfo.criticalDamage = (PlayerTrait.GetValue(list[i]) / 100f);
						isPowerfulCriticalDamage = true;
						tableEffect.Add("IncreaseCriticalDamage", baseAI.CreateEffect(0, "177", true));
						break;
					}
					case 7008: // # 極寒狀態時間變更
					{
						baseAI.reduceConfusedTime = 1 - (PlayerTrait.GetValue(list[i]) / 100f); 
						break;
					}
					case 7009: // # 自動補給時間增加
					{
						// The multiplier becomes (100 + value) / 100. For example, value 50 gives
						// 1.5, which UseItem applies to item durations.
						plusTimeForItem *= 100 + PlayerTrait.GetValue(list[i]) ;
						plusTimeForItem /= 100;
						break;
					}
					case 7010: // # 敵人威力降低
					{
						// For example, value 20 gives 0.8. GetTraitNotification then shows 100 -
						// 80 = 20.
						EnemyAI.weakScale = (100 - PlayerTrait.GetValue(list[i])) / 100f ;
						break;
					}
					case 7011: // # 敵人停止時間增加
					{
						EnemyAI.idiotScale = (int)PlayerTrait.GetValue(list[i]); 
						break;
					}
					case 7012: // # 道具上限增加
					{
						// itemMax already holds maxCarry from EquipItem. For example, 5 with value
						// 40 gives 700 / 100 = 7, and the HUD count is refreshed.
						this.itemMax = (int)(this.itemMax *(100 + PlayerTrait.GetValue(list[i]))) ;
						this.itemMax = this.itemMax / 100;
                        if (manualItem != null)
                            pcw.SetItemCount( Mathf.Min(manualItem.count, this.itemMax) );
						break;
					}
					case 7013: // # 擊退效果增加
					{
						EnemyAI.repelValue += PlayerTrait.GetValue(list[i]); 
						break;
					}
					case 7014: // Powerful Flame
					case 7015: // Powerful Bubble
					case 7016: // Powerful Graph
					case 7017: // Powerful Itron
					case 7018: // Powerful Bunny
					case 7019: // Powerful Ghost
					{
						SetWeaponTrait(list[i].trait, PlayerTrait.GetValue(list[i]) / 100f);

						// Records the trait level for each key. SetWeaponPowerfulEffect reads it
						// later during InitializeCreateWeapon.
						tableWeaponPowerful[list[i].trait] = list[i].lv;
						break;
	
					}
					
				}
			}
		}


	    // Unique traits come from the opening table for the current character at level lv[0] + 1.
	    // Each value is read with GetValue(id, 1).
	    int[] array_unique = TableTraitOpen.GetData(MemberProfile.useCharacter).GetUniqueTraitConformLv(MyCharacterInfo.current.lv[0] + 1);
		list = PlayerTrait.currentUniqueList;
		if (array_unique != null)
		{
			// 角色特質
			  for (int i = 0; i < array_unique.Length; i++)
			  {
				int k = array_unique[i];
				switch (k)
				{
					case UniqueTrait.IncreasePickUp: // # 增益： 增加吸取區域
					{
						pickupRange = PlayerTrait.GetValue(array_unique[i], 1); 
						break;
					}
					case UniqueTrait.IncreaseInvincibleTime: // # 增加無敵時間
					{
						this.invincibleTime = this.invincibleTime + PlayerTrait.GetValue(array_unique[i], 1);
						this.isAddInvincibleTime = true;
						break;
					}
					case UniqueTrait.IncreaseCriticalRate: // # 增加爆機率
					{
						this.characterInfo.criticalRate = (int)( this.characterInfo.criticalRate + PlayerTrait.GetValue(array_unique[i], 1) );
						tableEffect["IncreaseCriticalRate"] = baseAI.CreateEffect(0, "185", true);
						break;
					}
					case UniqueTrait.SlowMotion: // # 增益： 緩緩動作下插槍(略為慢動作)，能飛2秒。(衝刺消耗降低0.5)
					{
						// Multiplies the drain per second and sets the flag that makes
						// ActiveEffectRush toggle slow motion.
						this.realStrengthCost = this.realStrengthCost * PlayerTrait.GetValue(array_unique[i], 1);
						this.isSlowMotion = true;
						break;
					}
					case UniqueTrait.IncreaseDetectRange: // # 增益： 碎星礦雷達提升 (增加探索範圍)
					{
						// The detect range is multiplied by the trait value. The radar effect is
						// sized to the new range, and the squared range used for aiming is
						// recomputed.
						characterInfo.detectRange = (int)((float)characterInfo.detectRange * PlayerTrait.GetValue( array_unique[i], 1 )) ;
						// 雷達用動畫表現
						GameObject go = GameAssetLoad.LoadEffect("187");
						Transform transform = go.transform;
						transform.parent = cacheTransform;
						transform.localPosition = new Vector3(0, 0.02f, 0);
						transform.localScale = Vector3.one;
						DetectRangeEffect comp = (DetectRangeEffect)go.GetComponent(typeof(DetectRangeEffect));
						comp.SetRange(characterInfo.detectRange);
						
						this.checkDetectRange = (this.characterInfo.detectRange * this.characterInfo.detectRange);
						break;
					}
					case UniqueTrait.AvoidDamage: // # 增益： 特殊迴避（減少受傷）
					{
						// Adds to the dodge percentage that onProcessHp rolls against with
						// Random.Range(0, 100).
						baseAI.info_now.avoid = (int)( baseAI.info_now.avoid + PlayerTrait.GetValue(array_unique[i], 1) ); 
						break;
					}
					case UniqueTrait.RangeDamage: // # 增益：扇形射爆傷害
					{
						EnemyAI.SetBulletDieInfo( (int)PlayerTrait.GetValue(array_unique[i], 1), 20, 0, 1 ); 
						break;
					}
					case UniqueTrait.SummonSprite: // # 增益： 幽魂召喚
					{
						EnemyAI.summonWhenDieRate = (int)PlayerTrait.GetValue(array_unique[i], 1); 
                        EnemyAI.summonWhenDieName = "PurpleSprite";

						break;
					}
					case UniqueTrait.SkyPumpkin: // # 增益： 幽冥男孩(南瓜砲)
					{
						EnemyAI.SetBulletDieInfo( (int)PlayerTrait.GetValue(array_unique[i], 1), 20, 0, 1 );
						break;
					}
					case UniqueTrait.FinishSkillCD: // # 增益： 自走礦雷使用後 => 無CD時間
					{
						this.finishSkillCDRate = (int)PlayerTrait.GetValue(array_unique[i], 1); 
						break;
					}
					case UniqueTrait.OneHeartPowerful: // # 增益： 只剩一滴血時增加威力(慨樂模式)
					{
						this.oneheartPowerScale = (PlayerTrait.GetValue(array_unique[i], 1))/100f; 
						break;
					}
					case UniqueTrait.InvincibleCritical: // # 增益： 污染武器模式穿透攻擊
				   	{
						this.invincibleCriticalRate = (int)PlayerTrait.GetValue(array_unique[i], 1); 
						break;
					}
					case UniqueTrait.RunAvoid: // # 增益： 奧會牌要塞(衝刺檔彈)
					{
						this.runAvoidRate = (int)PlayerTrait.GetValue(array_unique[i], 1); 
						break;
					}
					case UniqueTrait.HSRecoverStrength: // # 增益： 呆包子HS回復HS
					{
						this.recoverHSRate = (PlayerTrait.GetValue(array_unique[i], 1)); 
						break;
					}
					case UniqueTrait.AvoidChange: // # 增益： 車輪戰無敵時間以外迴避隨機切換
					{
						avoidChangeRateTrait = (int)PlayerTrait.GetValue(array_unique[i], 1);
						// Stored separately so Check_Invincible can restore it after
						// Set_InvincibleTime forces it to 100.
						baseAI.avoidChangeRate = avoidChangeRateTrait;
						break;
					}
					case UniqueTrait.SummonSkull: // # 增益： 死亡召喚 => 骸
					{
						EnemyAI.summonWhenDieRate = (int)PlayerTrait.GetValue(array_unique[i], 1); 
                        EnemyAI.summonWhenDieName = "Skull";
						break;
					}
					case UniqueTrait.ThrowLandMine: // # 增益： 撒地雷(Pose技能)
					{
						EnemyAI.SetBulletDieInfo( (int)PlayerTrait.GetValue(array_unique[i], 1), 20, 1, 1 );
						break;
					}
					case UniqueTrait.SummonAncient: // # 增益： 死亡召喚 auncient
					{
						this.summonAtkBlank = PlayerTrait.GetValue(array_unique[i], 1); 
						break;
					}
					case UniqueTrait.BunnyBomb: // # 增益： 遊俠紅蘿蔔為單發爆炸
					{
						EnemyAI.SetBulletDieInfo( (int)PlayerTrait.GetValue(array_unique[i], 1), 20, 0, 1 ); 
						break;
					}
					case UniqueTrait.IncreaseGold: // # 增益： 金幣數量增加 -1
					{
						// Assigns rather than adds, and converts the multiplier to percent. For
						// example, 1.25 gives 25. Start then adds the stage bonus.
						this.plus_gold = (int)( (PlayerTrait.GetValue(array_unique[i], 1) - 1) * 100 ); 
						break;
					}
					case UniqueTrait.ReduceConfusedTime: // # 增益： 極寒機多扇形放射極寒彈
					{
						baseAI.avoidConfusedRate = (int)PlayerTrait.GetValue(array_unique[i], 1); 
						break;
					}
					case UniqueTrait.CopyBullet: // # 增益： 懶人機五發連射
					{
						copyBulletRate = (int)PlayerTrait.GetValue(array_unique[i], 1); 
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// For example, weakScale 0.8 gives per = 100 - 80 = 20. The stop-time note appears only when
	/// idiotScale is positive.
	/// </summary>
	public virtual void GetTraitNotification(List<NotificationInfo> list)
	{
		if (EnemyAI.weakScale > 0)
		{
			int per = 100 - (int)(EnemyAI.weakScale * 100);
			list.Add(NotificationInfo.Create(
			    ColdText.Combine(MyTips.GetTip(7025), new int[]{per}), 
			    string.Empty));
		}
		
		if (EnemyAI.idiotScale > 0)
			list.Add(NotificationInfo.Create(ColdText.Combine(MyTips.GetTip(7026), new int[]{EnemyAI.idiotScale}), string.Empty));
	}
	
	/// <summary>
	/// Uses cacheTransform from Awake. It returns null when the model cannot be created, which
	/// leaves renderers and table data unset. changeMat1[0] copies the first renderer's material
	/// and index 1 is a shared Mobile/Diffuse material. list_hurtObj[0] holds roleff_hdm and [1]
	/// holds roleff_ldm, both hidden at first.
	/// </summary>
	public virtual PlayerAI Init(int id)
	{
		character = (CharacterController)GetComponent(typeof(CharacterController));
		baseAI = (BaseAI)gameObject.GetComponent(typeof(BaseAI));
		if (baseAI == null)
		{
			Debug.Log("baseAI is null");
		}
		baseAI.Init(id, 0);
		
		
		string role_name = RoleCreate.GetRoleAssetName("pc", baseAI.info_now.id_model);
		if (RoleCreate.Model("Prefab/role/pc/", role_name, cacheTransform) == null) return null;

		baseAI.AnimationInit();
		
		baseAI.AreaInit();
		
		baseAI.FirePointInit();

		role_render = gameObject.GetComponentsInChildren<Renderer>();
		
		changeMat1[0] = new Material(role_render[0].material);
		changeMat1[1] = new Material(Shader.Find("Mobile/Diffuse"));
		
		GameObject hurtObj = Utility.Find_ChildGameObject(gameObject, "roleff_hdm");
		hurt_render[0] = (Renderer)hurtObj.GetComponentInChildren(typeof(Renderer));
		hurtObj.SetActive(false);
		list_hurtObj.Add(hurtObj);

		hurtObj = Utility.Find_ChildGameObject(gameObject, "roleff_ldm");
		hurt_render[1] = (Renderer)hurtObj.GetComponentInChildren(typeof(Renderer));
		hurtObj.SetActive(false);
		list_hurtObj.Add(hurtObj);
		
		changeMat2[0] = new Material(hurt_render[0].material);
		changeMat2[1] = changeMat1[1];


		characterInfo.Assign(TableCharacter.GetData(id));
		realStrengthCost = (float)characterInfo.strengthCost;
		org_mp = characterInfo.strength;
		nowStrength = org_mp;
		
		skillRole = WEAPONSKILLINFO.GetData(characterInfo.idSkill);
		mci = MyCharacterInfo.GetData(id);

		// The character id divided by 10000 picks the run effect name. The 7005 trait may replace
		// it later.
		if(id/10000 == 603)
			effectNameRun = "026";
		else
			effectNameRun = "025";
		
		transform_equip = Utility.Find_ChildGameObject(gameObject, "wpn_pop").transform;
		
		// The stick's touch zone is a rect from the origin covering half the screen width and
		// height.
		moveJoystick.Set_TouchZone(new Rect(0, 0, Screen.width / 2, Screen.height / 2));

		
		this.checkDetectRange = (this.characterInfo.detectRange * this.characterInfo.detectRange);
		
		// VIP damage goes into plusPower here, and SetAbility adds more on top in Start.
		plusPower[0] += VIP.FetchLocalFightDamage();
		plusPower[1] += VIP.FetchLocalFightDamage();
		
		return this;
	}
	
	public virtual void StagePause()
	{
		moveJoystick.Freeze();
	}
	
	public virtual void StageContinue()
	{
		moveJoystick.UnFreeze();
	}
	
	/// <summary>
	/// Does nothing while disabled. For example, with a threshold of 300 and 100 added per call,
	/// the sound plays on every third call.
	/// </summary>
	public virtual void HeapSound(int type, int heap_value)
	{
		if (!enabled) return;

		aSoundheap[type] += heap_value;
		
		if (aSoundheap[type] >= characterInfo.soundinfo[type].heap_value)
		{
			aSoundheap[type] = 0;
			SoundPlay.PlayOnce(
				0,
                characterInfo.soundinfo[type].name
            );
		}
		
	}
	
	/// <summary>
	/// Starts from baseAI's bullet data and adds the current weapon's power and the skill power.
	/// For example, critical rate 10 plus 15 during invincibility gives 25, so a hit is critical
	/// when the next random hundred is below 25. Copied bullets are possible only for a weapon of
	/// rank 0.
	/// </summary>
	public virtual cBulletNeed Get_BulletNeed()
	{
		cBulletNeed bulletneed = baseAI.Get_BulletNeed();

		bulletneed.atk_power = weaponInfo[indexWpn].power;
        bulletneed.wpn_power_plus = weaponInfo[indexWpn].powerPlus;
        bulletneed.skillPower = this.skillPower;

		int cri = characterInfo.criticalRate;
		if (invincibleCriticalRate > 0 && invincible_timestate == MyTimeState.Run)
			cri += invincibleCriticalRate;

		if (cri > 0 && cri > CacheData.randomHundred.GetNext())
		{
			bulletneed.critical_damage_scale = this.characterInfo.criticalDamage;
			bulletneed.isCritical = true;
		}

		if (weaponInfo[indexWpn].rank == 0 && copyBulletRate > 0 && copyBulletRate > CacheData.randomHundred.GetNext())
			bulletneed.isCopy = true;

        return bulletneed;
	}
	
	/// <summary>
	/// The angle from (0,1) to the stick comes from acos and is converted to degrees (0 to 180).
	/// When x is negative it is mirrored to 360 minus the angle, so (1,0) gives 90 and (-1,0) gives
	/// 270. A zero stick would divide by zero, so callers check for a nonzero vector first.
	/// </summary>
	public virtual void FaceControl(float JoystickPosX, float JoystickPosY, int iType)
	{
		Vector2 from = new Vector2(0 , 1);
		Vector2 to = new Vector2(JoystickPosX, JoystickPosY);
		Vector2 from_n = from / from.magnitude;
		Vector2 to_n = to / to.magnitude;
		float cos_value = Vector2.Dot(from_n, to_n);
		float hu = Mathf.Acos(cos_value);
		float angle_rot = 57.29578f * hu;
		if (JoystickPosX >= 0)
		{
			cacheTransform.eulerAngles = new Vector3(0, angle_rot, 0);
		}
		else
		{
			cacheTransform.eulerAngles = new Vector3(0, 360f - angle_rot, 0);
		}
	}
	
	/// <summary>
	/// Ends firing. It calls baseAI.DestroyBullet, rearms the first-shot rule and ends the muzzle
	/// effect.
	/// </summary>
	public virtual void ReleaseJoystick()
	{
		baseAI.DestroyBullet();
		bFirstFire = true;
		if (effect_fire != null) effect_fire.TimeToDie();
		bAtkButton = false;
	}

	
	/// <summary>
	/// Layer 0 carries attack or movement and layer 1 carries movement or wait. While attacking,
	/// letting go keeps the attack clip playing until it ends when the weapon fires continuously.
	/// Holding fire restarts the clip whenever it stops. A new attack registers the Fire and
	/// FireEffect events on the clip's frames.
	/// </summary>
	public virtual void ChangeAnimation()
	{
		MyAnimation myanimation = baseAI.myanimation;
		string atk = baseAI.name_animation.atk;
		
		string anim01 = string.Empty;
		string anim02 = string.Empty;
		float speed01 = 1.0f;
		float speed02 = 1.0f;
		
		bool bPlayingAtk = myanimation.IsPlaying(0, atk);
		
		if (IsAtk) // 攻擊時
		{
			if (!bAtkButton) // 放開鍵
			{

				if (!bPlayingAtk || !baseAI.weaponskillinfo.continue_fire)
				{
					if (!bRunButton && !bMoveButton)
					{
						anim01 = baseAI.name_animation.wait;
					}
					// 攻擊跑步
					else
					{	
						if (bRunButton)
						{
							anim01 = baseAI.name_animation.run;
							speed01 = 1;
						}
						else if (bMoveButton)
						{
							anim01 = baseAI.name_animation.move;
							speed01 = baseAI.info_now.speed_move;
						}
						
					}
					IsAtk = false;
				}
			}
			else
			{
				if (!bPlayingAtk)
				{
					// 普通攻擊
					speed01 = baseAI.weaponskillinfo.speed * baseAI.speed_atkrate;
					anim01 = atk;
				}
			}
		}
		else
		{
			// 開射
			if (bAtkButton && bPlayingAtk == false && baseAI.Get_RoleBehaviorType() == EM_SKILL_BEHAVIOR.none)
			{
				WEAPONSKILLINFO info = baseAI.weaponskillinfo;
				
				myanimation.Set_Event(0, baseAI.name_animation.atk, "Fire", info.frame_fire, this.gameObject);
				myanimation.Set_Event(0, baseAI.name_animation.atk, "FireEffect", info.frame_effect, this.gameObject);
				
				speed01 = info.speed * baseAI.speed_atkrate;
				anim01 = baseAI.name_animation.atk;

				IsAtk = true;
			}

		}
		
		// 動作優先度：自由移動
		if (bMoveButton)
		{
			string anim_move = null;
			if (bRunButton)
			{
				anim_move = baseAI.name_animation.run;
				speed02 = 1;
				if (!myanimation.IsPlaying(1, baseAI.name_animation.run))
					anim02 = baseAI.name_animation.run;
			}
			else
			{
				anim_move = baseAI.name_animation.move;
				speed02 = baseAI.info_now.speed_move;
				if (!myanimation.IsPlaying(1, baseAI.name_animation.move))
					anim02 = baseAI.name_animation.move;
			}
			
			if (!bAtkButton && !myanimation.IsPlaying(0, anim_move) && !bPlayingAtk)
			{
				anim01 = anim_move;
				speed01 = speed02;
			}
		}
		else
		{
			if (!myanimation.IsPlaying(1, baseAI.name_animation.wait))
				anim02 = baseAI.name_animation.wait;
			
			if (!bAtkButton && !myanimation.IsPlaying(0, baseAI.name_animation.wait) && !bPlayingAtk)
				anim01 = baseAI.name_animation.wait;
		}
		

		// set animation
		if (anim01.Length > 0)
		{
			// When the clip name is not found on layer 0, its last two characters are dropped. For
			// example, "atk01" would play "atk".
			if (!myanimation.AnimationClipNameCheck(0, anim01, string.Empty))
				anim01 = anim01.Substring(0, anim01.Length - 2);

			myanimation.Play(0, anim01);
			myanimation.Set_AnimationSpeed(0, anim01, speed01, additionAnimationSpeed);
		}
		
		if (anim02.Length > 0)
		{
			myanimation.Play(1, anim02);
			myanimation.Set_AnimationSpeed(1, anim02, speed02, additionAnimationSpeed);
		}
		
		
	}

	/// <summary>
	/// The stick has a dead zone of 0.001 on each axis. The direction is relative to the camera and
	/// flattened, then scaled by run or walk speed. It is multiplied by deltaTime and
	/// additionAnimationSpeed, so slow motion (timeScale 0.1 with a factor of 10) keeps the world
	/// speed unchanged.
	/// </summary>
	public virtual void Check_LeftButton()
	{
		if (Mathf.Abs(moveJoystick.position.x) > 0.001f || Mathf.Abs(moveJoystick.position.y) > 0.001f)
		{
			Vector3 dest = cacheCameraTransform.TransformDirection(new Vector3( moveJoystick.position.x , 0 , moveJoystick.position.y ));
			dest.y = 0;
			dest.Normalize();

			if (bRunButton)
				dest *= baseAI.info_now.speed_run;
			else
				dest *= baseAI.info_now.speed_move;

			if (!bMoveButton)
				bMoveButton = true;

			dest *= Time.deltaTime * additionAnimationSpeed;

			character.Move(dest);

			// limit player on the groud on y axis
			Vector3 v = cacheTransform.position;
			float ht_limity = v.y = 0;
			Vector3 v3_pos_limit = cacheTransform.position = v;

			if (myaudio_move == null)
			{
				myaudio_move = SoundPlay.PlayLoop(0, "playermove");
			}
			else
			{
				// The loop sound is restarted when it has ended, but not while time is paused.
				if (myaudio_move.IsEnd(false) && !(Time.timeScale <= 0))
				{
					myaudio_move.Play();
				}
			}
		}
		else
		{
			if (bMoveButton)
			{
				bMoveButton = false;
				myaudio_move.Stop();
			}
		}

	}

	/// <summary>
	/// While firing, a target within checkDetectRange pulls the facing: 70% of the current forward
	/// plus 30% of the vector to the enemy, applied every frame. The enemy vector is not
	/// normalized, so a farther target pulls harder. With no target, or when only moving, the stick
	/// sets the facing through FaceControl.
	/// </summary>
	public virtual void ChangeDirection()
	{
		Vector2 joy_turn = default(Vector2);
		if (bAtkButton) // 攻擊鍵
		{
			BaseAI aggroTarget = EnemyAI.FindClosest(cacheTransform.position, checkDetectRange);
			if (aggroTarget)
			{
				Vector3 tmpNV = aggroTarget.cacheTransform.position - cacheTransform.position;
				tmpNV.y = 0;
				float rate = 0.3f;
				Vector3 forwardNV = (1 - rate) * cacheTransform.forward + rate * tmpNV;
				
				Vector3 tmp = cacheTransform.position + forwardNV;
				cacheTransform.LookAt(tmp);
				return;
			}
			joy_turn = moveJoystick.position;
		}
		else if (bMoveButton) // 移動改變方向
		{
			joy_turn = moveJoystick.position;
		}

		if (Mathf.Abs(joy_turn.x) > 1e-06f || Mathf.Abs(joy_turn.y) > 1e-06f)
			FaceControl(joy_turn.x, joy_turn.y, 0);
	}

	/// <summary>
	/// While a role behavior runs, fire is forced off every frame. Otherwise the flag follows the
	/// right-stick press, and letting go releases the fire state.
	/// </summary>
	public virtual void Check_RightButton_Joystick()
	{
		if (baseAI.Get_RoleBehaviorType() != EM_SKILL_BEHAVIOR.none)
		{
			bAtkButton = false;
			ReleaseJoystick();
		}
		else
		{

			if (HanderJoystickDemo.GetPressOrNotR() == false)
			{
				if (bAtkButton)
				{
					bAtkButton = false;
					ReleaseJoystick();
				}

					
			}
			else
			{
				if (bAtkButton == false)
					bAtkButton = true;
			}
		}
	}

	/// <summary>
	/// The character is turned to the stick's yaw just long enough to read its forward vector
	/// through the camera, then turned back. ChangeDirection_Joystick sets the real facing. The
	/// movement step is scaled by deltaTime only.
	/// </summary>
	public virtual void Check_LeftButton_Joystick()
	{
		if (HanderJoystickDemo.GetPressOrNotL() == true)
		{
			Vector3 tmp = cacheTransform.eulerAngles;
			cacheTransform.eulerAngles = new Vector3(0, HanderJoystickDemo.GetMovRotation(), 0);
			Vector3 dest = cacheCameraTransform.TransformDirection(cacheTransform.forward);
			cacheTransform.eulerAngles = tmp;

			dest.y = 0;
			dest.Normalize();

			if (bRunButton)
				dest *= baseAI.info_now.speed_run;
			else
				dest *= baseAI.info_now.speed_move;

			if (!bMoveButton)
				bMoveButton = true;

			dest *= Time.deltaTime;
			character.Move(dest);

			if (myaudio_move == null)
			{
				myaudio_move = SoundPlay.PlayLoop(0, "playermove");
			}
			else
			{
				if (myaudio_move.IsEnd(false) && !(Time.timeScale <= 0))
				{
					myaudio_move.Play();
				}
			}
		}
		else
		{
			if (bMoveButton)
			{
				bMoveButton = false;
				myaudio_move.Stop();
			}
		}

	}
	
	/// <summary>
	/// Aims with characterInfo.detectRange and the same 70/30 blend. Without a target, or while
	/// only moving, the facing snaps to the stick's yaw.
	/// </summary>
	public virtual void ChangeDirection_Joystick()
	{
		if (bAtkButton) // 攻擊鍵
		{
			BaseAI aggroTarget = EnemyAI.FindClosest(cacheTransform.position, characterInfo.detectRange);
			if (aggroTarget)
			{
				Vector3 tmpNV = aggroTarget.cacheTransform.position - cacheTransform.position;
				tmpNV.y = 0;
				float rate = 0.3f;
				Vector3 forwardNV = (1 - rate) * cacheTransform.forward + rate * tmpNV;
				
				Vector3 tmp = cacheTransform.position + forwardNV;
				cacheTransform.LookAt(tmp);
			}
			else
			{
				cacheTransform.eulerAngles = new Vector3(0, HanderJoystickDemo.GetMovRotation(), 0);
			}
		}
		else // 無攻擊鍵
		{
			// 移動改變方向
			if (bMoveButton)
			{
				cacheTransform.eulerAngles = new Vector3(0, HanderJoystickDemo.GetMovRotation(), 0);
			}
		}
	}
	
	/// <summary>
	/// Animation event handler. Events whose frame, name or clip do not match the current attack
	/// clip are ignored. canFire blocks all shots.
	/// </summary>
	public virtual void Fire(AnimationEvent @event)
	{
		if (!canFire) return;
		WEAPONSKILLINFO info = baseAI.weaponskillinfo;
		
		if (@event.intParameter == info.frame_fire && @event.stringParameter == "Fire" && 
		    @event.objectReferenceParameter == baseAI.myanimation.GetClip(0, baseAI.name_animation.atk))
		{
			bool btemp = true;
			
			if (bFirstFire == true)
			{
				bFirstFire = false;
			}
			else
			{
				btemp = info.continue_fire;
			}
			
			if (btemp)
			{
				// The bullet starts at the fire point chosen by the weapon's location key.
				Vector3 tmp = ((GameObject)baseAI.ht_FirePoint[info.location]).transform.position;

                ManagerBullet.Create(info.id_bullet, tmp, Get_BulletNeed(), cacheTransform, null, null);
			}
		}
	}
	
	/// <summary>
	/// The muzzle effect is created at wpn_eff only when effect_fire is null, so repeated events do
	/// not stack effects.
	/// </summary>
	public virtual void FireEffect(AnimationEvent @event)
	{
		WEAPONSKILLINFO info = baseAI.weaponskillinfo;
		
		if (@event.intParameter == info.frame_effect && @event.stringParameter == "FireEffect" && 
		    @event.objectReferenceParameter == baseAI.myanimation.GetClip(0, baseAI.name_animation.atk))
		{
			if (effect_fire == null)
				effect_fire = baseAI.CreateEffect(0, info.effect_fire, false, transWpnEffect0[indexWpn]);
		}
	}

	/// <summary>
	/// Every hit is set to exactly -1 hit point. A hit is dropped while an invincible behavior runs
	/// or while the invincibility timer runs. Otherwise invincibility starts first, and then, in
	/// order, the shield, the VIP dodge roll and the trait dodge roll can each absorb the hit. Hit
	/// points are then clamped to the range 0 to max.
	/// </summary>
	public virtual void onProcessHp(int area, float value_hp, int effect_die_type, string effect_die, Transform hitter ,Transform shooter)
	{
		if (!enabled) return;

		// 被打到處理
		if (value_hp < 0)
		{
			if (baseAI.Get_RoleBehaviorType() == EM_SKILL_BEHAVIOR.invincible)
				return;

			value_hp = -1; // 一滴血機制
			if (mytime_invincible.CheckEnd(false) != MyTimeState.Run)
			{
				Set_InvincibleTime(this.invincibleTime);

				if (shieldItem.count > 0)
				{
					effectShield.TimeToDie();
					effectShield = null;
					baseAI.CreateEffect(0, "169", false);
					shieldItem.count = 0;
					pcw.ShieldCheck(0);
					return;
				}
				int rate_rand = 0;
				int rate_vip = VIP.FetchLocalFightAvoidScale();
				if (rate_vip > 0)
				{
					rate_rand = Random.Range(0, 100);
					
					if (rate_rand < rate_vip)
					{
						baseAI.CreateEffect(0, "106", false);
						return;
					}
				}

				if (baseAI.info_now.avoid > 0)
				{
					rate_rand = Random.Range(0, 100);
					
					if (rate_rand < baseAI.info_now.avoid)
					{
						// show avoid damage
						baseAI.CreateEffect(0, "106", false);
						return;
					}
				} 
			}
			else return;
			
		}
		
		// For example, hp 3 hit once becomes 2, which shows list_hurtObj[1]. hp 2 becomes 1, which
		// shows list_hurtObj[0].
		baseAI.info_now.list_areainfo[area].hp = (int)(baseAI.info_now.list_areainfo[area].hp + value_hp);
		baseAI.info_now.list_areainfo[area].hp = Mathf.Clamp(baseAI.info_now.list_areainfo[area].hp, 0, baseAI.info_org.list_areainfo[area].hp) ;

		if (value_hp < 0) // 怪物射到降HP
		{
			// On every hit that leaves exactly 1, the one-heart bonus is added to all weapons and
			// to live bullets. The ancient summon is spawned as a child of the player.
			if (baseAI.info_now.list_areainfo[area].hp == 1)
			{
				// 只剩一滴血威力增益
				if (this.oneheartPowerScale > 0)
				{
					int i;
					for (i = 0; i < weaponInfo.Count; i++)
					{
						plusPower[i] += this.oneheartPowerScale;
						weaponInfo[i].powerPlus = 1 + plusPower[i];
					}

					for (i = 0; i < baseAI.list_bullet.Count; i++)
					{
						if (baseAI.list_bullet[i] == null)
							continue;

						// Live bullets take the current weapon's new multiplier.
						baseAI.list_bullet[i].bulletneed.wpn_power_plus = 1 + plusPower[indexWpn];

					}

					if (tableEffect["OneHeartPowerful"] == null)
						tableEffect["OneHeartPowerful"] = baseAI.CreateEffect(0, "190", true);
				}
				// 死亡召喚遠古
				if (this.summonAtkBlank > 0)
				{
					GameObject go = GameAssetLoad.LoadRole(RoleCreate.GetRoleAssetName("call", "ancient"));
					Transform transform = go.transform;
					transform.parent = this.cacheTransform;
					transform.localPosition = Vector3.zero;
					transform.localEulerAngles = Vector3.zero;
					NewSummonAI comp = (NewSummonAI)go.GetComponent(typeof(NewSummonAI));
					comp.SetAtkRate(this.summonAtkBlank, false);
				}
			}
			
			int btype = 0;
			btype = (int)baseAI.Get_RoleBehaviorType();
			
			// The damaged look is applied only when the behavior type is below 1000.
			if (btype < 1000)
			{
				switch (baseAI.info_now.list_areainfo[area].hp)
				{
					case 1: // 受傷嚴重
						list_hurtObj[0].SetActive(true);
						break;
					case 2: // 受傷中等
						list_hurtObj[1].SetActive(true);
						break;
					default:
						break;
				}
			}
			
			NewManagerStage.self.CameraShock();

			
			HurtEffectAI.self.Open();
			HeapSound(0, 100);

			// At 0 hit points the elf is told to end. Check_Die then handles the death on the next
			// Update.
			if ((baseAI.info_now.list_areainfo[area].hp <= 0) && ElfAI.self)
				ElfAI.self.onContinueEnd();
				
			// touch console - hurt
			pcw.ActiveHurt(0.5f);
			
			// 受傷效果
			Vector3 pos = cacheTransform.position;
			pos.y += 0.5f;
			ManagerEffect.Self.CreateParticle(5, 15, pos, "099");
		}
		else // 加HP
		{
			// 被治療的外觀
			switch (baseAI.info_now.list_areainfo[area].hp)
			{
				case 2: // 受傷中等
					list_hurtObj[0].SetActive(false);
					break;
				case 3: // 受傷嚴重
					list_hurtObj[1].SetActive(false);
					break;
			}
		}
	}

	public virtual void onProcessMp(int add_mp, float rate_mp)
	{
	}
	
	/// <summary>
	/// Restarts the timer. The looping effect needs both invincibility traits. Live bullets are
	/// multiplied by criticalDamage and marked critical, and avoidChangeRate is forced to 100 until
	/// Check_Invincible restores it.
	/// </summary>
	public virtual void Set_InvincibleTime(float time)
	{
		mytime_invincible.Set_Block(time);
		mytime_invincible.Start();
		
		if (isAddInvincibleTime && tableEffect["InvincibleTime"] == null && this.invincibleCriticalRate > 0)
			tableEffect["InvincibleTime"] = baseAI.CreateEffect(0, "191", true);

		// 無敵模式穿透強化
		if (this.invincibleCriticalRate > 0)
		{
			for (int i = 0; i < baseAI.list_bullet.Count; i++)
			{
				if (baseAI.list_bullet[i] == null)
					continue;
				
				baseAI.list_bullet[i].bulletneed.atk_power = (int)((float)baseAI.list_bullet[i].bulletneed.atk_power * characterInfo.criticalDamage);
				
				baseAI.list_bullet[i].bulletneed.isCritical = true;
			}
		}
		baseAI.avoidChangeRate = 100;
	}

	/// <summary>
	/// While running, the material index alternates every 0.1 s. When the timer ends, the default
	/// material is restored, the shield effect is recreated if the shield is still held, live
	/// bullets return to the weapon's base power, and the trait's avoidChangeRate is restored.
	/// </summary>
	public virtual void Check_Invincible()
	{
		invincible_timestate = mytime_invincible.CheckEnd(false);
		if (invincible_timestate == MyTimeState.Run)
		{
			// 無敵時間閃爍
			if (mytime_changemat.CheckEnd(true) == MyTimeState.End)
			{
				// Cycles 0, 1, 0, 1 across the two blink materials.
				if(++change_idx >= changeMat1.Length) change_idx = 0;
				ChangeMat(change_idx);
			}
		}
		else if (invincible_timestate == MyTimeState.End)
		{
			ChangeMat(0);

			if (shieldItem.count > 0)
				effectShield = baseAI.CreateEffect(0, "149", true);


			if (tableEffect["InvincibleTime"] != null)
				(tableEffect["InvincibleTime"] as EffectAI).TimeToDie();
			// 無敵模式穿透強化
			if (this.invincibleCriticalRate > 0)
			{
				for (int i = 0; i < baseAI.list_bullet.Count; i++)
				{
					if (baseAI.list_bullet[i] == null)
						continue;
					
					// 初始子彈傷害
					baseAI.list_bullet[i].bulletneed.atk_power = weaponInfo[indexWpn].power;
					
					baseAI.list_bullet[i].bulletneed.isCritical = false;
				}
			}
			baseAI.avoidChangeRate = avoidChangeRateTrait;
		}
	}
	
	public virtual void ChangeMat(int idx)
	{
		foreach (Renderer r in role_render)
		{
			r.material = changeMat1[idx];
        }
		foreach (Renderer r in hurt_render)
		{
			r.material = changeMat2[idx];
        }
	}
	
	/// <summary>
	/// Sends the pickup to the GamePlay counter for its type. The hint shows the exp or gold bonus,
	/// and the loot object is destroyed.
	/// </summary>
	public virtual void ColliderLoot(ComponentLoot com)
	{
		LootType _type = com.type;
		
		if (_type == LootType.stoneAtk)
		{
			GamePlay.self.AddStone(com.count);
            NewManagerStage.self.CreateStoneHint(com.cacheTransform.position, com.count, com.hintName, this.plus_exp);
		}
		else if (_type == LootType.mat)
		{
			GamePlay.self.AddMaterial(com.id, com.count);
			StoneHint hint = NewManagerStage.self.CreateStoneHint(com.cacheTransform.position, com.count, "Mat", 0);
            hint.label.text = TableMaterialTranslate.GetData(com.id) + "x" + com.count;
		}
		else if (_type == LootType.gold)
		{
			GamePlay.self.AddGold(com.count);
			NewManagerStage.self.CreateStoneHint(com.cacheTransform.position, com.count, com.hintName, this.plus_gold);
		}
		else if (_type == LootType.gem)
		{
			GamePlay.self.AddGem(com.count);
            NewManagerStage.self.CreateStoneHint(com.cacheTransform.position, com.count, com.hintName, 0);
		}
		
		baseAI.CreateEffect(0, "080", false);

		Destroy(com.gameObject);
        
	}
	
	/// <summary>
	/// Acts on the manual item's id. Timed items are scaled by plusTimeForItem. For example, cd 10
	/// with 1.5 gives 15, and pet feed marks extra time when the multiplier is above 1. Bullet
	/// items spawn at the player and stretch their lifetime by the same factor.
	/// </summary>
	public virtual void UseItem()
	{
		GameObject itemGo = null;
		BulletAI bullet = null;
		switch (itemInfo.id)
		{
			case 1000:  // pet feed
                itemGo = CreateShopItem.Create(itemInfo.id, (int)( (float)itemInfo.cd * this.plusTimeForItem), cacheTransform.position);
				if (this.plusTimeForItem > 1)
					((DummyKanban)itemGo.GetComponent(typeof(DummyKanban))).isGetPlusTime = true;
				break;
			case 1001:  // helpful pet
                itemGo = CreateShopItem.Create(itemInfo.id, (int)itemInfo.cd, Vector3.zero);

				itemGo.transform.parent = baseAI.Get_EffectPos(0, "roleff_elf").transform;
				itemGo.transform.localPosition = Vector3.zero;
				break;
			case 1002: // 子彈時間(手榴彈)
				bullet = ManagerBullet.Create(2000116, cacheTransform.position, Get_BulletNeed(), cacheTransform, null, null);
				bullet.AddExistTimeRate(this.plusTimeForItem);
				break;
			case 1003: // 獎勵獨省威脅紅色炸彈
				bullet = ManagerBullet.Create(2001015, cacheTransform.position, Get_BulletNeed(), cacheTransform, null, null);
				bullet.AddExistTimeRate(this.plusTimeForItem);
				break;
			case 1004: // 前方爆炸
				bullet = ManagerBullet.Create(2001016, cacheTransform.position, Get_BulletNeed(), cacheTransform, null, null);
				bullet.AddExistTimeRate(this.plusTimeForItem);
				break;
			case 1006: // 自爆
				bullet = ManagerBullet.Create(2000114, cacheTransform.position, Get_BulletNeed(), cacheTransform, null, null);
				bullet.AddExistTimeRate(this.plusTimeForItem);
				break;
			case 1007: // 自爆 2
				bullet = ManagerBullet.Create(2001020, cacheTransform.position, Get_BulletNeed(), cacheTransform, null, null);
				bullet.AddExistTimeRate(this.plusTimeForItem);
				break;
			case 1008: // 體力加滿
				onProcessMp(org_mp, 0);
				break;
		}

		// 使用道具，外型閃光
		baseAI.CreateEffect(0, "046", false);
	}
	
	/// <summary>
	/// Takes one from the profile count when asked and the count is positive. A count of 0 clears
	/// isEquip. It returns how many times this id was used this stage; for example, the third use
	/// returns 3.
	/// </summary>
	public virtual int StoreUseItem(int useID, bool isReduce)
	{
		int ret;
		TransferItem tmpI; 

		tmpI = MemberProfile.item[useID] as TransferItem;
		if (tmpI.count > 0)
		{
	        if (isReduce)
    	    tmpI.count -= 1;
		}
		if (tmpI.count == 0) tmpI.isEquip = false;

		for (int i = 0; i < this.usedItems.Count; i++)
		{
			if (this.usedItems[i].id == useID)
			{
				this.usedItems[i].count += 1;
				ret = this.usedItems[i].count;
				return ret;
			}
		}

		TransferItem info = new TransferItem();
		info.id = useID;
		info.count = 1;

		this.usedItems.Add(info);
		ret = 1;
		return ret;
	}
	
	/// <summary>
	/// Starts the cooldown, uses the item and records it. The button stays only while items remain
	/// and uses are below itemMax, and it shows min(count, itemMax - used). For example, 4 left
	/// with max 3 and 1 used shows 2.
	/// </summary>
	public virtual void OnTriggerItem(GameObject go)
	{
		if (!enabled) return;

		mytime_itemcd.Start();
		
		this.UseItem();

		int _storeNum = StoreUseItem(manualItem.id, true);
		if (manualItem.count > 0 && _storeNum < this.itemMax)
		{
            pcw.ControlledItem( Mathf.Min(manualItem.count, this.itemMax - _storeNum) );
            needCtrlItem = true;
		}
		else
		{
			pcw.DisableItem();
		}
	}

	/// <summary>
	/// The fill rises as the cooldown runs. Updates stop once SetItemFill reports true.
	/// </summary>
	public virtual void ControlledItem()
	{
		if (needCtrlItem)
		    needCtrlItem = !pcw.SetItemFill( 1 - mytime_itemcd.Get_TimeScale(Time.time) );
	}

	/// <summary>
	/// finishSkillCDRate gives a percent chance to skip starting the cooldown. The HUD cooldown
	/// tracking starts either way.
	/// </summary>
	public virtual void OnTriggerSkill(GameObject go)
	{
		if (!enabled) return;

		HeapSound(2, 100);

		baseAI.CreateEffect(0, "096", false);
		this.UseSkill();

		if (finishSkillCDRate > 0 && CacheData.randomHundred.GetNext() < finishSkillCDRate)
		{/* nothing */}
		else
		    mytimeSkill.Start();

        pcw.ControlledSkill();
        needCtrlSkill = true;
	}

	/// <summary>
	/// Skills with an animation only set the flag. Others fire their bullet at the skill's fire
	/// point, or at the player when that point is missing.
	/// </summary>
	public virtual void UseSkill()
	{
		if (skillRole.animation > 0)
		{
		    bSkillAnimation = true;
		}
		else
		{
			GameObject tmp = baseAI.ht_FirePoint[skillRole.location] as GameObject;
			
			Vector3 pos = new Vector3();
			if (tmp == null)
				pos = cacheTransform.position;
			else
				pos = tmp.transform.position;

            ManagerBullet.Create(skillRole.id_bullet, pos, Get_BulletNeed(), cacheTransform, null, null);
		}

	}

	/// <summary>
	/// When the fill completes, tracking stops and the ready effect plays once.
	/// </summary>
	public virtual void ControlledSkill()
	{
		if (needCtrlSkill)
		{
		    needCtrlSkill = !pcw.SetSkillFill( 1 - mytimeSkill.Get_TimeScale(Time.time) );
            if (!needCtrlSkill)
                baseAI.CreateEffect(0, "175", false);
		}
	}
	
	public virtual void Run_End(bool close)
	{
		bRunButton = false;

		if (effect_run)
		{
			effect_run.TimeToDie();
			effect_run = null;
		}
	}

	/// <summary>
	/// Area 0 hit points at or below 0 count as death. Running is toggled off, the die clip plays
	/// on both layers, this component and baseAI are disabled, input is released and the weapon is
	/// hidden. Update then does nothing until ReviveUpdate enables it again.
	/// </summary>
	public virtual bool Check_Die()
	{
		bool bret = false;

		if (baseAI.info_now.list_areainfo[0].hp <= 0)
		{
            GamePlay.self.gameObject.SetActive(false);

			if (bRunButton)
				OnTriggerRush(null);

			ChangeMat(0);
			baseAI.ForceEndRB();
			baseAI.myanimation.Play(0, "die");
			baseAI.myanimation.Play(1, "die");
			
			enabled = false;
			baseAI.enabled = false;

			ReleaseJoystick();
            
            DisableJoystick();
			
			if (ElfAI.self)
				ElfAI.self.onContinueEnd();
			
			if (effect_run != null)
			{
				effect_run.TimeToDie();
				effect_run = null;
				OnTriggerRush(null);
			}
		
			goWpn[indexWpn].SetActive(false);

			bret = true;
		}
		
		return bret;
	}

	/// <summary>
	/// Called by name from the revival panel, or directly for a VIP revival. Time is restored, rise
	/// plays and strength is refilled, but the component stays disabled until onAnimationEnd sees
	/// rise end on layer 0.
	/// </summary>
	public virtual void OnReviveFinished(GameObject go)
	{
		if (PopPanelRevival.isRevive)
		{
			Time.timeScale = 1;
			GamePlay.self.SetTimeStamp(1);
			baseAI.myanimation.PlayAll("rise");
			baseAI.CreateEffect(0, "196", false, cacheTransform);
			ProcessStrength(org_mp);
            GamePlay.self.gameObject.SetActive(true);
			enabled = false;

			GamePlay.self.buttonPause.SetVisible(false);
			PopPanelRevival.isRevive = false;
		}
		else
			DieNotification();
	}

	/// <summary>
	/// Brings the player back with 1 hit point and 5 seconds of invincibility, and turns control
	/// back on.
	/// </summary>
	public virtual void ReviveUpdate()
	{
		goWpn[indexWpn].SetActive(true);
		Set_InvincibleTime(5.0f);
		baseAI.info_now.list_areainfo[0].hp = 1;
		enabled = true;
		baseAI.enabled = true;
		
		GamePlay.self.buttonPause.SetVisible(true);
	}

	public virtual void DieNotification()
	{
		Time.timeScale = 1;
		NewManagerStage.self.OnGameOver(0);
	}

	public virtual void DisableJoystick()
	{
		if(moveJoystick)
			moveJoystick.Disable();
	}
	
	public virtual void EnableJoystick()
	{
		if(moveJoystick)
			moveJoystick.Enable();
    }

	public virtual void OnTriggerStopFire(GameObject go)
	{
		bAtkButton = false;
		ReleaseJoystick();
	}

	public virtual void OnTriggerWeapon1(GameObject go)
	{
		EquipWeapon(0);
		bAtkButton = true;
	}

	public virtual void OnTriggerWeapon2(GameObject go)
	{
		EquipWeapon(1);
		bAtkButton = true;
	}
	
	/// <summary>
	/// Turns strength tracking back on so ControlledStrength drains or refills after the toggle.
	/// </summary>
	public virtual void OnTriggerRush(GameObject go)
	{
		needCtrlStrength = true;
		bRunButton = !bRunButton;
		
		pcw.ControlledRush(bRunButton);
		ActiveEffectRush(bRunButton);
	}

	/// <summary>
	/// Clamps strength and fills the bar. For example, 30 of 60 gives 0.5. At full strength,
	/// tracking stops until the next rush toggle.
	/// </summary>
	public virtual void ProcessStrength(float strength)
	{
		this.nowStrength = Mathf.Clamp(strength, 0, org_mp);

		if (nowStrength == org_mp)
		{
			pcw.SetRushFill(1);
			needCtrlStrength = false;
		}
		else
			pcw.SetRushFill(nowStrength / org_mp);

        ControlledRush();
	}

	/// <summary>
	/// An auto strength item stops all drain and recovery. Below half strength, the recoverHSRate
	/// trait multiplies recovery. For example, recovery 10 with a rate of 2 adds 20 per second and
	/// switches the bar sprite.
	/// </summary>
	public virtual void ControlledStrength()
	{
	    if (!needCtrlStrength) return;
		if ((autoCheck & AutoItemCheck.strength) != 0) return;

		if (bRunButton) // 奔跑狀態
		{
            nowStrength -= realStrengthCost * Time.deltaTime;
		}
		else  // 非奔跑狀態利於回復
		{
			if (recoverHSRate > 0 && nowStrength / org_mp < 0.5f) // 低於半條強制回復
			{
                pcw.SetRightRushFillSprite(1);
                nowStrength += characterInfo.strengthRecover * recoverHSRate * Time.deltaTime;
			}
			else
			{
                pcw.SetRightRushFillSprite(0);
                nowStrength += characterInfo.strengthRecover * Time.deltaTime;
			}
		}
		ProcessStrength(nowStrength);
	}

	/// <summary>
	/// Zero strength forces running off and disables the rush button. Any positive strength enables
	/// it.
	/// </summary>
	public virtual void ControlledRush()
	{
	    if (nowStrength <= 0)
	    {
	        bRunButton = false;
	        pcw.DisableRush();
	        pcw.ControlledRush(bRunButton);
	        ActiveEffectRush(false);
	    }
	    else
	        pcw.EnableRush();
	}

	/// <summary>
	/// The RunAvoid trait adds its dodge when the rush turns on and subtracts it when it turns off.
	/// Slow motion follows the rush when that trait is held.
	/// </summary>
	public virtual void ActiveEffectRush(bool isActive)
	{
		if (!isActive) // off
		{
			
			if (effect_run != null)
			{
				effect_run.TimeToDie();
				effect_run = null;
			}
			
			if (isSlowMotion)
				EnableSlowMotion(false);

			if (runAvoidRate > 0)
			{
				if (this.tableEffect["RunAvoid"] != null)
					(this.tableEffect["RunAvoid"] as EffectAI).TimeToDie();

				baseAI.info_now.avoid = baseAI.info_now.avoid - runAvoidRate;
			}

		}
		else // on
		{
			if (runAvoidRate > 0)
			{
				baseAI.info_now.avoid = baseAI.info_now.avoid + runAvoidRate;
				
				if (this.tableEffect["RunAvoid"] == null)
					this.tableEffect["RunAvoid"] = baseAI.CreateEffect(0, "192", true);
			}


			if (effect_run == null)
				effect_run = baseAI.CreateEffect(0, this.effectNameRun, true);

			if (isSlowMotion)
				EnableSlowMotion(true);

		}
	}

	/// <summary>
	/// timeScale 0.1 with additionAnimationSpeed 10 slows the world while the player's moves and
	/// animations keep their normal speed.
	/// </summary>
	public virtual void EnableSlowMotion(bool enable)
	{
		if (!enable) // off
		{
			Time.timeScale = 1;
			this.additionAnimationSpeed = 1;
			GamePlay.self.SetSlowTime(false);
		}
		else // on
		{
			Time.timeScale = .1f;
			this.additionAnimationSpeed = 10;
			GamePlay.self.SetSlowTime(true);
		}
		NewManagerStage.self.SlowMotionEffect.SetActive(enable);
    }
	
	
	/// <summary>
	/// die plays on both layers, so the panel opens only for layer 0 and time is paused while it
	/// waits. A VIP revival skips the panel once. rise ending on layer 0 finishes the revival.
	/// </summary>
	public virtual void onAnimationEnd(int index, string clip_name)
	{
		string anim_name = clip_name;
		switch (anim_name)
		{
		case "die":
			if (vipRevival)
			{
				vipRevival = false;
				ManagerReceive.SendRevival();
				PopPanelRevival.isRevive = true;
				this.OnReviveFinished(null);
			}
			else
			{
                if (index == 0)
                {
				PopPanelRevival.Active();
				PopPanelRevival.self.closeNoticeTarget = this.gameObject;
				PopPanelRevival.self.closeNoticeFunctionName = "OnReviveFinished";
				Time.timeScale = 0; // 等線上時停
				GamePlay.self.SetTimeStamp(0);
                }
			}
			break;
		case "atk01":
		case "atk02":
		case "atk03":
			break;
		case "rise":
                if (index == 0)
			ReviveUpdate();
			break;
			
		}
		
	}
	
	/// <summary>
	/// Behavior types of 1000 or more end invincibility, hide the weapon, item and skill HUD, and
	/// release firing.
	/// </summary>
	public virtual void onRoleBehavior(int behavior)
	{
		if (behavior >= 1000)
		{
			mytime_invincible.GoEnd();
			for(int i=0 ; i<weaponInfo.Count ; i++)
			{
				// 變身時槍不要顯示
				pcw.HideWeapon(i);
			}
			pcw.ShowItemButton(false);
			pcw.ShowSkillButton(false);
			ReleaseJoystick();
		}
		
	}
	
	/// <summary>
	/// Restores the HUD. The item button returns only when a manual item was picked. Hit points of
	/// 2 clear the heavy look, and 3 to 5 clear both looks.
	/// </summary>
	public virtual void onRoleBehaviorEnd(int behavior)
	{
		if (behavior >= 1000)
		{
			for(int i=0 ; i<weaponInfo.Count ; i++)
			{
				pcw.ShowWeapon(i);
			}
            if (PopPanelPropShop.manualEquipID > 0)
                pcw.ShowItemButton(true);
			pcw.ShowSkillButton(true);
			switch (baseAI.info_now.list_areainfo[0].hp)
			{
				case 2: // 中度傷害
					list_hurtObj[0].SetActive(false);
					break;
				case 3: // SCORE3 中度傷害
				case 4: // SCORE2 輕度傷害
				case 5: // SCORE1 完美
					list_hurtObj[0].SetActive(false);
					list_hurtObj[1].SetActive(false);
					break;
			}
		}
	}

	public virtual void ShowWeapon(bool isShow)
	{
		// Loops over every weapon slot up to the array size, not just the created weapons.
		for (int i = 0; i < goWpn.Length; i++)
		{
			if (isShow)
				pcw.ShowWeapon(i);
			else
				pcw.HideWeapon(i);
		}
	}
	
	/// <summary>
	/// Touching an enemy that can hurt deals a hit on each physics step unless invincible.
	/// onProcessHp's own timer also drops repeated hits.
	/// </summary>
	public virtual void OnTriggerStay(Collider other)
	{
		if (other.tag.Contains("role") && invincible_timestate != MyTimeState.Run)
		{
			EnemyAI ai = (EnemyAI)other.transform.root.GetComponentInChildren(typeof(EnemyAI));

			if (ai && ai.bCanHurt)
				onProcessHp(0, -1, 0, string.Empty, other.transform, null);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		// An item-tagged collider starts the loot tracing toward the player, and item_in collects
		// it.
		if (other.tag == "item" || other.tag == "item_in")
		{
			ComponentLoot com = (ComponentLoot)other.transform.root.GetComponent(typeof(ComponentLoot));
			if (com)
			{
				switch (other.tag)
				{
				case "item":
					if (!com.isTrace)
						com.SetTrace(cacheTransform);
					break;
				case "item_in":
					ColliderLoot(com);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Death is checked first, then the cooldown bars, invincibility and strength, then input for
	/// the active control type, then animation, which reads the flags set by input.
	/// </summary>
	public virtual void Update()
	{
	    if (Check_Die()) return;
		
		this.ControlledSkill();
        this.ControlledItem();
		Check_Invincible();
		this.ControlledStrength();
		
		switch( HanderJoystickDemo.controltype )
		{
		case EM_CONTROLTYPE.joystick:
			Check_RightButton_Joystick();
			Check_LeftButton_Joystick();
			ChangeDirection_Joystick();
			break;
		case EM_CONTROLTYPE.device:
			Check_LeftButton();
			ChangeDirection();
			break;
		}

			
	    ChangeAnimation();
	}
	
	/// <summary>
	/// Also runs when Check_Die sets enabled to false, which releases fire and freezes the stick.
	/// </summary>
	public virtual void OnDisable()
	{
		this.ReleaseJoystick();
		DisableJoystick();
	}
	
	public virtual void OnEnable()
	{
		EnableJoystick();
	}

	/// <summary>
	/// Drops renderer and material references. changeMat1[1] and changeMat2[1] are the same
	/// material.
	/// </summary>
	public virtual void OnDestroy()
	{
		// release mem
		int i;
		for (i = 0; i < role_render.Length; i++)
        {
			role_render[i] = null;
        }
		for (i = 0; i < hurt_render.Length; i++)
        {
			hurt_render[i] = null;
        }

		
		for (i = 0; i < changeMat1.Length; i++)
		{
			changeMat1[i].mainTexture = null;
			changeMat1[i] = null;
		}
		for (i = 0; i < changeMat2.Length; i++)
		{
			changeMat2[i].mainTexture = null;
			changeMat2[i] = null;
		}
	}

	// 特殊的LateUpdate，避免偏移量一直左偏or右偏
	public bool up = false;
	/// <summary>
	/// Nudges x by +0.0000001 and -0.0000001 on alternate frames, so the net shift over two frames
	/// is zero. MapInfo then pulls the position back inside the map.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (up)
		{
			Vector3 v = cacheTransform.position;
			float v3_pos_limitX = v.x = cacheTransform.position.x + 0.0000001f;
			Vector3 v3_pos_limit = cacheTransform.position = v;
			up = false;
		}
		else
		{
			Vector3 v = cacheTransform.position;
			float v3_pos_limitX = v.x = cacheTransform.position.x - 0.0000001f;
			Vector3 v3_pos_limit = cacheTransform.position = v;
			up = true;
		}
        
		if (MapInfo.self)
            cacheTransform.position = MapInfo.self.CorrectPosInMap(cacheTransform.position, 0);
	}

    /// <summary>
    /// Passes the light change to the PointLightChange of the current self, if one exists.
    /// </summary>
    public static void ChangeLight(float to, float time)
    {
        if (self != null)
            self.plc.Set(to, time);
    }
}
