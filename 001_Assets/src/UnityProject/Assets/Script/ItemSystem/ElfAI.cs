using UnityEngine;

// The helpful pet (item 1001): it rides on the hero and fires at the nearest enemy as a summon does, until its
// time is over (ShopItemAI) or the hero falls.
[System.Serializable]
public class ElfAI : NewSummonAI
{
	[System.NonSerialized]
	public static ElfAI self;

	public virtual void Awake()
	{
		self = this;
	}

	public virtual void Start()
	{
		SetAtkRate(atkBlank, false);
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
