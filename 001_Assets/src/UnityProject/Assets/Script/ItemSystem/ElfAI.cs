using UnityEngine;

// The helpful pet (item 1001): it rides on the hero and every atkBlank seconds fires its bullet, with the
// hero's power, at the nearest enemy in range, until its time is over (ShopItemAI) or the hero falls.
[System.Serializable]
public class ElfAI : MonoBehaviour
{
	[System.NonSerialized]
	public static ElfAI self;

	public int id_bullet;
	public float atkBlank = 1f;
	public float atkRange = 64f;		// square distance, as EnemyAI.FindClosest takes it

	private float nextAtkTime;

	public virtual void Awake()
	{
		self = this;
	}

	public virtual void Start()
	{
		nextAtkTime = Time.time + atkBlank;
	}

	public virtual void Update()
	{
		if(Time.time < nextAtkTime || !PlayerAI.self || id_bullet <= 0) return;

		BaseAI enemy = EnemyAI.FindClosest(transform.position, atkRange);
		if(!enemy) return;
		nextAtkTime = Time.time + atkBlank;
		Vector3 look = enemy.cacheTransform.position - transform.position;
		look.y = 0;
		if(look.sqrMagnitude > 0.0001f) transform.rotation = Quaternion.LookRotation(look);
		ManagerBullet.Create(id_bullet, transform.position, PlayerAI.self.Get_BulletNeed(), transform, enemy.cacheTransform, null);
	}

	// Its time is over: it leaves.
	public virtual void onContinueEnd()
	{
		if(self == this) self = null;
		Destroy(gameObject);
	}

	public virtual void OnDestroy()
	{
		if(self == this) self = null;
	}
}
