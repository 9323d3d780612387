/*
 * Control-help overlay with a left-hand and a right-hand group, its labels filled from MyTips in
 * Awake. Clicking a group hides it; once both are hidden, GamePlay.self.GameStart runs and the
 * overlay destroys itself. Meanwhile OnTweenFinished cycles highlight tweens in tw, reversing
 * direction on each finish and mirroring the same index on GamePlay's buttons through
 * PlayButtonTween. EditorSet fills the fields by looking up child objects by name.
 */
using UnityEngine;

[System.Serializable]
public class GameInfo : GameBase
{
	public GameObject groupRight;
	public GameObject groupLeft;
	public UISprite[] spriteWeapon = new UISprite[2];
	public UISprite spriteRush;
	public UISprite spriteItem;
	public UISprite spriteSkill;
	
	public UILabel[] labelWeapon = new UILabel[2];
	public UILabel labelRush;
	public UILabel labelItem;
	public UILabel labelSkill;
	
	public UILabel labelPressR;		//位置可能會與labelWeapon不同
	public UILabel labelPressL;
	
	public UILabel labelMove;
	
	public UITweener[] tw = new UITweener[4]; 	//屬性，動作，道具，必殺
	public int indexTw = 0;								//哪一個在顯示
	
	public int countMax = 6; 	//會閃幾次
	/// <summary>
	/// Finishes counted for the current tween; reset when it reaches countMax.
	/// </summary>
	public int count = 0;
	
	/// <summary>
	/// Direction of the last play, used on exit to send the matching button tween back.
	/// </summary>
	private bool forward = true;	//前往
	
	public virtual void Awake ()
	{
		labelWeapon[0].text = MyTips.GetTip(5016);
		labelWeapon[1].text = MyTips.GetTip(5015);
		
		labelRush.text = MyTips.GetTip(6004);
		labelItem.text = MyTips.GetTip(6002);
		labelSkill.text = MyTips.GetTip(6003);
		
		labelPressR.text = MyTips.GetTip(27);
		labelPressL.text = MyTips.GetTip(27);
		
		labelMove.text = MyTips.GetTip(6001);
		
	}
	
	public virtual void Start ()
	{

	}
	
	public virtual void OnDestroy ()
	{
		for(int i = 0; i < spriteWeapon.Length; i++)
			spriteWeapon[i] = null;
		
		spriteRush = null;
		spriteItem = null;
		spriteSkill = null;
	}
	
	/// <summary>
	/// Destroy in Unity takes effect after the current frame, so the PlayButtonTween call below
	/// still runs.
	/// </summary>
	public virtual void OnRightClick (GameObject go)
	{		
		groupRight.SetActive(false);
		if(groupLeft.activeSelf == false)
		{
			GamePlay.self.GameStart();
			Destroy(gameObject);
			
			// If the last play was forward, the button tween is played in reverse so it does not
			// stay at its forward end.
			if(forward == true)
				GamePlay.self.PlayButtonTween(indexTw, false);
		}
	}
	
	public virtual void OnLeftClick (GameObject go)
	{		
		groupLeft.SetActive(false);
		if(groupRight.activeSelf == false)
		{
			GamePlay.self.GameStart();
			
			if(forward == true)
				GamePlay.self.PlayButtonTween(indexTw, false);
			
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// With countMax 6, tw[0] plays six times, alternating forward and back, and then indexTw moves
	/// to 1 if tw[1] is set. After index 3 it wraps to 0. A null next slot leaves indexTw where it
	/// is, so the same tween repeats.
	/// </summary>
	public virtual void OnTweenFinished (UITweener twFinish)
	{
		if(++count >= countMax)
		{
			count = 0;
			
			if(indexTw + 1 >= 4)
				indexTw = 0;
			else if(tw[indexTw + 1] != null)
				indexTw++;
		}
		
		forward = !forward;
		tw[indexTw].Play(forward);
		
		GamePlay.self.PlayButtonTween(indexTw, forward);
	}

	/// <summary>
	/// Matches only direct children named "coninfo_lefthand" or "coninfo_righthand" and their
	/// direct children by exact name. Unmatched names leave fields as they were, and each group
	/// gets a button message calling OnLeftClick or OnRightClick.
	/// </summary>
	public virtual void EditorSet()
	{	
		foreach(Transform t in transform)
		{
			string name = t.name;
			
			if(name == "coninfo_lefthand")
			{
				groupLeft = t.gameObject;

				ColdNGUITool.AddUIButtonMessage(true, groupLeft, gameObject, "OnLeftClick");	
				
				foreach(Transform _t in t)
				{
					string tName = _t.name;
					
					if(tName == "buttonmoveinfo")
					{
						labelMove = _t.GetComponent<UILabel>();;
					}
					else if(tName == "pressL")
					{
						labelPressL = _t.GetComponent<UILabel>();;	
					}
				}
			}
			else if(name == "coninfo_righthand")
			{
				groupRight = t.gameObject;
				
				ColdNGUITool.AddUIButtonMessage(true, groupRight, gameObject, "OnRightClick");	
				
				foreach(Transform _t in t)
				{
					string tName = _t.name;
					
					if(tName == "buttonattack1")
					{
						spriteWeapon[0] = _t.GetComponent<UISprite>();;
					}
					else if(tName == "buttonattack2")
					{
						spriteWeapon[1] = _t.GetComponent<UISprite>();;	
					}
					else if(tName == "buttonattackinfo1")
					{
						labelWeapon[0] = _t.GetComponent<UILabel>();;
					}
					else if(tName == "buttonattackinfo2")
					{
						labelWeapon[1] = _t.GetComponent<UILabel>();;
					}
					else if(tName == "buttonitem")
					{
						spriteItem = _t.GetComponent<UISprite>();
					}
					else if(tName == "buttoniteminfo")
					{
						labelItem = _t.GetComponent<UILabel>();
					}
					else if(tName == "buttonrun")
					{
						spriteRush = _t.GetComponent<UISprite>();
					}
					else if(tName == "buttonruninfo")
					{
						labelRush = _t.GetComponent<UILabel>();
					}
					else if(tName == "buttonskill")
					{
						spriteSkill = _t.GetComponent<UISprite>();
					}
					else if(tName == "buttonskillinfo")
					{
						labelSkill = _t.GetComponent<UILabel>();
					}
					else if(tName == "pressR")
					{
						labelPressR = _t.GetComponent<UILabel>();
					}
				}
			}
		}
		
	}
}
