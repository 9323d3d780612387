/*
 * Shows gold, gem and strength in a header bar and drives the strength recovery countdown. While
 * strength is below its maximum, this object is registered in CacheData as the listener for
 * remaining time and for recovery. OnSRRemainTime formats the countdown, and OnSR refreshes
 * strength and then runs every callback added through AddSREvent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class UIResourcesInfo : MonoBehaviour
{
	public UILabel		labelGold;
	public UILabel		labelGem;
	public UILabel		labelStrength;
	public UILabel		labelCountDown;

	public GameObject	goStrength;
	public GameObject	goGold;
	public GameObject	goGem;

	private bool							updateStrength;
	private List<System.Action>	listSREvent;
	[System.NonSerialized]
	public	static	UIResourcesInfo	self;

	public UIResourcesInfo()
	{
		listSREvent	= new List<System.Action>();
	}

	public void Awake()
	{
		self	= this;
		// Refresh runs before the check below, and RefreshStrength already sets or clears the
		// listeners.
		Refresh();

		// 體力滿的時候，應該沒有 `體力恢復` 的需求
		if ( MemberProfile.strength != MemberProfile.strengthMax)
		{
			CacheData.goSRRemainTimeListener	= gameObject;
			CacheData.goSRListener				= gameObject;
			updateStrength						= true;
		}
	}

	public void RefreshGold()
	{
		labelGold.text	= MemberProfile.gold.ToString();
	}

	public void RefreshGem()
	{
		labelGem.text	= MemberProfile.gem.ToString();
	}

	public void RefreshStrength()
	{
		labelStrength.text	= MemberProfile.strength.ToString() + "/" + MemberProfile.strengthMax.ToString();
		// At or above the maximum, the listeners are cleared so the countdown stops and is
		// blanked; below it, they are registered again.
		if ( MemberProfile.strength >= MemberProfile.strengthMax)
		{
			CacheData.goSRRemainTimeListener	= null;
			CacheData.goSRListener				= null;
			labelCountDown.text					= string.Empty;
		}
		else
		{
			CacheData.goSRRemainTimeListener	= gameObject;
			CacheData.goSRListener				= gameObject;
		}
	}

	public void OnSRRemainTime( float remain)
	{
		int iRemain			= (int)remain;
		// Drops the fraction and shows minutes and seconds; 125.7 gives "02 : 05".
		labelCountDown.text	= string.Empty + ( iRemain/60).ToString(  "00") +  " : " + (iRemain%60).ToString( "00");
	}

	public void OnSR()
	{
		RefreshStrength();
		// Callbacks run in the order they were added, after the label has been refreshed.
		for ( int i=0; i<listSREvent.Count; i++)
			listSREvent[i]();
	}

	public void AddSREvent( System.Action callback)
	{
		// A duplicate only logs a warning and is still added, so it will run twice per recovery.
		if (listSREvent.Contains(callback))
		{
			Debug.LogWarning("* UIResourcesInfo AddSREvent Warning - same callback add");
		}
		listSREvent.Add( callback);
	}

	public void Refresh()
	{
		RefreshGold();
		RefreshGem();
		RefreshStrength();
	}

	public void DisplayGold( bool isDisplay)
	{
		goGold.SetActive( isDisplay);
	}

	public void DisplayGem( bool isDisplay)
	{
		goGem.SetActive( isDisplay);
	}

	public void DisplayStrength( bool isDisplay)
	{
		goStrength.SetActive( isDisplay);
	}

	public void DisplayAll( bool isDisplay) { gameObject.SetActive( isDisplay); }

	public void OnClickIapGold( GameObject go)
	{
		// Passes 0 for the gold button; the gem button passes 1.
		PopPanelIap.Active( 0);
	}

	public void OnClickIapGem( GameObject go)
	{
		PopPanelIap.Active( 1);
	}

	public void OnClickIapStrength( GameObject go)
	{
		PopPanelStrengthShop.Active();
	}
}
