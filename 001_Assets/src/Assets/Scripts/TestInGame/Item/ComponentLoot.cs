/*
 * Implements a pickup that runs two timers while idle: the disappear timer destroys the object,
 * and until then the end of the twinkle timer adds a TwinkleObj. Start also attaches a
 * CheckOutCamera, fed with a small icon built from hintName. Once SetTrace supplies a target,
 * Update stops checking the timers and calls Trace every frame instead.
 */
using UnityEngine;

[System.Serializable]
[AddComponentMenu("Fantashooting/Item/ComponentLoot")]
public class ComponentLoot : MonoBehaviour
{
	public LootType type = LootType.stoneAtk;
	public TwinkleObj twinkle;
	public int id;
	public int count;
	public string hintName;

	public MYTIME mytimeDisappear = new MYTIME();
	public MYTIME mytimeTwinkle = new MYTIME();

	public Transform cacheTransform;

	public bool isTrace = false;
	public float tarceSpeed = 1.5f;
	public BoxCollider outCollider;
	Transform target;

	public virtual void Awake()
	{
		cacheTransform = transform;
	}

	public virtual void Start()
	{
		mytimeDisappear.Start();
		mytimeTwinkle.Start();

		CheckOutCamera check = (CheckOutCamera)gameObject.AddComponent(typeof(CheckOutCamera));
		check.Init(Global.TheCamera, NewManagerStage.self.CreateSmallIcon(hintName), 0f);
	}

	public virtual void Update()
	{
		if(isTrace == false)
		{
			if(mytimeDisappear.CheckEnd(false) == MyTimeState.End) Destroy(gameObject);
			else if(mytimeTwinkle.CheckEnd(false) == MyTimeState.End)
				twinkle = (TwinkleObj)gameObject.AddComponent(typeof(TwinkleObj));
		}
		else Trace();
	}

	public virtual void Trace()
	{
		Vector3 dirForceNormal = Vector3.zero;
		if (target) dirForceNormal = target.position - cacheTransform.position;
		// The height offset is zeroed so the steering stays horizontal; with no target the offset
		// stays zero and only the forward term remains, so the item keeps moving straight ahead.
		dirForceNormal.y = 0 ;
		float modifyRate = 0.1f; 
		// Blends 10% of the current facing with 90% of the raw offset; e.g. forward (0,0,1) and
		// target offset (10,0,0) give (9,0,0.1), so a distant target almost fully decides the
		// heading.
		Vector3 appendVec = cacheTransform.forward * modifyRate + dirForceNormal * (1-modifyRate);
		Vector3 lookTargetPoint = cacheTransform.position + appendVec;
		cacheTransform.LookAt(lookTargetPoint);
		// Normalizing makes the step tarceSpeed units per second whatever the distance to the
		// target.
		cacheTransform.position = cacheTransform.position + appendVec.normalized * tarceSpeed * Time.deltaTime;
	}

	public virtual void SetTrace(Transform target)
	{
		isTrace = true;
		this.target = target;
		// Stops the twinkle behaviour and sets the object active again, so it is visible while it
		// travels to the target.
		if (twinkle)
		{
			twinkle.enabled = false;
			gameObject.SetActive(true);
		}
	}

	public virtual void Main(){}
}
