/*
 * Pause screen: enabling it freezes time, saves owned items and lists the collected materials.
 * Resuming hides the panel and counts down from CD, one step per tween finish, then restores the
 * saved time scale and resumes the stage. Going home leaves at once offline; online it asks the
 * server first and leaves only when the result is "1".
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public class GamePause : GameBase
{
	public UILabel labelConditionTitle 		= null;
	public UILabel labelConditionDesc 		= null;
	/// <summary>
	/// Awake fills all three from needScores[0..2], so this array needs at least three entries.
	/// </summary>
	public UILabel[] labelCondition 		= new UILabel[3];
	public UILabel labelTitleMaterial 		= null;
	public UILabel[] labelMatLv 			= null;
	public UILabel[] labelMatAmount			= null;
	public UISprite[] spriteMat 			= null;
	/// <summary>
	/// Its length caps how many materials OnEnable shows, so labelMatLv, labelMatAmount and
	/// spriteMat must be at least as long.
	/// </summary>
	public GameObject[] goMat 				= new GameObject[7];
	public UILabel labelPause				= null;
	public UILabel labelBtnSwicth  			= null;
	public UILabel labelCD					= null;
	public TweenScale tweenScaleCD 			= null;
	public TweenAlpha tweenAlphaCD 			= null;
	public UIButtonMessage bmHome 			= null;
	public GameObject group					= null;
	public GameObject goStarHint 			= null;
	public GameObject goPageMaterial 		= null;
	public GameObject goBtnSwitch 			= null;
	public int CD 							= 3;

	private int remainCD 					= 0;
	/// <summary>
	/// Captured in OnEnable so the countdown's end restores the earlier scale rather than 1.
	/// </summary>
	private float mOrgTimeScale 			= 1f;
	
	public virtual void AttachInit()
	{
		return;
	}

	public virtual void Awake()
	{
		// Each time the scale tween finishes, the countdown advances one step.
		tweenScaleCD.onFinished = OnFinishTween;
		labelPause.text = MyTips.GetTip(6006);
		labelConditionTitle.text = MyTips.GetTip(6007);
		labelConditionDesc.text = MyTips.GetTip(6008);
		labelCondition[0].text = ColdText.Combine(MyTips.GetTip(6009), new int[]{NewManagerStage.self.setting.needScores[0]});
		labelCondition[1].text = ColdText.Combine(MyTips.GetTip(6009), new int[]{NewManagerStage.self.setting.needScores[1]});
		labelCondition[2].text = ColdText.Combine(MyTips.GetTip(6009), new int[]{NewManagerStage.self.setting.needScores[2]});
		labelTitleMaterial.text = MyTips.GetTip(6013);
		labelBtnSwicth.text = MyTips.GetTip(6013);
		if(TableStageSetting.IsMission())
		{
			goBtnSwitch.SetActive(false);
			goStarHint.SetActive(false);
			labelPause.transform.localPosition = new Vector3(0,0,-45);
		}
		bmHome.target = gameObject;
		bmHome.functionName = "OnHome";
	}

	public virtual void OnEnable()
	{
		mOrgTimeScale = Time.timeScale;
		Time.timeScale = 0;
		labelCD.text = string.Empty;
		// Resets the countdown each time the panel opens.
		remainCD = CD;
		group.SetActive(true);
		tweenScaleCD.enabled = false;
		tweenAlphaCD.enabled = false;
		//==== Result ====
		GameSaveLoad.SaveOwnItem();
		//==== Material ====
		Dictionary<int, int> material = GamePlay.self.GetMaterial();
		if(material.Count > 0)
		{
			int i = 0;
			foreach(KeyValuePair<int, int> iter in material)
			{
				// Extra materials are dropped with a log instead of indexing past the arrays.
				if(i >= goMat.Length) 
				{
					Debug.Log("*GamePause OnEnable Warning : Too much material " + material.Count);
					break;
				}
				// The key's last digit is the level and the rest picks the icon: key 23 shows
				// "Lv4" and icon "Loot_2".
				labelMatLv[i].text = "Lv" + ((iter.Key % 10) + 1);
				labelMatAmount[i].text = "x" + iter.Value;
				FSTool.SetIcon(spriteMat[i], "Loot", "Loot_" + iter.Key/10 );
				goMat[i].SetActive(true);
				++i;
			}
		}
	}

	public virtual void OnDestroy()
	{
		for(int i = 0; i < spriteMat.Length; ++i)
			spriteMat[i] = null;
	}
	
	public virtual void OnResume(GameObject go)
	{
		// Shows the first number, such as 3 when CD is 3, before any tween finishes.
		labelCD.text = string.Empty + remainCD;
		tweenScaleCD.Reset();
		tweenScaleCD.Play(true);
		tweenAlphaCD.Reset();
		tweenAlphaCD.Play(true);
		group.SetActive(false);
	}
	
	public virtual void OnHome(GameObject go)
	{
		// Time runs again while leaving or waiting; OnReceive sets it back to 0 if the server
		// refuses.
		Time.timeScale = 1;
		if(!MyGameSetting.isOnline)
			NewManagerStage.self.OnGameLeave(null);
		else
		{
			ManagerWaitReceive.Show(transform, "Camera", "WaitReceive", WaitReceiveLayerOption.assign);			
			GameFail.ToServer(OnReceive);
		}
	}

	public virtual void OnClickSwitch(GameObject go)
	{
		if(goPageMaterial.activeSelf)
		{
			goPageMaterial.SetActive(false);
			goStarHint.SetActive(true);
			labelBtnSwicth.text = MyTips.GetTip(6013);
		}
		else
		{
			goPageMaterial.SetActive(true);
			goStarHint.SetActive(false);
			labelBtnSwicth.text = MyTips.GetTip(6007);
		}
	}

	public virtual void OnReceive(string data)
	{
		LitJson.JsonData json = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
		ManagerWaitReceive.Hide("Camera");
		if(json["result"].ToString() == "1")
		{
			NewManagerStage.self.OnGameLeave(null);
		}
		else
			Time.timeScale = 0;
	}
	
	public virtual void OnFinishTween(UITweener tw)
	{
		// With CD 3 the label reads 3, 2, then 1, and the third finish resumes the game.
		if(--remainCD > 0)
		{
			labelCD.text = string.Empty + remainCD;
			tweenScaleCD.Reset();
			tweenScaleCD.Play(true);
			tweenAlphaCD.Reset();
			tweenAlphaCD.Play(true);
		}
		else
		{
			Time.timeScale = mOrgTimeScale;
			NewManagerStage.self.OnGameResume();
		}
	}
}
