/*
 * Drives the registration panel. Init binds children by name, and Start fills labels and hooks
 * submit callbacks that lowercase the account, mask the password and shorten the nickname.
 * OnRegister checks the fields locally and asks for confirmation. Choosing button 0 makes
 * OnClickAlertBtn send the Register request. OnReceive then either stores the credentials in
 * MemberProfile and notifies successReceiver with true, or turns the server code into a warning.
 */
using System;
using System.Collections;
using UnityEngine;
using LitJson;

[Serializable]public class ContentRegister : MonoBehaviour
{
	public UIInput	inputAccount;
	public UIInput	inputPassword;
	public UIInput	inputCheckPassword;
	public UIInput	inputName;
	public UILabel	labelAccount;
	public UILabel	labelPassword;
	public UILabel	labelCheckPassword;
	public UILabel	labelName;
	public UILabel	labelWarning;
	public UILabel	labelRegister;
	[HideInInspector]public GameObject successReceiver = null;
	[HideInInspector]public	string functionNameSuccess;
	[HideInInspector]public GameObject backReceiver = null;
	[HideInInspector]public string functionNameBack;
	/// <summary>
	/// Vector3.one means not yet recorded; Start captures the password label's scale once so
	/// OnPassword can restore it after masking.
	/// </summary>
	private Vector3	orgPwLabelSize = Vector3.one;

	/// <summary>
	/// Runs each time the panel is shown, so passwords and the warning never carry over from an
	/// earlier visit.
	/// </summary>
	virtual public void	OnEnable(){
		inputPassword.text			= "";
		inputCheckPassword.text		= "";
		labelWarning.text			= "";
	}
	virtual public void Start(){
		labelAccount.text		= MyTips.GetTip ( 4 );
		labelPassword.text		= MyTips.GetTip ( 5 );
		labelCheckPassword.text	= MyTips.GetTip ( 6 );
		labelName.text			= MyTips.GetTip ( 7 );
		labelRegister.text		= MyTips.GetTip ( 2 );
		inputAccount.defaultText= MyTips.GetTip ( 16 );
		inputPassword.isPassword= true;
		inputPassword.defaultText= MyTips.GetTip ( 23 );
		inputPassword.onSubmit		= OnPassword;
		inputAccount.onSubmit		= OnChangeAccount;
		inputName.onSubmit			= OnChangeName;
		if(orgPwLabelSize.Equals(Vector3.one))orgPwLabelSize = inputPassword.label.cachedTransform.localScale;
	}
	virtual public void OnChangeAccount( String inputString )
	{
		if( inputString.Length > 0 )	inputAccount.text= inputString.ToLower();
	}
	virtual public void OnPassword( String inputString )
	{
		// Masking is switched on only when something was typed; an empty field is shown unmasked.
		if( inputString.Length > 0 ){
			inputPassword.label.password	= true;
			FSTool.ResetLabelSize(inputPassword.label, orgPwLabelSize );
		}
		else	inputPassword.label.password	= false;
	}
	virtual public void OnChangeName( String inputString )
	{
		// The nickname is replaced by the result of ColdText.CutUTF8 on the submitted text with
		// argument 10.
		inputName.text	= ColdText.CutUTF8(inputString, 10);
	}


	virtual public void  OnBack( GameObject go ){
		gameObject.SetActive(false);
		if( backReceiver != null)
			backReceiver.SendMessage(functionNameBack, gameObject, SendMessageOptions.DontRequireReceiver);
	}
	virtual public void  OnRegister( GameObject go ){
		// Checks run in order and only the first failure is shown: an account without "@", then a
		// password length outside 6 to 12, then a mismatched confirmation. For example, "abc"
		// fails the first check even with good passwords, and a valid account with a 5-character
		// password shows tip 23.
		if( inputAccount.text.IndexOf("@") == -1 )				labelWarning.text = MyTips.GetTip ( 22 );
		else if( inputPassword.text.Length < 6 ||
			inputPassword.text.Length > 12 )					labelWarning.text = MyTips.GetTip ( 23 );
		else if( inputPassword.text != inputCheckPassword.text )labelWarning.text = MyTips.GetTip ( 26 );
		else PopPanelAlertMessage.ActiveYesNo(1000, MyTips.GetTip ( 2 ),
			MyTips.GetTip ( 29 ) , gameObject , "OnClickAlertBtn", new String[]{MyTips.GetTip ( 10001 ),
			MyTips.GetTip ( 3025 )});
	}
	virtual public void OnClickAlertBtn(int button) {
		// Only button 0 sends the request; any other index sends nothing.
		if (button == 0)
		{

			Hashtable	hashData = new Hashtable();
			hashData.Add("login_name",	inputAccount.text );
			hashData.Add("nick_name",	inputName.text );
			hashData.Add("passwd",		inputPassword.text );
	 		
			Hashtable	aHashSend	= new Hashtable();// 此次通訊 總資料			
			aHashSend.Add("data" ,		hashData ); // 加入 data 類的hash	

			ServerCommunicate.CreateCommunicate( "Register" , ServerCommunicate.URL.Register , aHashSend , new ServerCommunicate.OnReceive( OnReceive ) );
		}
	}

	virtual public void  OnReceive( String data ){
		JsonData	aJsonData = JsonMapper.ToObject<JsonData>(data);

		if( aJsonData["result"].ToString().Equals("1") ){
			// Copying the credentials into MemberProfile lets ContentLogin.Send(true) log in with
			// them without reading its own input fields.
			MemberProfile.account	= inputAccount.text;
			MemberProfile.password	= inputPassword.text;
			if( successReceiver != null )
				successReceiver.SendMessage( functionNameSuccess , true, SendMessageOptions.DontRequireReceiver);									
		}
		else{
			IDictionary aIDictionary	= aJsonData as IDictionary;
			// Codes 1001 to 1004 become warning tips, with 1004 using tip 8 as a failed login
			// does. Any other code opens an alert, and a reply without a code shows nothing.
			if( aIDictionary.Contains("code") ){
				String aStrCode	= aIDictionary["code"].ToString();
				if( aStrCode.Equals("1001") )	labelWarning.text = MyTips.GetTip ( 24 );
				else if( aStrCode.Equals("1002") )	labelWarning.text = MyTips.GetTip ( 25 );
				else if( aStrCode.Equals("1003") )	labelWarning.text = MyTips.GetTip ( 26 );
				else if( aStrCode.Equals("1004") ) labelWarning.text = MyTips.GetTip ( 8 );	
				else{
					AlertViewPlugin.showAlertView("Register Error Code" , aJsonData["code"].ToString() , new String[]{"ok"} , null );
				}
			}
		}
	}
	virtual public void  Init(){
		UIInput[] aryUIInput	= gameObject.GetComponentsInChildren<UIInput>();
		for( int i = 0 ; i < aryUIInput.Length ; i++ ){
			string	str	= aryUIInput[i].name;
			if( str == "0InputID" )			inputAccount		= aryUIInput[i];
			else if( str == "1InputPW" )	inputPassword		= aryUIInput[i];
			else if( str == "2InputVPW" )	inputCheckPassword	= aryUIInput[i];
			else if( str == "3InputNN" )	inputName			= aryUIInput[i];
		}
		
		UILabel[] aryUILabel	= gameObject.GetComponentsInChildren<UILabel>();
		for( int i = 0 ; i < aryUILabel.Length ; i++ ){
			string	str	= aryUILabel[i].name;
			if( str == "gameID" )		labelAccount		= aryUILabel[i];
			else if( str == "password" )labelPassword		= aryUILabel[i];
			else if( str == "verifyPW" )labelCheckPassword	= aryUILabel[i];
			else if( str == "nickname" )labelName			= aryUILabel[i];
			else if( str == "back" ) continue;
			else if( str == "creat" )	labelRegister		= aryUILabel[i];
			else if( str == "notice00" )	labelWarning	= aryUILabel[i];
		}
		
		// Same button wiring as the login panel, except that LoginButton calls OnRegister here and
		// no forgot-password button is wired.
		BoxCollider[] 	aryBoxCollider	= gameObject.GetComponentsInChildren<BoxCollider>();
		for( int i = 0 ; i < aryBoxCollider.Length ; i++ ){
			UIButtonMessage	n		= aryBoxCollider[i].gameObject.GetComponent(typeof(UIButtonMessage)) as UIButtonMessage;
			String			strName	= aryBoxCollider[i].name;
			if( strName == "BackButton" ){
				if(!n)	n	= aryBoxCollider[i].gameObject.AddComponent(typeof(UIButtonMessage))as UIButtonMessage;
				n.target		= gameObject;	
				n.functionName	= "OnBack";				
			}
			else if( strName == "LoginButton" ){
				if(!n)	n	= aryBoxCollider[i].gameObject.AddComponent(typeof(UIButtonMessage))as UIButtonMessage;
				n.target		= gameObject;	
				n.functionName	= "OnRegister";				
			}
			else{
				if( n )	DestroyImmediate(n);
				Debug.LogWarning("ContentLogin Add UIButtonMessage warning : "	+ aryBoxCollider[i].name );
			}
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
