using UnityEngine;

// A role the hero calls (the ancient at one heart, or what a dying enemy leaves by a trait): every atkBlank
// seconds it fires its bullet, with the hero's power, at the nearest enemy in range; a summon with a limited
// time goes after existTime seconds.
[System.Serializable]
public class NewSummonAI : MonoBehaviour
{
	public int id_bullet;
	public float atkBlank = 1f;
	public float atkRange = 64f;		// square distance, as EnemyAI.FindClosest takes it
	public float existTime = 10f;

	private bool bLimitTime;
	private float nextAtkTime;
	private float endTime;

	// Fires every blank seconds from now on; with bLimitTime it goes existTime seconds from now.
	public virtual void SetAtkRate(float blank, bool bLimitTime)
	{
		atkBlank = blank;
		this.bLimitTime = bLimitTime;
		nextAtkTime = Time.time + atkBlank;
		endTime = Time.time + existTime;
	}

	public virtual void Update()
	{
		if(bLimitTime && Time.time >= endTime)
		{
			Destroy(gameObject);
			return;
		}
		if(Time.time < nextAtkTime || !PlayerAI.self || id_bullet <= 0) return;

		BaseAI enemy = EnemyAI.FindClosest(transform.position, atkRange);
		if(!enemy) return;
		nextAtkTime = Time.time + atkBlank;
		Vector3 look = enemy.cacheTransform.position - transform.position;
		look.y = 0;
		if(look.sqrMagnitude > 0.0001f) transform.rotation = Quaternion.LookRotation(look);
		ManagerBullet.Create(id_bullet, transform.position, PlayerAI.self.Get_BulletNeed(), transform, enemy.cacheTransform, null);
	}
}
