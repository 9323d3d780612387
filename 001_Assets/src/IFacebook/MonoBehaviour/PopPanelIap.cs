/*
 * Shows the in-app purchase store popup with one ComIap row for each TableIapInfo row, grouped by
 * type in tableCom. Rows are built in OnEnable only while ReceiveData.iapList.isReceived is set.
 * Awake sets that flag, so the first showing builds them. Active(type) shows the panel and lets
 * UpdateUI show only rows of that type, and bonus activity events make every row call ReUpdate.
 */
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

	/// <summary>
	/// Maps each TableIapInfo type to a List of its ComIap rows; it is kept across showings so rows
	/// are reused.
	/// </summary>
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
		// Forces the first OnEnable to build the rows.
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
			// Cleared so the rows are rebuilt only after the flag is set again.
			ReceiveData.iapList.isReceived = false;
			Transform parent = ((Component)uiTable).transform;
			Dictionary<int, int> countByType = new Dictionary<int, int>();
			for (int i = 0; i < TableIapInfo.list.Count; i++)
			{
				TableIapInfo tableIapInfo = TableIapInfo.list[i];
				List<ComIap> list = tableCom[tableIapInfo.type] as List<ComIap>;
				if (RuntimeServices.EqualityOperator(list, null))
				{
					list = new List<ComIap>();
					tableCom[tableIapInfo.type] = list;
				}
				// Counts the rows of this type seen so far in this pass. A row is created only
				// when that count exceeds the list length, so a rebuild adds only the extra rows:
				// two existing type 0 rows and three in the table create just one.
				int count = 1;
				if (countByType.ContainsKey(tableIapInfo.type))
				{
					int value = countByType[tableIapInfo.type] + 1;
					countByType[tableIapInfo.type] = value;
					count = value;
				}
				else
				{
					countByType.Add(tableIapInfo.type, 1);
				}
				if (count - list.Count > 0)
				{
					list.Add(CreateCom(parent, tableIapInfo));
				}
			}
		}
		// The appear tweens restart on every showing.
		for (int index = 0; index < tween_visible.Length; index++)
		{
			UITweener tween = tween_visible[index];
			tween.Reset();
			tween.Play(true);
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
		// Each row is active only if its type key equals type; repositionNow then makes the table
		// lay out again.
		IEnumerator entries = UnityRuntimeServices.GetEnumerator(tableCom);
		while (entries.MoveNext())
		{
			DictionaryEntry entry = (DictionaryEntry)entries.Current;
			List<ComIap> list = entry.Value as List<ComIap>;
			UnityRuntimeServices.Update(entries, entry);
			for (int i = 0; i < list.Count; i++)
			{
				((Component)list[i]).gameObject.SetActive(RuntimeServices.EqualityOperator(entry.Key, type));
				UnityRuntimeServices.Update(entries, entry);
			}
		}
		uiTable.repositionNow = true;
	}

	public virtual ComIap CreateCom(Transform parent, TableIapInfo info)
	{
		// Rows start inactive, and UpdateUI decides which ones show; the drag component is tied to
		// dp so rows scroll the list.
		ComIap com = (ComIap)GameAssetLoad.LoadUI("ComIap", false).GetComponent(typeof(ComIap));
		Transform comTransform = ((Component)com).transform;
		comTransform.parent = parent;
		comTransform.localScale = Vector3.one;
		comTransform.localPosition = Vector3.zero;
		com.UpdateInfo(info);
		((Component)com).gameObject.SetActive(false);
		UIDragPanelContents dragContents = (UIDragPanelContents)((Component)comTransform).GetComponent(typeof(UIDragPanelContents));
		dragContents.draggablePanel = dp;
		return com;
	}

	public virtual void UpdateInfo()
	{
		IEnumerator entries = UnityRuntimeServices.GetEnumerator(tableCom);
		while (entries.MoveNext())
		{
			DictionaryEntry entry = (DictionaryEntry)entries.Current;
			List<ComIap> list = entry.Value as List<ComIap>;
			UnityRuntimeServices.Update(entries, entry);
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

	/// <summary>
	/// SetActive runs OnEnable first, so the rows exist before UpdateUI filters them.
	/// </summary>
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
		// Only button index 0 opens the store on type 1; any other button does nothing.
		if (btn == 0)
		{
			Active(1);
		}
	}

	public static void OnClickAlertIapGold(int btn)
	{
		// Button 0 opens the store on type 0.
		if (btn == 0)
		{
			Active(0);
		}
	}
}
