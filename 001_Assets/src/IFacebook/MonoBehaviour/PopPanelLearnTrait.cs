using UnityEngine;
using Boo.Lang.Runtime;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class PopPanelLearnTrait : BasePopPanel
{
	public UILabel label_notice;

	public UIDraggablePanel uiDP;

	public UITable uiTable;

	public UITweener[] tween_visible;

	public List<ComTrait> listCom;

	private int mPreCharacter;

	private TraitInfo mPreTraitInfo;

	private bool isFirst;

	[NonSerialized]
	public static PopPanelLearnTrait self;

	public PopPanelLearnTrait()
	{
		listCom = new List<ComTrait>();
		mPreCharacter = -1;
		mPreTraitInfo = new TraitInfo();
		isFirst = true;
	}

	public override void Awake()
	{
		base.Awake();
		self = this;
		label_notice.text = MyTips.GetTip(1016);
	}

	private ComTrait CreateCom(Transform parent)
	{
		GameObject gameObject = GameAssetLoad.LoadUI("ComTrait", false);
		Transform transform = gameObject.transform;
		transform.parent = parent;
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		ComTrait componentInChildren = gameObject.GetComponent<ComTrait>();
		componentInChildren.dpc.draggablePanel = uiDP;
		return componentInChildren;
	}

	public virtual void UpdateUI(int slot, int lv, int trait)
	{
		TableTraitOpen data = TableTraitOpen.GetData(MemberProfile.useCharacter);
		int commonTraitSlot = data.GetCommonTraitSlot(slot);
		labelSub.text = RuntimeServices.op_Addition(MyTips.GetTip(5013), commonTraitSlot + 1);
		int num = 0;
		if (MemberProfile.useCharacter == mPreCharacter)
		{
			if (slot == mPreTraitInfo.index)
			{
				if (mPreTraitInfo.trait != 0)
				{
					return;
				}
				if (trait == 0 && mPreTraitInfo.lv == lv)
				{
					return;
				}
			}
			else if (mPreTraitInfo.trait > 0 && trait > 0 && mPreTraitInfo.lv == lv)
			{
				num = 1;
			}
		}
		mPreCharacter = MemberProfile.useCharacter;
		mPreTraitInfo.trait = trait;
		mPreTraitInfo.index = slot;
		mPreTraitInfo.lv = lv;
		switch (num)
		{
		case 0:
			UpdateAll(trait, lv);
			break;
		case 1:
			UpdateLearnTrait(trait, lv);
			break;
		}
		if (!isFirst)
		{
			uiDP.ResetPosition();
		}
		else
		{
			isFirst = false;
		}
	}

	public virtual void UpdateAll(int trait, int lv)
	{
		List<int> notLearn = PlayerTrait.GetNotLearn(MemberProfile.useCharacter);
		int num = notLearn.Count - listCom.Count;
		int num2;
		if (trait > 0)
		{
			num++;
		}
		if (num < 0)
		{
			for (num2 = listCom.Count - 1; num2 >= listCom.Count + num; num2--)
			{
				((Component)listCom[num2]).gameObject.SetActive(false);
			}
			num = listCom.Count + num;
		}
		else if (num > 0)
		{
			for (num2 = 0; num2 < num; num2++)
			{
				listCom.Add(CreateCom(((Component)uiTable).transform));
			}
			num = listCom.Count;
		}
		else
		{
			num = listCom.Count;
		}
		int num3 = UpdateLearnTrait(trait, lv);
		bool notUnlockTrait = num3 == 0;
		for (num2 = num3; num2 < num; num2++)
		{
			listCom[num2].UpdateUI(notLearn[num2 - num3], lv, notUnlockTrait, false);
			((UnityEngine.Object)((Component)listCom[num2]).gameObject).name = RuntimeServices.op_Addition("TraitCommon#", num2.ToString("00"));
			((Component)listCom[num2]).gameObject.SetActive(true);
		}
		uiTable.repositionNow = true;
	}

	public virtual int UpdateLearnTrait(int trait, int lv)
	{
		int result;
		if (trait <= 0)
		{
			result = 0;
		}
		else
		{
			listCom[0].UpdateUI(trait, lv, false, true);
			((UnityEngine.Object)((Component)listCom[0]).gameObject).name = "TraitCommon#00";
			result = 1;
		}
		return result;
	}

	public virtual void LearnTrait(int trait)
	{
		OnClose((GameObject)null);
		NotificationServer(trait);
		PopPanelPrepare.self.LearnTraitFinished(trait, mPreTraitInfo.index, mPreTraitInfo.lv);
	}

	public virtual void NotificationServer(int trait)
	{
		if (MyGameSetting.isOnline)
		{
			Hashtable hashtable = new Hashtable();
			Hashtable hashtable2 = new Hashtable();
			hashtable.Add("token", MemberProfile.token);
			hashtable2.Add("role_f_id", MemberProfile.useCharacter);
			hashtable2.Add("skill_f_id", trait);
			hashtable2.Add("grid", mPreTraitInfo.index);
			hashtable.Add("data", hashtable2);
			ServerCommunicate.CreateCommunicate("TraitLearn", ServerCommunicate.URL.TraitLearn, hashtable, new ServerCommunicate.OnReceive[] { OnReceive });
		}
	}

	public virtual void OnReceive(string data)
	{
		JsonData jsonData = JsonMapper.ToObject<JsonData>(data);
		if (jsonData["result"].ToString() == "1")
		{
		}
	}

	public virtual void Reset()
	{
		mPreCharacter = -1;
	}

	public static void PanelReset()
	{
		if (self != null)
		{
			self.Reset();
		}
	}

	public static void Active()
	{
		if (self == null)
		{
			GameAssetLoad.LoadUI("PopPanelLearnTrait", false);
		}
		((Component)self).gameObject.SetActive(true);
	}
}
