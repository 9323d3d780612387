using UnityEngine;
using System.Collections.Generic;

// One bullet, driven by its BulletData row: it goes the shooter's way (turned by shiftAngle) at move_speed,
// speeding up (AccMove), standing (Static) or homing; staying with the shooter ("mine") or turning with it
// ("ctrl"); it lives existtime seconds and goes move_dis at most. It hits the enemies that come within its
// size (no physics here: the distance is tested each frame), each once: collide_type 0 stops at the hit
// unless penetration is left, 1 goes through all, 2 hits only at the first touch. A hit takes the shooter's
// power (Get_Damage) from the area hit and puts the row's skills' behaviours and hit effects on it; its
// emitters fire more bullets when it is made, hits or ends (notice_type); it shows effect_die at its end.
[System.Serializable]
public class BulletAI : MonoBehaviour
{
	public BULLETINFO info;
	public cBulletNeed bulletneed;
	public Transform shooter;
	public Transform target;
	public Transform cacheTransform;

	// when an emitter goes off (EMITTERINFO.notice_type)
	public const int EMITTER_LAUNCH = 0;
	public const int EMITTER_HIT = 2;
	public const int EMITTER_DIE = 3;

	private BaseAI shooterAI;
	private Vector3 dir = Vector3.forward;
	private Vector3 followOffset;
	private float speed;
	private float existTime;
	private float startTime;
	private float moveDis;
	private int penetration;
	private int emitterCount;
	private bool bDetect = true;
	private bool bDie;
	private List<BaseAI> list_hit = new List<BaseAI>();
	private MyAudio myaudio;

	public virtual void Awake()
	{
		cacheTransform = transform;
	}

	public virtual void Init(BULLETINFO info, cBulletNeed need, Transform shooter, Transform target, BulletAI parent)
	{
		this.info = info;
		bulletneed = need.Clone();
		this.shooter = shooter;
		this.target = target;

		list_hit = new List<BaseAI>();
		existTime = info.existtime;
		startTime = Time.time;
		penetration = info.penetration;
		speed = info.move_speed;

		if(parent != null) dir = parent.Get_Direction();
		else if(shooter) dir = shooter.forward;
		dir.y = 0;
		dir = Quaternion.Euler(0, info.shiftAngle, 0) * dir.normalized;

		if(shooter)
		{
			followOffset = cacheTransform.position - shooter.position;
			shooterAI = (BaseAI)shooter.GetComponent(typeof(BaseAI));
		}
		if(shooterAI) shooterAI.list_bullet.Add(this);
		if(info.move_type == 10 && target) cacheTransform.position = target.position;
		if(info.size > 0) cacheTransform.localScale = cacheTransform.localScale * info.size;
		Face();

		if(info.sound_name.Length > 1)
			myaudio = info.sound_loop ? SoundPlay.PlayLoop(0, info.sound_name) : SoundPlay.PlayOnce(0, info.sound_name);

		// skills on the shooter itself
		for(int i=0; i<info.skill_id.Length; i++)
		{
			BULLETSKILLINFO skill = Get_Skill(i);
			if(skill == null || skill.target_type != (int)EM_SKILL_TARGET.shooter || !shooterAI) continue;
			ApplySkill(shooterAI, skill, false);
			shooterAI.CreateEffect(0, skill.effect_continue, false);
		}

		CreateEmitter(EMITTER_LAUNCH);
	}

	public virtual BULLETSKILLINFO Get_Skill(int index)
	{
		if(info.skill_id[index] <= 0) return null;
		return BULLETSKILLINFO.GetData(info.skill_id[index]);
	}

	public virtual void AddExistTimeRate(float rate)
	{
		existTime *= rate;
	}

	public virtual Vector3 Get_Direction()
	{
		return dir;
	}

	// A zero direction leaves the bullet where it is.
	public virtual void SetDirection(Vector3 direction)
	{
		direction.y = 0;
		dir = direction.normalized;
		Face();
	}

	public virtual float Get_Radius()
	{
		return info.size * 0.5f;
	}

	public virtual bool IsFollowShooter()
	{
		return info.move_follow == "mine" || info.move_follow == "ctrl";
	}

	public virtual void Update()
	{
		if(bDie) return;
		Move();
		if(bDie) return;
		HitCheck();
		if(bDie) return;
		if((existTime > 0 && Time.time - startTime >= existTime) || (info.move_dis > 0 && moveDis >= info.move_dis))
			Die();
	}

	public virtual void Move()
	{
		switch(info.move_follow)
		{
			case "mine":
				if(!shooter) break;
				cacheTransform.position = shooter.position + followOffset;
				dir = shooter.forward;
				dir.y = 0;
				dir.Normalize();
				Face();
				return;
			case "ctrl":
				if(!shooter) break;
				dir = shooter.forward;
				dir.y = 0;
				dir.Normalize();
				break;
			case "target":
				if(target) TurnTo(target.position);
				break;
		}
		if(info.move_type == 7)
		{
			BaseAI closest = EnemyAI.FindClosest(cacheTransform.position, float.MaxValue);
			if(closest) TurnTo(closest.cacheTransform.position);
		}

		if(info.move_type == 0 || info.move_type == 6 || info.move_type == 10 || dir == Vector3.zero)
		{
			Face();
			return;
		}
		if(info.move_type == 1) speed += info.move_speed * Time.deltaTime;

		Vector3 step = dir * speed * Time.deltaTime;
		Vector3 pos = cacheTransform.position + step;
		moveDis += step.magnitude;
		cacheTransform.position = pos;
		Face();

		if(MapInfo.self && MapInfo.self.CorrectPosInMap(pos, 0) != pos) Die();
	}

	public virtual void TurnTo(Vector3 pos)
	{
		Vector3 to = pos - cacheTransform.position;
		to.y = 0;
		if(to.sqrMagnitude > 0.0001f) dir = to.normalized;
	}

	public virtual void Face()
	{
		if(info.look_camera && Global.TheCamera)
			cacheTransform.LookAt(Global.TheCamera.transform.position);
		else if(dir != Vector3.zero)
			cacheTransform.LookAt(cacheTransform.position + dir);
		if(info.rotate_type == 4)
			cacheTransform.Rotate(0, info.rotateSpeed * (Time.time - startTime), 0);
	}

	public virtual void HitCheck()
	{
		if(!bDetect) return;
		EnemyAI[] list = EnemyAI.ally2.ToArray();
		for(int i=0; i<list.Length; i++)
		{
			EnemyAI enemy = list[i];
			if(!enemy || !enemy.CanBeHit() || list_hit.Contains(enemy)) continue;
			int area = enemy.Get_HitArea(cacheTransform.position, Get_Radius());
			if(area < 0) continue;

			list_hit.Add(enemy);
			Hit(enemy, area);

			if(info.collide_type == 2)
			{
				bDetect = false;
				return;
			}
			if(info.collide_type == 0)
			{
				if(penetration == 0)
				{
					Die();
					return;
				}
				if(penetration > 0) penetration--;
			}
		}
	}

	// The shooter's power: the weapon's power by its rate, each damage skill of the row (affect_type 0) scaling
	// it by ref_rate (plus ref_value), or, when the skill refers to the skill power (ref_type skillPower),
	// starting from the skill's power instead; by the critical scale on a critical shot.
	public virtual float Get_Damage()
	{
		float power = bulletneed.atk_power * bulletneed.wpn_power_plus;
		for(int i=0; i<info.skill_id.Length; i++)
		{
			BULLETSKILLINFO skill = Get_Skill(i);
			if(skill == null || skill.affect_type != 0) continue;
			if(skill.ref_type == (int)EM_SKILL_VALUE_TYPE.skillPower) power = bulletneed.skillPower * skill.ref_rate + skill.ref_value;
			else power = power * skill.ref_rate + skill.ref_value;
		}
		if(bulletneed.isCritical) power *= bulletneed.critical_damage_scale;
		return power;
	}

	public virtual void Hit(BaseAI role, int area)
	{
		role.ProcessHp(area, -Get_Damage(), info.effect_die_type, info.effect_die, shooter, cacheTransform);
		for(int i=0; i<info.skill_id.Length; i++)
		{
			BULLETSKILLINFO skill = Get_Skill(i);
			if(skill == null || skill.target_type == (int)EM_SKILL_TARGET.shooter) continue;
			ApplySkill(role, skill, true);
			role.CreateEffect(0, skill.effect_hit, false);
		}
		CreateEmitter(EMITTER_HIT);
	}

	// A skill on a role: its behaviour for behavior_time, and what it does to the role's hp (affect_type 5)
	// or mp (affect_type 6) by ref_value.
	public virtual void ApplySkill(BaseAI role, BULLETSKILLINFO skill, bool fromOther)
	{
		role.Set_RoleBehavior(skill.behavior_type, skill.behavior_time, fromOther);
		if(skill.affect_type == 5) role.ProcessHp(0, skill.ref_value, info.effect_die_type, info.effect_die, shooter, cacheTransform);
		else if(skill.affect_type == 6) role.ProcessMp(skill.ref_type, skill.ref_value);
	}

	// The row's emitters that go off at this moment (EMITTERINFO.notice_type): count bullets each (id_create),
	// side by side array_blank apart or fanned array_angle apart, emitter_max in the bullet's life at most.
	public virtual void CreateEmitter(int notice)
	{
		cBulletNeed need = bulletneed.Clone();
		need.isCopy = false;
		for(int i=0; i<info.emitter_id.Length; i++)
		{
			if(info.emitter_id[i] <= 0 || info.IsEmitterExclude(info.emitter_id[i])) continue;
			EMITTERINFO emitter = EMITTERINFO.GetData(info.emitter_id[i]);
			if(emitter == null || emitter.notice_type != notice) continue;

			for(int k=0; k<emitter.count; k++)
			{
				if(info.emitter_max > 0 && emitterCount >= info.emitter_max) return;
				float center = k - (emitter.count - 1) / 2f;
				Vector3 d = dir;
				Vector3 pos = cacheTransform.position;
				if(emitter.array_type == (int)EMITTERARRAYTYPE.sector) d = Quaternion.Euler(0, center * emitter.array_angle, 0) * dir;
				else pos += new Vector3(dir.z, 0, -dir.x) * center * emitter.array_blank;

				for(int j=0; j<emitter.id_create.Length; j++)
				{
					BulletAI bullet = ManagerBullet.Create(emitter.id_create[j], pos, need, shooter, target, this);
					if(bullet != null) bullet.SetDirection(d);
				}
				emitterCount++;
			}
		}
	}

	public virtual void Die()
	{
		if(bDie) return;
		bDie = true;

		CreateEmitter(EMITTER_DIE);
		if(info.effect_die.Length > 1)
		{
			EffectAI effect = (EffectAI)ManagerEffect.Self.Create(info.effect_die);
			if(effect) effect.Init(0, null, cacheTransform, false, false, false);
		}
		if(myaudio && info.sound_loop) Destroy(myaudio.gameObject);
		if(shooterAI) shooterAI.list_bullet.Remove(this);
		Destroy(gameObject);
	}
}
