/*
 * Shows the start menu's login and register buttons, filling their labels from MyTips and picking
 * the title sprite from the Global.LocalPath language folder.
 */
using System;
using UnityEngine;

[Serializable]
public class ContentLoginMenu : MonoBehaviour
{
    public UISprite spriteTitle;
	public UILabel labelLogin;
	public UILabel labelRegister;
	public UIButtonMessage bmLogin;
	public UIButtonMessage bmRegister;

	virtual public void Start(){
		labelLogin.text		= MyTips.GetTip ( 3 );
		labelRegister.text	= MyTips.GetTip ( 2 );
        String aStrPath = Global.LocalPath;
        // Any path not listed here falls back to title_en.
        if (aStrPath == "zh_TW/") spriteTitle.spriteName = "title_tw";
        else if (aStrPath == "zh_CN/") spriteTitle.spriteName = "title_cn";
        else if (aStrPath == "Ja/") spriteTitle.spriteName = "title_jp";
        else if (aStrPath == "Kr/") spriteTitle.spriteName = "title_en";
        else spriteTitle.spriteName = "title_en";
    }		
	virtual public void Init(){
		UILabel[] aryUILabel = gameObject.GetComponentsInChildren<UILabel>();
		for( int i = 0 ; i < aryUILabel.Length ; i++ ){
			// Every label not named login is taken as the register label, and each label's parent
			// gets a newly added UIButtonMessage.
			if( aryUILabel[i].name == "login" ){
				labelLogin	= aryUILabel[i];
				bmLogin		= aryUILabel[i].transform.parent.gameObject.AddComponent(typeof(UIButtonMessage))as UIButtonMessage;
			}
			else{
				labelRegister	= aryUILabel[i];
				bmRegister		= aryUILabel[i].transform.parent.gameObject.AddComponent(typeof(UIButtonMessage))as UIButtonMessage;
			}
		}
	}
	virtual public void  Main(){}
}
