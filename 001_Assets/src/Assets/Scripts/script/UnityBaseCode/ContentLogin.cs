/*
 * Drives the login panel. Init binds child inputs, labels and buttons by name, and Start fills
 * their text from MyTips. Button presses reach OnLogin, OnForget and OnBack through
 * UIButtonMessage. Send chooses between a token check and a credential login and shows a wait
 * overlay. Each reply handler then either sends the success message to successReceiver or clears
 * state and returns the user to the menu. A successful login saves the token, so later Send calls
 * take the token path until a failed check clears it.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;
[Serializable]public class ContentLogin : MonoBehaviour
{
	public UIInput inputAccount;
	public UIInput inputPassword;
	public UILabel labelTitleID;
	public UILabel labelTitlePW;
	public UILabel labelWarning;
	public UILabel labelForget;
	public UILabel labelLogin;
	[HideInInspector]public GameObject successReceiver = null;
	[HideInInspector]public string functionNameSuccess;
	[HideInInspector]public GameObject backReceiver = null;
	[HideInInspector]public string functionNameBack;
	[HideInInspector]public GameObject forgetReceiver = null;
	[HideInInspector]public	string functionNameForget;
	[HideInInspector]public GameObject failReceiver = null;
	[HideInInspector]public	string functionNameFail;
	/// <summary>
	/// Remembered from the last Send and passed as the argument of the success message by both
	/// reply handlers.
	/// </summary>
	private bool bNewAccount;

	virtual public void Start()
	{
		labelTitleID.text = MyTips.GetTip( 4 );
		labelTitlePW.text = MyTips.GetTip( 5 );
		labelWarning.text = "";
		labelForget.text = MyTips.GetTip( 18 );
		labelLogin.text = MyTips.GetTip( 3 );
		inputAccount.defaultText = MyTips.GetTip( 16 );
	}
	/// <summary>
	/// Clears the warning and the password whenever the panel is hidden, so reopening it shows no
	/// stale error or typed password.
	/// </summary>
	virtual public void OnDisable()
	{
		labelWarning.text = "";
		inputPassword.text = "";
	}
	virtual public void  OnLogin( GameObject go ){
		// The account is copied into MemberProfile first; false makes Send read the password from
		// the input field.
		MemberProfile.account	= inputAccount.text;
		Send( false );
	}
	virtual public void  Send( bool bNew ){
		Hashtable	aHashSend	= new Hashtable();// 此次通訊 總資料
		// A non-empty saved token takes priority over any credentials: only the token is sent, and
		// the reply goes to OnReceiveCheckToken instead of OnReceive.
		if( MemberProfile.token.Length > 0  ){
			aHashSend.Add("token", MemberProfile.token );// 加入 token
			ServerCommunicate.CreateCommunicate( "CheckToken" , ServerCommunicate.URL.CheckToken , aHashSend , new ServerCommunicate.OnReceive( OnReceiveCheckToken ));		
		}
		else{
			Hashtable  hashData   = new Hashtable();// data 資料
			// True reads the credentials already held in MemberProfile, which ContentRegister's
			// success handler writes; false reads the two input fields.
			if( bNew ){
				hashData.Add("login_name", 	MemberProfile.account );
				hashData.Add("passwd", 		MemberProfile.password );			
			}
			else{
				hashData.Add("login_name", 	inputAccount.text );
				hashData.Add("passwd", 		inputPassword.text );
			}
  		   aHashSend.Add("data" , hashData ); // 加入 data 類的hash

					
			ServerCommunicate.CreateCommunicate( "Login" , ServerCommunicate.URL.Login , aHashSend , new ServerCommunicate.OnReceive(OnReceive ));		
		}
		
		// The overlay stays up on success; only the failure branches of the reply handlers hide
		// it.
		ManagerWaitReceive.Show( ManagerLoginMenu.self.cacheTransform , "Camera" , "WaitReceive" , WaitReceiveLayerOption.assign );
		bNewAccount	= bNew;
	}
	virtual public void  OnForget( GameObject go ){
		gameObject.SetActive(false);
		if( forgetReceiver != null)
			forgetReceiver.SendMessage(functionNameForget, null, SendMessageOptions.DontRequireReceiver);
	}
	virtual public void  OnBack( GameObject go ){
		gameObject.SetActive(false);
		if( backReceiver != null)
			backReceiver.SendMessage(functionNameBack, gameObject, SendMessageOptions.DontRequireReceiver);
	}
	virtual public void  OnReceiveCheckToken( String data ){
		JsonData aJsonData = JsonMapper.ToObject<JsonData>(data);
		IDictionary aIDictionary	= aJsonData as IDictionary;
		
		if( aJsonData["result"].ToString().Equals("1") ){
			if( successReceiver != null)
				successReceiver.SendMessage( functionNameSuccess , bNewAccount, SendMessageOptions.DontRequireReceiver);								
		}
		else{
			// The alert appears only when the reply carries a code; either way the token is
			// dropped.
			if( aIDictionary.Contains("code") ){
				AlertViewPlugin.showAlertView("CheckToken Warning Code" , aJsonData["code"].ToString() , new string[]{"ok"} , null );
			}
			
			// With the token cleared, the next Send falls back to sending login_name and passwd.
			MemberProfile.token = "";
			ManagerWaitReceive.Hide("Camera");
			ManagerLoginMenu.self.GameStart();
		}
	}
	virtual public void  OnReceive( String data ){
		JsonData aJsonData = JsonMapper.ToObject<JsonData>(data);
		
		if( aJsonData["result"].ToString().Equals("1") ){
			// Storing and saving the token makes later Send calls use the CheckToken path.
			MemberProfile.token = aJsonData["data"]["token"].ToString();
			GameSaveLoad.SaveToken();
			if( successReceiver != null)
				successReceiver.SendMessage( functionNameSuccess , bNewAccount, SendMessageOptions.DontRequireReceiver);						
		}
		else{
			ManagerWaitReceive.Hide("Camera");
			gameObject.SetActive(true);
			ManagerLoginMenu.self.ShowBase();
			labelWarning.text = MyTips.GetTip( 8 );			
		}
	}
	virtual public void  Init(){
		// Any input not named InputID becomes inputPassword; if there are several, the last one
		// found wins.
		UIInput[] aryUIInput	= gameObject.GetComponentsInChildren<UIInput>();
		for( int i = 0 ; i < aryUIInput.Length ; i++ ){
			if( aryUIInput[i].name == "InputID" )	inputAccount	= aryUIInput[i];
			else	inputPassword	= aryUIInput[i];
		}
		
		UILabel[] aryUILabel	= gameObject.GetComponentsInChildren<UILabel>();
		for( int i = 0 ; i < aryUILabel.Length ; i++ ){
			string	str	= aryUILabel[i].name;
			if( str == "gameID" )		labelTitleID	= aryUILabel[i];
			else if( str == "password" )labelTitlePW	= aryUILabel[i];
			else if( str == "back" ) continue;
			else if( str == "login" )	labelLogin		= aryUILabel[i];
			else if( str == "forgotPW" )labelForget		= aryUILabel[i];
			else if( str == "notice0" )	labelWarning	= aryUILabel[i];
		}
		
		// A collider named as a known button gets a UIButtonMessage, added if absent, that sends
		// its click to this object. Any other collider loses its UIButtonMessage and logs a
		// warning.
		BoxCollider[] 	aryBoxCollider	= gameObject.GetComponentsInChildren<BoxCollider>();
		for( int i = 0 ; i < aryBoxCollider.Length ; i++ ){
			UIButtonMessage n	= aryBoxCollider[i].gameObject.GetComponent(typeof(UIButtonMessage)) as UIButtonMessage;
			String strName	= aryBoxCollider[i].name;
			if( strName == "BackButton" ){
				if(!n)	n	= aryBoxCollider[i].gameObject.AddComponent(typeof(UIButtonMessage))as UIButtonMessage;
				n.target		= gameObject;	
				n.functionName	= "OnBack";				
			}
			else if( strName == "ForgotPWButton" ){
				if(!n)	n	= aryBoxCollider[i].gameObject.AddComponent(typeof(UIButtonMessage))as UIButtonMessage;
				n.target		= gameObject;	
				n.functionName	= "OnForget";				
			}
			else if( strName == "LoginButton" ){
				if(!n)	n	= aryBoxCollider[i].gameObject.AddComponent(typeof(UIButtonMessage))as UIButtonMessage;
				n.target		= gameObject;	
				n.functionName	= "OnLogin";				
			}
			else{
				if( n )	DestroyImmediate(n);
				Debug.LogWarning("ContentLogin Add UIButtonMessage warning : "	+ aryBoxCollider[i].name );
			}
			// Every collider loses UIButtonColor, and any UIButtonOffset gets no hover shift, an
			// 8-unit downward press shift and a 0.01 second duration.
			UIButtonColor m		= aryBoxCollider[i].gameObject.GetComponent(typeof(UIButtonColor))as UIButtonColor;
			if( m )	DestroyImmediate(m);
			UIButtonOffset t	= aryBoxCollider[i].gameObject.GetComponent(typeof(UIButtonOffset))as UIButtonOffset;
			if( t ){
				t.hover		= Vector3.zero;
				t.pressed	= new Vector3( 0 ,  -8 , 0 );
				t.duration	= 0.01f;
			}
		}
	}
	virtual public void Main(){}
}
