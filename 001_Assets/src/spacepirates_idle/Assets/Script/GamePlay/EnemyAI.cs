using UnityEngine;
using System.Collections.Generic;

// An enemy of the waves (made by RoleCreate.Enemy from an ENEMYCREATEINFO): it comes in (debut), then goes
// for its target, the last decoy put down or else the hero (trace), hurting what it runs into; a hit knocks it
// back and stops it a moment (collider); the actions of its TotalAI rows put behaviours on it (a charge, a
// freeze…); when area 0 has no hp left it dies, counts to the stage's progress and drops its loot.
// The statics are the whole stage's: the enemies on the field (ally2) and what the hero's traits do to them.
[System.Serializable]
public class EnemyAI : BaseAI
{
	[System.NonSerialized]
	public static List<EnemyAI> ally2 = new List<EnemyAI>();
	[System.NonSerialized]
	public static float weakScale = 0f;			// trait 7010: the enemies' hp is scaled by this (0: not)
	[System.NonSerialized]
	public static int idiotScale = 0;			// trait 7011: % longer stop after a hit
	[System.NonSerialized]
	public static float repelValue = 0f;		// trait 7013: % farther knock back
	[System.NonSerialized]
	public static int summonWhenDieRate = 0;	// % of deaths that call summonWhenDieName
	[System.NonSerialized]
	public static string summonWhenDieName = string.Empty;
	[System.NonSerialized]
	public static int bulletDieRate = 0;		// % of deaths that fire the killing bullet again
	[System.NonSerialized]
	public static int bulletDiePower = 0;		// at this % of its power
	[System.NonSerialized]
	public static int bulletDieType = 0;		// 0: outward from the dead enemy, 1: left lying where it died
	[System.NonSerialized]
	public static int bulletDieCount = 0;

	public ENEMYROLEINFO enemyinfo = new ENEMYROLEINFO();
	[System.NonSerialized]
	public ENEMYCREATEINFO createinfo;
	public int enemyClass = -1;					// EnemyList.Solider / Sergeant / King, -1 when on no list
	public EM_ENEMYSTATE state = EM_ENEMYSTATE.none;
	public BaseAI target;
	public bool bCanHurt;
	public Vector3 dir = Vector3.forward;

	public float hurtStopTime = 0.1f;			// stands still this long after a hit
	public float bumpStopTime = 0.5f;			// and this long after running into a role
	public float repel = 0.2f;					// knocked back this far by a hit, on a mass of 10

	private float stateEndTime;
	private float traceTime;
	private List<AIINFO> list_ai = new List<AIINFO>();
	private List<float> list_aiTime = new List<float>();

	//-------- the stage's enemies

	public static void TraitInit()
	{
		weakScale = 0f;
		idiotScale = 0;
		repelValue = 0f;
		summonWhenDieRate = 0;
		summonWhenDieName = string.Empty;
		SetBulletDieInfo(0, 0, 0, 0);
	}

	public static void SetBulletDieInfo(int rate, int power, int type, int count)
	{
		bulletDieRate = rate;
		bulletDiePower = power;
		bulletDieType = type;
		bulletDieCount = count;
	}

	// The enemy nearest to pos whose square distance is within range.
	public static BaseAI FindClosest(Vector3 pos, float range)
	{
		BaseAI ret = null;
		float min = range;
		for(int i=0; i<ally2.Count; i++)
		{
			EnemyAI ai = ally2[i];
			if(!ai || !ai.CanBeHit()) continue;
			Vector3 d = ai.cacheTransform.position - pos;
			d.y = 0;
			if(d.sqrMagnitude <= min)
			{
				min = d.sqrMagnitude;
				ret = ai;
			}
		}
		return ret;
	}

	// The stage is won: the enemies left go without loot or count.
	public static void KillAll()
	{
		EnemyList.isEnd = true;
		EnemyAI[] list = ally2.ToArray();
		for(int i=0; i<list.Length; i++)
			if(list[i]) list[i].Die((int)EM_DIETYPE.burst, null, false);
	}

	public static void Release()
	{
		ally2.Clear();
		TraitInit();
	}

	//-------- one enemy

	public virtual void Init(ENEMYCREATEINFO info)
	{
		createinfo = info;
		Init(info.id, info.lv);
		enemyinfo.Assign(ENEMYROLEINFO.GetData(info.id));

		for(int i=0; i<info_org.list_areainfo.Count; i++)
		{
			int hp = (int)(info_org.list_areainfo[i].hp * info.plus_hp);
			if(weakScale > 0) hp = (int)(hp * weakScale);
			info_org.list_areainfo[i].hp = hp;
			info_now.list_areainfo[i].hp = hp;
		}
		info_org.speed_move *= info.plus_speed;
		info_org.speed_run *= info.plus_speed;
		info_now.speed_move = info_org.speed_move;
		info_now.speed_run = info_org.speed_run;

		for(int k=0; k<EnemyList.onStageEnemyList.Length; k++)
			if(info.list_type != null && info.list_type == EnemyList.onStageEnemyList[k]) enemyClass = k;
		if(info.list_type != null) info.list_type.Add(this);
		ally2.Add(this);

		cacheTransform.position = info.pos;
		if(info.dir.x != -99) dir = info.dir;
		dir.y = 0;
		dir.Normalize();

		AnimationInit();
		AreaInit();
		FirePointInit();
		myanimation.Set_EndCall(0, onAnimationEnd);

		for(int i=0; i<enemyinfo.ai.Length; i++)
		{
			if(enemyinfo.ai[i] <= 0) continue;
			AIINFO ai = AIINFO.GetData(enemyinfo.ai[i]);
			if(ai == null) continue;
			list_ai.Add(ai);
			list_aiTime.Add(Time.time + ai.cd);
		}

		Set_Target(Get_NewTarget());

		CreateEffect(0, enemyinfo.effect_create, false);
		if(enemyinfo.sound_name.Length > 0 && Random.Range(0, 100) < enemyinfo.sound_probability)
		{
			string sound = enemyinfo.sound_name[Random.Range(0, enemyinfo.sound_name.Length)];
			if(sound.Length > 1) SoundPlay.PlayOnce(0, sound);
		}
		ChangeState(EM_ENEMYSTATE.debut, enemyinfo.effect_frame / 30f);
		Face();
	}

	// The last decoy put down that still stands, else the hero (DummyAI.list).
	public virtual BaseAI Get_NewTarget()
	{
		for(int i=DummyAI.list.Count-1; i>=0; i--)
			if(DummyAI.list[i]) return DummyAI.list[i];
		return null;
	}

	public virtual void Set_Target(BaseAI target)
	{
		this.target = target;
		traceTime = Time.time + enemyinfo.trace_delay;
	}

	public virtual bool CanBeHit()
	{
		return state != EM_ENEMYSTATE.die && state != EM_ENEMYSTATE.none;
	}

	public override void Update()
	{
		base.Update();
		switch(state)
		{
			case EM_ENEMYSTATE.debut:
				if(Time.time >= stateEndTime)
				{
					ChangeState(EM_ENEMYSTATE.trace, 0);
					CheckAI(EM_ENEMYAI_CHECKTIME.create);
				}
				break;
			case EM_ENEMYSTATE.trace:
				Trace();
				CheckAI(EM_ENEMYAI_CHECKTIME.sec);
				CheckAI(EM_ENEMYAI_CHECKTIME.range);
				CheckContact();
				break;
			case EM_ENEMYSTATE.collider:
				if(Time.time >= stateEndTime) ChangeState(EM_ENEMYSTATE.trace, 0);
				break;
		}
		bCanHurt = state == EM_ENEMYSTATE.trace && !IsConfusedBehavior((int)Get_RoleBehaviorType());
	}

	public virtual void ChangeState(EM_ENEMYSTATE newState, float time)
	{
		state = newState;
		stateEndTime = Time.time + time;
		myanimation.Play(0, newState == EM_ENEMYSTATE.trace ? name_animation.move : name_animation.wait);
	}

	public virtual void onAnimationEnd(int index, string clip_name)
	{
		if(state == EM_ENEMYSTATE.trace) myanimation.Play(0, name_animation.move);
		else if(state != EM_ENEMYSTATE.die) myanimation.Play(0, name_animation.wait);
	}

	// Moves on: turning towards the target once the trace delay is over (if it follows targets), straight on
	// when charging, not at all when frozen; at the edge of the map it turns back if it can.
	public virtual void Trace()
	{
		if(!target) Set_Target(Get_NewTarget());

		EM_SKILL_BEHAVIOR behavior = Get_RoleBehaviorType();
		if(IsConfusedBehavior((int)behavior)) return;
		bool charge = IsChargeBehavior(behavior);

		if(target && !charge && Time.time >= traceTime && (enemyinfo.focus || behavior == EM_SKILL_BEHAVIOR.FollowTarget))
		{
			Vector3 to = target.cacheTransform.position - cacheTransform.position;
			to.y = 0;
			if(to.sqrMagnitude > 0.0001f)
			{
				to.Normalize();
				if(behavior == EM_SKILL_BEHAVIOR.reversedir) to = -to;
				Vector3 turn = Vector3.Lerp(dir, to, enemyinfo.trace_rate * Time.deltaTime);
				dir = (turn.sqrMagnitude > 0.0001f) ? turn.normalized : to;
			}
		}

		float speed = charge ? info_now.speed_run : info_now.speed_move;
		Vector3 pos = cacheTransform.position + dir * speed * Time.deltaTime;
		Vector3 corrected = MapInfo.self.CorrectPosInMap(pos, Get_Radius());
		if(enemyinfo.canBack)
		{
			if(corrected.x != pos.x) dir.x = -dir.x;
			if(corrected.z != pos.z) dir.z = -dir.z;
		}
		cacheTransform.position = corrected;
		Face();
	}

	// showtype 1 faces the target (or the way it goes), 0 faces right.
	public virtual void Face()
	{
		if(enemyinfo.showtype == 1)
		{
			Vector3 look = (target) ? target.cacheTransform.position - cacheTransform.position : dir;
			look.y = 0;
			if(look.sqrMagnitude > 0.0001f) cacheTransform.LookAt(cacheTransform.position + look);
		}
		else cacheTransform.eulerAngles = new Vector3(0, 90, 0);
	}

	// Running into the hero or a decoy hurts it (one heart), and the enemy stops a moment.
	public virtual void CheckContact()
	{
		if(!bCanHurt) return;
		for(int i=0; i<DummyAI.list.Count; i++)
		{
			BaseAI role = DummyAI.list[i];
			if(!role || !role.enabled) continue;
			Vector3 d = role.cacheTransform.position - cacheTransform.position;
			d.y = 0;
			float reach = Get_Radius() + role.Get_Radius();
			if(d.sqrMagnitude > reach * reach) continue;

			role.ProcessHp(0, -1, 0, string.Empty, cacheTransform, null);
			ChangeState(EM_ENEMYSTATE.collider, bumpStopTime);
			break;
		}
	}

	public virtual bool IsChargeBehavior(EM_SKILL_BEHAVIOR behavior)
	{
		switch(behavior)
		{
			case EM_SKILL_BEHAVIOR.dash:
			case EM_SKILL_BEHAVIOR.slimejump:
			case EM_SKILL_BEHAVIOR.orcjump:
			case EM_SKILL_BEHAVIOR.orcdash:
			case EM_SKILL_BEHAVIOR.skeletondash:
			case EM_SKILL_BEHAVIOR.mummydash:
			case EM_SKILL_BEHAVIOR.jump:
			case EM_SKILL_BEHAVIOR.dashBoarLeft:
			case EM_SKILL_BEHAVIOR.dashBoarRight:
			case EM_SKILL_BEHAVIOR.dashBoarJump:
			case EM_SKILL_BEHAVIOR.dashScorpion:
			case EM_SKILL_BEHAVIOR.dashPumpkin:
			case EM_SKILL_BEHAVIOR.dashBoarNoAxe:
			case EM_SKILL_BEHAVIOR.jumpBoarNoAxe:
			case EM_SKILL_BEHAVIOR.jumpBoarContinue:
			case EM_SKILL_BEHAVIOR.dashBugMother:
				return true;
		}
		return false;
	}

	// A charge sets off straight at the target.
	public override void Set_RoleBehavior(int type, float time, bool fromOther)
	{
		base.Set_RoleBehavior(type, time, fromOther);
		if(Get_RoleBehaviorType() != (EM_SKILL_BEHAVIOR)type || !IsChargeBehavior((EM_SKILL_BEHAVIOR)type) || !target) return;
		Vector3 to = target.cacheTransform.position - cacheTransform.position;
		to.y = 0;
		if(to.sqrMagnitude > 0.0001f) dir = to.normalized;
	}

	//-------- TotalAI: when each row's time comes, one of its actions (by probability) is put on as a behaviour

	public virtual void CheckAI(EM_ENEMYAI_CHECKTIME when)
	{
		for(int i=0; i<list_ai.Count; i++)
		{
			AIINFO ai = list_ai[i];
			if(ai.check_time != (int)when || Time.time < list_aiTime[i]) continue;
			if(when == EM_ENEMYAI_CHECKTIME.range)
			{
				if(!target) continue;
				Vector3 d = target.cacheTransform.position - cacheTransform.position;
				d.y = 0;
				if(!CheckTerm(ai.terminfo[0], d.magnitude)) continue;
			}
			list_aiTime[i] = Time.time + ((when == EM_ENEMYAI_CHECKTIME.sec) ? ai.time_value : ai.cd);
			DoAction(ai);
		}
	}

	public virtual bool CheckTerm(AITERMINFO term, float value)
	{
		switch(term.symbol)
		{
			case 0: return value > term.decide_value;
			case 1: return value < term.decide_value;
		}
		return Mathf.Approximately(value, term.decide_value);
	}

	public virtual void DoAction(AIINFO ai)
	{
		int roll = Random.Range(0, 100);
		int sum = 0;
		for(int i=0; i<ai.list_action.Count; i++)
		{
			sum += ai.list_action[i].probability;
			if(roll < sum)
			{
				Set_RoleBehavior(ai.list_action[i].action, ai.list_action[i].cd, false);
				return;
			}
		}
	}

	//-------- hurt and death

	// A hit takes hp from the area (not while invincible), shows on the HUD, knocks the enemy back and stops it;
	// a broken area falls off; no hp left in area 0 is death.
	public override void ProcessHp(int area, float value, int type, string from, Transform attacker, Transform bullet)
	{
		if(state == EM_ENEMYSTATE.die) return;
		if(value < 0 && Get_RoleBehaviorType() == EM_SKILL_BEHAVIOR.invincible) return;

		ROLEAREAINFO info = info_now.list_areainfo[area];
		int before = info.hp;
		info.hp = Mathf.Clamp((int)(info.hp + value), 0, info_org.list_areainfo[area].hp);
		if(value >= 0) return;

		AddProgress(before - info.hp);
		GamePlay.self.SetHpFill(Get_HpRate());
		CreateEffect(0, info.effect_hurt, false, list_area[area].transform);

		if(info_now.list_areainfo[0].hp <= 0)
		{
			Die(type, bullet, true);
			return;
		}
		if(area > 0 && info.hp <= 0) BreakArea(area);

		Vector3 from_pos = (bullet) ? bullet.position : (attacker) ? attacker.position : cacheTransform.position;
		Vector3 away = cacheTransform.position - from_pos;
		away.y = 0;
		away.Normalize();
		int mass = Mathf.Max(1, info_now.list_areainfo[0].mass);
		Vector3 pos = cacheTransform.position + away * repel * (100 + repelValue) / 100f * 10f / mass;
		cacheTransform.position = MapInfo.self.CorrectPosInMap(pos, Get_Radius());

		if(state == EM_ENEMYSTATE.trace || state == EM_ENEMYSTATE.collider)
			ChangeState(EM_ENEMYSTATE.collider, hurtStopTime * (100 + idiotScale) / 100f);
		CheckAI(EM_ENEMYAI_CHECKTIME.self_hurt);
	}

	public virtual float Get_HpRate()
	{
		int now = 0;
		int org = 0;
		for(int i=0; i<info_now.list_areainfo.Count; i++)
		{
			now += info_now.list_areainfo[i].hp;
			org += info_org.list_areainfo[i].hp;
		}
		return (org > 0) ? (float)now / org : 0f;
	}

	// The HUD's bar counts the hp taken from the kings on a king stage, else from the soldiers and sergeants.
	public virtual void AddProgress(int amount)
	{
		if(amount <= 0 || createinfo == null || !createinfo.isOnWaveList) return;
		if(EnemyList.isKingStage != (enemyClass == EnemyList.King)) return;
		GamePlay.self.SetProgress(amount);
	}

	public virtual void BreakArea(int area)
	{
		ROLEAREAINFO info = info_now.list_areainfo[area];
		CreateEffect(0, info.effect_die, false, list_area[area].transform);
		if(info.dieSound.Length > 1) SoundPlay.PlayOnce(0, info.dieSound);
		if(list_area[area].gameObject != gameObject) list_area[area].gameObject.SetActive(false);
	}

	// Death: by the hero (byPlayer) it counts, gives the rest of its hp to the progress, drops its loot and
	// may fire the killing bullet again or call a summon; then the die effect and sound, and it goes
	// (squashed ones flatten and sink first).
	public virtual void Die(int type, Transform bullet, bool byPlayer)
	{
		state = EM_ENEMYSTATE.die;
		bCanHurt = false;
		ally2.Remove(this);
		if(enemyClass >= 0) EnemyList.RemoveEnemyAI(enemyClass, this);

		if(byPlayer)
		{
			int rest = 0;
			for(int i=0; i<info_now.list_areainfo.Count; i++)
			{
				rest += info_now.list_areainfo[i].hp;
				info_now.list_areainfo[i].hp = 0;
			}
			AddProgress(rest);

			GamePlay.self.totalKill++;
			if(enemyClass == EnemyList.King) GamePlay.self.bossKill++;

			DropLoot();
			BulletDie(bullet);
			SummonWhenDie();
		}

		ROLEAREAINFO info = info_now.list_areainfo[0];
		CreateEffect(0, info.effect_die, false, cacheTransform);
		if(info.dieSound.Length > 1) SoundPlay.PlayOnce(0, info.dieSound);

		if(type == (int)EM_DIETYPE.squash)
		{
			RoleDie_Squash squash = (RoleDie_Squash)gameObject.AddComponent(typeof(RoleDie_Squash));
			squash.Init(list_area[0]);
			Destroy(gameObject, 4f);
		}
		else Destroy(gameObject);
	}

	public virtual void DropLoot()
	{
		if(createinfo == null || createinfo.lootInfo == null) return;
		foreach(KeyValuePair<int, int[]> kv in createinfo.lootInfo.loot)
			NewManagerStage.self.CreateLootObject(kv.Key.ToString(), kv.Key, kv.Value[1], kv.Value[0], cacheTransform.position);
	}

	public virtual void BulletDie(Transform bullet)
	{
		if(bulletDieRate <= 0 || bullet == null) return;
		BulletAI killer = (BulletAI)bullet.GetComponent(typeof(BulletAI));
		if(!killer || Random.Range(0, 100) >= bulletDieRate) return;

		cBulletNeed need = killer.bulletneed.Clone();
		need.atk_power = need.atk_power * bulletDiePower / 100;
		need.isCopy = false;
		for(int i=0; i<bulletDieCount; i++)
		{
			BulletAI b = ManagerBullet.Create(killer.info.id, cacheTransform.position, need, killer.shooter, null, null);
			if(b == null) continue;
			if(bulletDieType == 1) b.SetDirection(Vector3.zero);
			else b.SetDirection(Quaternion.Euler(0, 360f * i / bulletDieCount, 0) * killer.Get_Direction());
		}
	}

	public virtual void SummonWhenDie()
	{
		if(summonWhenDieRate <= 0 || Random.Range(0, 100) >= summonWhenDieRate) return;
		GameObject go = GameAssetLoad.LoadRole(RoleCreate.GetRoleAssetName("call", summonWhenDieName));
		if(go == null) return;
		go.transform.position = cacheTransform.position;
		NewSummonAI comp = (NewSummonAI)go.GetComponent(typeof(NewSummonAI));
		if(comp) comp.SetAtkRate(comp.atkBlank, true);
	}

	public virtual void OnDestroy()
	{
		ally2.Remove(this);
	}
}
