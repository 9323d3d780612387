/*
 * Shows a popup that lists the traits for one trait slot of the hero in use: an optional learned
 * trait in row 0, then every trait from PlayerTrait.GetNotLearn, drawn on ComTrait rows kept in
 * listCom. UpdateUI caches the last character, slot, level and trait, and skips or narrows the
 * redraw when nothing relevant changed. Reset and PanelReset clear the cached character to force a
 * full redraw. LearnTrait closes the panel, tells the server when online and hands the choice to
 * PopPanelPrepare.
 */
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

	/// <summary>
	/// -1 means nothing has been shown yet, so the next UpdateUI always redraws.
	/// </summary>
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
		GameObject comObject = GameAssetLoad.LoadUI("ComTrait", false);
		Transform comTransform = comObject.transform;
		comTransform.parent = parent;
		comTransform.localScale = Vector3.one;
		comTransform.localPosition = Vector3.zero;
		ComTrait com = comObject.GetComponent<ComTrait>();
		com.dpc.draggablePanel = uiDP;
		return com;
	}

	public virtual void UpdateUI(int slot, int lv, int trait)
	{
		TableTraitOpen data = TableTraitOpen.GetData(MemberProfile.useCharacter);
		int commonTraitSlot = data.GetCommonTraitSlot(slot);
		// The label shows the slot one-based, so common slot 0 reads as 1.
		labelSub.text = RuntimeServices.op_Addition(MyTips.GetTip(5013), commonTraitSlot + 1);
		int updateMode = 0;
		// For the same hero and slot, it returns early if a trait was already set or if nothing
		// changed. For a different slot where both have traits at the same level, only row 0 is
		// redrawn.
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
				updateMode = 1;
			}
		}
		mPreCharacter = MemberProfile.useCharacter;
		mPreTraitInfo.trait = trait;
		mPreTraitInfo.index = slot;
		mPreTraitInfo.lv = lv;
		switch (updateMode)
		{
		case 0:
			UpdateAll(trait, lv);
			break;
		case 1:
			UpdateLearnTrait(trait, lv);
			break;
		}
		// The first showing keeps the scroll position, and later ones scroll back to the start.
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
		// Rows needed are the unlearned traits plus one for a learned trait. With 5 unlearned, a
		// trait and 3 rows, num is 3 and 3 rows are added. With 2 unlearned, no trait and 5 rows,
		// num is -3: rows 4 to 2 are hidden and num becomes 2.
		int num = notLearn.Count - listCom.Count;
		int i;
		if (trait > 0)
		{
			num++;
		}
		if (num < 0)
		{
			for (i = listCom.Count - 1; i >= listCom.Count + num; i--)
			{
				((Component)listCom[i]).gameObject.SetActive(false);
			}
			num = listCom.Count + num;
		}
		else if (num > 0)
		{
			for (i = 0; i < num; i++)
			{
				listCom.Add(CreateCom(((Component)uiTable).transform));
			}
			num = listCom.Count;
		}
		else
		{
			num = listCom.Count;
		}
		// learnedCount is 0 or 1, so the unlearned rows start after the learned one and read
		// notLearn offset by it.
		int learnedCount = UpdateLearnTrait(trait, lv);
		bool notUnlockTrait = learnedCount == 0;
		for (i = learnedCount; i < num; i++)
		{
			listCom[i].UpdateUI(notLearn[i - learnedCount], lv, notUnlockTrait, false);
			((UnityEngine.Object)((Component)listCom[i]).gameObject).name = RuntimeServices.op_Addition("TraitCommon#", i.ToString("00"));
			((Component)listCom[i]).gameObject.SetActive(true);
		}
		uiTable.repositionNow = true;
	}

	/// <summary>
	/// Needs at least one row in listCom, and draws row 0 as the learned trait.
	/// </summary>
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
		// Closes first, then notifies the server, then passes the cached slot and level to
		// PopPanelPrepare.
		OnClose((GameObject)null);
		NotificationServer(trait);
		PopPanelPrepare.self.LearnTraitFinished(trait, mPreTraitInfo.index, mPreTraitInfo.lv);
	}

	public virtual void NotificationServer(int trait)
	{
		if (MyGameSetting.isOnline)
		{
			// The token sits at the top level, and the data holds the hero id, the trait id and
			// the slot index.
			Hashtable request = new Hashtable();
			Hashtable data = new Hashtable();
			request.Add("token", MemberProfile.token);
			data.Add("role_f_id", MemberProfile.useCharacter);
			data.Add("skill_f_id", trait);
			data.Add("grid", mPreTraitInfo.index);
			request.Add("data", data);
			ServerCommunicate.CreateCommunicate("TraitLearn", ServerCommunicate.URL.TraitLearn, request, new ServerCommunicate.OnReceive[] { OnReceive });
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
		// Forgetting the character makes the next UpdateUI rebuild every row.
		mPreCharacter = -1;
	}

	public static void PanelReset()
	{
		// Does nothing when no panel exists.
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
