using UnityEngine;

// An item put in the field (CreateShopItem): it lasts its cool down time, then tells its object
// (onContinueEnd) so that the item goes; a decoy (DummyAI) keeps the enemies' eyes for the same time.
[System.Serializable]
public class ShopItemAI : MonoBehaviour
{
	public SHOPITEMINFO info;
	public MYTIME mytime_continue = new MYTIME();

	public virtual void Init(SHOPITEMINFO info)
	{
		this.info = info;
		Init((int)info.cd);
	}

	public virtual void Init(int cd)
	{
		mytime_continue.Set_Block(cd);
		mytime_continue.Start();

		DummyAI dummy = (DummyAI)GetComponent(typeof(DummyAI));
		if(dummy) dummy.timeContinue.Set_Block(cd);
	}

	public virtual void Update()
	{
		if(mytime_continue.CheckEnd(false) == MyTimeState.End)
			gameObject.SendMessage("onContinueEnd", SendMessageOptions.DontRequireReceiver);
	}
}
