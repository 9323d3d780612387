/*
 * Drives the login screen: Awake finds its three child panels and links their buttons and result
 * messages to this object's handlers by name, Start tries the saved token or shows the base menu,
 * and a successful login queues the player-data requests whose last reply opens the lobby.
 */
using System;
using System.Collections;
using UnityEngine;

// The login screen, the Lobby's other root: its base menu (ContentLoginMenu: Login, Register) opens the login
// form (ContentLogin) or the register form (ContentRegister). GameStart logs in with the saved token when there
// is one. Once logged in it fetches the player's profile, heroes, items, stage stars and login days, then opens
// the lobby.
[Serializable]
public class ManagerLoginMenu : MonoBehaviour
{
	[NonSerialized]
	public static ManagerLoginMenu self;
	[HideInInspector]
	public Transform cacheTransform;

	private ContentLoginMenu contentMenu;
	private ContentLogin contentLogin;
	private ContentRegister contentRegister;

	public virtual void Awake()
	{
		self = this;
		cacheTransform = transform;
		// Passing true also finds inactive panels; [0] throws if a panel is missing.
		contentMenu = GetComponentsInChildren<ContentLoginMenu>(true)[0];
		contentLogin = GetComponentsInChildren<ContentLogin>(true)[0];
		contentRegister = GetComponentsInChildren<ContentRegister>(true)[0];

		// Handlers are named by strings here, so renaming OnClickLogin, OnBack or the others
		// breaks these links without a compile error.
		contentMenu.bmLogin.target = gameObject;
		contentMenu.bmLogin.functionName = "OnClickLogin";
		contentMenu.bmRegister.target = gameObject;
		contentMenu.bmRegister.functionName = "OnClickRegister";
		contentLogin.successReceiver = gameObject;
		contentLogin.functionNameSuccess = "OnLoginSuccess";
		contentLogin.backReceiver = gameObject;
		contentLogin.functionNameBack = "OnBack";
		contentLogin.forgetReceiver = gameObject;
		// Forgetting the password leads back to the base menu through the same OnBack handler.
		contentLogin.functionNameForget = "OnBack";
		contentRegister.successReceiver = gameObject;
		contentRegister.functionNameSuccess = "OnRegisterSuccess";
		contentRegister.backReceiver = gameObject;
		contentRegister.functionNameBack = "OnBack";
	}

	public virtual void Start()
	{
		GameStart();
	}

	public virtual void GameStart()
	{
		// With a saved token the login panel's Send runs straight away, and the base menu is not
		// shown.
		if (MemberProfile.token.Length > 0)
			contentLogin.Send(false);
		else
			ShowBase();
	}

	public virtual void ShowBase()
	{
		contentMenu.gameObject.SetActive(true);
	}

	public virtual void OnClickLogin(GameObject go)
	{
		contentMenu.gameObject.SetActive(false);
		contentLogin.gameObject.SetActive(true);
	}

	public virtual void OnClickRegister(GameObject go)
	{
		contentMenu.gameObject.SetActive(false);
		contentRegister.gameObject.SetActive(true);
	}

	public virtual void OnBack(GameObject go)
	{
		ShowBase();
	}

	// A new account logs in with what was registered.
	public virtual void OnRegisterSuccess(bool isNew)
	{
		contentRegister.gameObject.SetActive(false);
		contentLogin.Send(true);
	}

	public virtual void OnLoginSuccess(bool isNew)
	{
		Hashtable request = new Hashtable();
		request.Add("token", MemberProfile.token);
		// Each request goes on ServerCommunicate's queue in this order and shares one body table,
		// whose token ServerCommunicate refreshes from MemberProfile before each send.
		ServerCommunicate.CreateCommunicate("MemberProfile", "MemberProfile", request, new ServerCommunicate.OnReceive(ManagerReceive.ReceiveMemberProfile));
		ServerCommunicate.CreateCommunicate("CharacterInfo", "CharacterInfo", request, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveCharacterInfo));
		ServerCommunicate.CreateCommunicate("PropInfo", "PropInfo", request, new ServerCommunicate.OnReceive(ManagerReceive.ReceivePropInfo));
		ServerCommunicate.CreateCommunicate("StageStar", "StageStar", request, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveStageStar));
		ManagerReceive.FetchActivity();
		// OnFetchFinished is the second callback of the request queued last here, so it runs after
		// the earlier replies unless a registered exception handler stops the queue.
		ServerCommunicate.CreateCommunicate("AwardDaily", "AwardDaily", request, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveAwardDaily), new ServerCommunicate.OnReceive(OnFetchFinished));
	}

	public virtual void OnFetchFinished(string data)
	{
		// Hides the wait panel keyed "Camera", then turns on the lobby found under the same root
		// (inactive included) and turns the login screen off.
		ManagerWaitReceive.Hide("Camera");
		MyCharacterInfo.SetSelect(MemberProfile.useCharacter);
		CacheData.InitialSR();
		CacheData.lobbyType = 1;
		cacheTransform.root.GetComponentsInChildren<ManagerLobby>(true)[0].gameObject.SetActive(true);
		gameObject.SetActive(false);
	}
}
