using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// What every role in a stage has (the hero, the enemies, the items that stand in the field): its ROLEINFO
// as read (info_org) and as it is now (info_now, hp kept per area), its model's animations, fire points and
// effect points, its weapon and the bullets it has fired, and the behaviour (EM_SKILL_BEHAVIOR) that skills
// put on it for a time. Hits and mp changes go to the owner's calls when it has set them.
[System.Serializable]
public class BaseAI : MonoBehaviour
{
	public delegate void ProcessHpCall(int area, float value, int type, string from, Transform attacker, Transform bullet);
	public delegate void ProcessMpCall(int type, float value);
	public delegate void RoleBehaviorCall(int behavior);

	public ROLEINFO info_org = new ROLEINFO();
	public ROLEINFO info_now = new ROLEINFO();
	public int lv;

	public Transform cacheTransform;
	public MyAnimation myanimation;
	public ANIMATIONNAME name_animation = new ANIMATIONNAME();

	public WEAPONINFO weaponinfo;
	public WEAPONSKILLINFO weaponskillinfo;
	public float speed_atkrate = 1f;
	public List<BulletAI> list_bullet = new List<BulletAI>();

	public Hashtable ht_FirePoint = new Hashtable();
	public List<RoleArea> list_area = new List<RoleArea>();

	public int avoidChangeRate;			// % of behaviours from others that miss this role
	public int avoidConfusedRate;		// % of freezing, palsy and stone that miss this role
	public float reduceConfusedTime = 1f;	// freezing, palsy and stone last this much of their time

	private EM_SKILL_BEHAVIOR behavior = EM_SKILL_BEHAVIOR.none;
	private MYTIME mytime_behavior = new MYTIME();

	private ProcessHpCall processHpCall;
	private ProcessMpCall processMpCall;
	private RoleBehaviorCall roleBehaviorCall;
	private RoleBehaviorCall roleBehaviorEndCall;

	public virtual void Awake()
	{
		cacheTransform = transform;
	}

	public virtual void Update()
	{
		if(behavior != EM_SKILL_BEHAVIOR.none && mytime_behavior.CheckEnd(false) == MyTimeState.End)
			End_RoleBehavior();
	}

	public virtual void Init(int id, int lv)
	{
		this.lv = lv;
		info_org = new ROLEINFO();
		info_org.Assign(ROLEINFO.GetData(id));
		info_now = new ROLEINFO();
		info_now.Assign(info_org);
	}

	// The model's MyAnimation; a model made without one gets one over its Animations, one AnimationInfo each.
	public virtual void AnimationInit()
	{
		myanimation = (MyAnimation)GetComponentInChildren(typeof(MyAnimation));
		if(myanimation == null) myanimation = (MyAnimation)gameObject.AddComponent(typeof(MyAnimation));
		if(myanimation.List_Animationinfo.Count > 0) return;

		Animation[] animations = gameObject.GetComponentsInChildren<Animation>(true);
		for(int i=0; i<animations.Length; i++)
		{
			AnimationInfo info = new AnimationInfo();
			info.animation = animations[i];
			info.Init(myanimation.gameObject);
			myanimation.List_Animationinfo.Add(info);
		}
	}

	// One RoleArea per hp area: area 0 is the role itself, area n the model's part named "area<n>".
	public virtual void AreaInit()
	{
		list_area.Clear();
		for(int i=0; i<info_now.list_areainfo.Count; i++)
		{
			GameObject go = null;
			if(i > 0) go = Utility.Find_ChildGameObject(gameObject, "area" + i);
			if(go == null) go = gameObject;
			RoleArea area = (RoleArea)go.AddComponent(typeof(RoleArea));
			area.Init(this, i);
			list_area.Add(area);
		}
	}

	// The points bullets leave from are the role's named parts (WEAPONSKILLINFO.location names one); a part
	// that is showing goes before a hidden one of the same name (the equipped weapon before the others).
	public virtual void FirePointInit()
	{
		ht_FirePoint.Clear();
		AddFirePoints(gameObject.GetComponentsInChildren<Transform>(false));
		AddFirePoints(gameObject.GetComponentsInChildren<Transform>(true));
	}

	public virtual void AddFirePoints(Transform[] points)
	{
		for(int i=0; i<points.Length; i++)
			if(!ht_FirePoint.ContainsKey(points[i].name)) ht_FirePoint[points[i].name] = points[i].gameObject;
	}

	// The weapon's first skill gives the attack; its animation numbers give the clip names. Its model being
	// on now, its points become the fire points.
	public virtual void SetWeapon(WEAPONINFO info)
	{
		weaponinfo = info;
		weaponskillinfo = WEAPONSKILLINFO.GetData(info.list_skill[0]);
		name_animation.atk = "atk" + weaponskillinfo.animation.ToString("00");
		name_animation.move = "move" + info.animation_move.ToString("00");
		name_animation.run = "run" + info.animation_run.ToString("00");
		name_animation.wait = "wait" + info.animation_wait.ToString("00");
		FirePointInit();
	}

	public virtual cBulletNeed Get_BulletNeed()
	{
		cBulletNeed need = new cBulletNeed();
		need.shooter = this;
		return need;
	}

	// Ends the bullets that stay with the shooter while it fires (those following it or its control).
	public virtual void DestroyBullet()
	{
		BulletAI[] bullets = list_bullet.ToArray();
		for(int i=0; i<bullets.Length; i++)
			if(bullets[i] && bullets[i].IsFollowShooter()) bullets[i].Die();
	}

	public virtual float Get_Radius()
	{
		return info_now.size * 0.5f;
	}

	// The unbroken area nearest to a point that comes within range of it, or -1.
	public virtual int Get_HitArea(Vector3 pos, float range)
	{
		int ret = -1;
		float min = 0;
		for(int i=0; i<list_area.Count; i++)
		{
			if(list_area[i] == null || list_area[i].IsBroken() || !list_area[i].IsHit(pos, range)) continue;
			Vector3 d = list_area[i].transform.position - pos;
			d.y = 0;
			if(ret < 0 || d.sqrMagnitude < min)
			{
				ret = i;
				min = d.sqrMagnitude;
			}
		}
		return ret;
	}

	//-------- hp and mp

	public virtual void Set_ProcessHpCall(ProcessHpCall call)
	{
		processHpCall = call;
	}

	public virtual void Set_ProcessMpCall(ProcessMpCall call)
	{
		processMpCall = call;
	}

	// A hit (value < 0) or a cure (value > 0) on an area; type and from are the die type and die effect of
	// what hit it. The owner's call takes it when set; else the area's hp simply changes.
	public virtual void ProcessHp(int area, float value, int type, string from, Transform attacker, Transform bullet)
	{
		if(processHpCall != null)
		{
			processHpCall(area, value, type, from, attacker, bullet);
			return;
		}
		ROLEAREAINFO info = info_now.list_areainfo[area];
		info.hp = Mathf.Clamp((int)(info.hp + value), 0, info_org.list_areainfo[area].hp);
	}

	public virtual void ProcessMp(int type, float value)
	{
		if(processMpCall != null) processMpCall(type, value);
	}

	//-------- behaviour

	public virtual void Set_RoleBehaviorCall(RoleBehaviorCall call)
	{
		roleBehaviorCall = call;
	}

	public virtual void Set_RoleBehaviorEndCall(RoleBehaviorCall call)
	{
		roleBehaviorEndCall = call;
	}

	public virtual EM_SKILL_BEHAVIOR Get_RoleBehaviorType()
	{
		return behavior;
	}

	public virtual bool IsConfusedBehavior(int type)
	{
		return type == (int)EM_SKILL_BEHAVIOR.freeze || type == (int)EM_SKILL_BEHAVIOR.palsy || type == (int)EM_SKILL_BEHAVIOR.stone;
	}

	// Puts a behaviour on the role for a time (the one it had ends first); one put by others may miss.
	public virtual void Set_RoleBehavior(int type, float time, bool fromOther)
	{
		if(type == (int)EM_SKILL_BEHAVIOR.none) return;
		if(fromOther)
		{
			if(avoidChangeRate > 0 && Random.Range(0, 100) < avoidChangeRate) return;
			if(IsConfusedBehavior(type))
			{
				if(avoidConfusedRate > 0 && Random.Range(0, 100) < avoidConfusedRate) return;
				time *= reduceConfusedTime;
			}
		}
		if(behavior != EM_SKILL_BEHAVIOR.none) End_RoleBehavior();

		behavior = (EM_SKILL_BEHAVIOR)type;
		mytime_behavior.Set_Block(time);
		mytime_behavior.Start();
		if(roleBehaviorCall != null) roleBehaviorCall(type);
	}

	public virtual void End_RoleBehavior()
	{
		int type = (int)behavior;
		behavior = EM_SKILL_BEHAVIOR.none;
		if(roleBehaviorEndCall != null) roleBehaviorEndCall(type);
	}

	public virtual void ForceEndRB()
	{
		if(behavior != EM_SKILL_BEHAVIOR.none) End_RoleBehavior();
	}

	//-------- effects

	// The point named name in the model of the index-th animation (else in the whole role); the role when none.
	public virtual GameObject Get_EffectPos(int index, string name)
	{
		GameObject root = gameObject;
		if(myanimation != null && index < myanimation.List_Animationinfo.Count && myanimation.List_Animationinfo[index].animation != null)
			root = myanimation.List_Animationinfo[index].animation.gameObject;
		GameObject go = Utility.Find_ChildGameObject(root, name);
		if(go == null && root != gameObject) go = Utility.Find_ChildGameObject(gameObject, name);
		if(go == null) go = gameObject;
		return go;
	}

	public virtual EffectAI CreateEffect(int index, string name, bool bLoop)
	{
		return CreateEffect(index, name, bLoop, null);
	}

	// An effect of the EffectData table on this role: at its point (or at loc), following and turning with
	// it as the table says; a looping effect with no row follows the role.
	public virtual EffectAI CreateEffect(int index, string name, bool bLoop, Transform loc)
	{
		if(name == null || name.Length <= 1) return null;

		EffectAI effect = (EffectAI)ManagerEffect.Self.Create(name);
		if(effect == null) return null;

		int id = 0;
		int.TryParse(name, out id);
		EFFECTINFO info = EFFECTINFO.GetData(id);
		bool bFollow = (info != null) ? info.follow : bLoop;
		bool bRotate = (info != null) ? info.rotate : false;
		if(loc == null) loc = (info != null) ? Get_EffectPos(index, info.pos).transform : cacheTransform;

		effect.Init(id, this, loc, bLoop, bFollow, bRotate);
		return effect;
	}
}
