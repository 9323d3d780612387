using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class PopPanelIap : BasePopPanel
{
	public UILabel label_notice;

	public UITable uiTable;

	public UITweener[] tween_visible;

	public UIDraggablePanel dp;

	private Hashtable tableCom;

	[NonSerialized]
	public static PopPanelIap self;

	public PopPanelIap()
	{
		tableCom = new Hashtable();
	}

	public override void Awake()
	{
		base.Awake();
		self = this;
		labelSub.text = MyTips.GetTip(1007);
		label_notice.text = MyTips.GetTip(1016);
		ReceiveData.iapList.isReceived = true;
		FSActivity.AddEvent(FSActivity.BONUS_IAP_GEM_FIRST, OnActivityFinished);
		FSActivity.AddEvent(FSActivity.BONUS_IAP_MONEY_FIRST, OnActivityFinished);
		FSActivity.AddEvent(FSActivity.BONUS_IAP_GEM_NORMAL, OnActivityFinished);
		FSActivity.AddEvent(FSActivity.BONUS_IAP_MONEY_NORMAL, OnActivityFinished);
	}

	public override void OnEnable()
	{
		base.OnEnable();
		if (ReceiveData.iapList.isReceived)
		{
			ReceiveData.iapList.isReceived = false;
			Transform parent = ((Component)uiTable).transform;
			Dictionary<int, int> dictionary = new Dictionary<int, int>();
			for (int i = 0; i < TableIapInfo.list.Count; i++)
			{
				TableIapInfo tableIapInfo = TableIapInfo.list[i];
				List<ComIap> list = tableCom[tableIapInfo.type] as List<ComIap>;
				if (RuntimeServices.EqualityOperator(list, null))
				{
					list = new List<ComIap>();
					tableCom[tableIapInfo.type] = list;
				}
				int num = 1;
				if (dictionary.ContainsKey(tableIapInfo.type))
				{
					int value = dictionary[tableIapInfo.type] + 1;
					dictionary[tableIapInfo.type] = value;
					num = value;
				}
				else
				{
					dictionary.Add(tableIapInfo.type, 1);
				}
				if (num - list.Count > 0)
				{
					list.Add(CreateCom(parent, tableIapInfo));
				}
			}
		}
		for (int index = 0; index < tween_visible.Length; index++)
		{
			UITweener uITweener = tween_visible[index];
			uITweener.Reset();
			uITweener.Play(true);
		}
	}

	public override void OnDestroy()
	{
		base.OnDestroy();
		tableCom.Clear();
		FSActivity.DelEvent(FSActivity.BONUS_IAP_GEM_FIRST, OnActivityFinished);
		FSActivity.DelEvent(FSActivity.BONUS_IAP_MONEY_FIRST, OnActivityFinished);
		FSActivity.DelEvent(FSActivity.BONUS_IAP_GEM_NORMAL, OnActivityFinished);
		FSActivity.DelEvent(FSActivity.BONUS_IAP_MONEY_NORMAL, OnActivityFinished);
	}

	public virtual void UpdateUI(int type)
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(tableCom);
		while (enumerator.MoveNext())
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
			List<ComIap> list = dictionaryEntry.Value as List<ComIap>;
			UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			for (int i = 0; i < list.Count; i++)
			{
				((Component)list[i]).gameObject.SetActive(RuntimeServices.EqualityOperator(dictionaryEntry.Key, type));
				UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			}
		}
		uiTable.repositionNow = true;
	}

	public virtual ComIap CreateCom(Transform parent, TableIapInfo info)
	{
		ComIap val = (ComIap)GameAssetLoad.LoadUI("ComIap", false).GetComponent(typeof(ComIap));
		Transform transform = ((Component)val).transform;
		transform.parent = parent;
		transform.localScale = Vector3.one;
		transform.localPosition = Vector3.zero;
		val.UpdateInfo(info);
		((Component)val).gameObject.SetActive(false);
		UIDragPanelContents uIDragPanelContents = (UIDragPanelContents)((Component)transform).GetComponent(typeof(UIDragPanelContents));
		uIDragPanelContents.draggablePanel = dp;
		return val;
	}

	public virtual void UpdateInfo()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(tableCom);
		while (enumerator.MoveNext())
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
			List<ComIap> list = dictionaryEntry.Value as List<ComIap>;
			UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			for (int i = 0; i < list.Count; i++)
			{
				list[i].ReUpdate();
			}
		}
	}

	public virtual void OnActivityFinished(CalculateCountDown ccd)
	{
		UpdateInfo();
	}

	public static void Active(int type)
	{
		if (self == null)
		{
			GameAssetLoad.LoadUI("PopPanelIap", false);
		}
		((Component)self).gameObject.SetActive(true);
		self.UpdateUI(type);
	}

	public static void OnClickAlertIapGem(int btn)
	{
		if (btn == 0)
		{
			Active(1);
		}
	}

	public static void OnClickAlertIapGold(int btn)
	{
		if (btn == 0)
		{
			Active(0);
		}
	}
}
