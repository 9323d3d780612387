// The player's scene table (what each scene's root objects carry) and prefab table (the prefabs whose name
// differs from the class they carry, with the parts the game finds in them), standing in for the game's Unity
// scenes and prefabs, which are not here. What an editor script baked into a prefab (references found by name,
// buttons wired to their target) is done by the setup actions.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Prefabs
{
	public static void Fill()
	{
		Engine.scenes["Scene_Start"] = () => Root("ScaleResolution", typeof(ScaleResolution));
		Engine.scenes["Scene_NewLobby"] = () => { Root("PopPanel"); Root("GameInitial", typeof(GameInitial)); };
		Engine.scenes["Scene_Loading"] = () => { Root("PopPanel"); Root("ManagerLoading", typeof(ManagerLoading)); };
		Engine.scenes["Scene_Stage"] = StageScene;

		Engine.blankFieldClasses.Add("UIButtonFunctionalIntegrate");

		Engine.prefabs["Lobby"] = Lobby().ToArray();
		Engine.prefabSetup["Lobby"] = LobbySetup;
		Engine.prefabs["RootDownLoad"] = new[] { ":UIDownLoad,AudioListener" };
		Engine.prefabs["LoadingCircle"] = new[] { ":UIPanel", "Label:UILabel" };
		Engine.prefabs["Loading"] = new[] { ":ContentLoading" };
		Engine.prefabs["PopPanelOption"] = new[] { ":OptionPopPanel" };
		Engine.prefabs["PopPanelStage"] = new[] { ":PopPanelStage,TweenFadeIn", "uiTop:UITop" };
		Engine.prefabs["ComDailyReward"] = new[] { ":ComReward" };
		Engine.prefabs["ComponentCharacterMini"] = new[] { ":ComponentCharacterInfoMini" };
		Engine.prefabs["PanelGamePlay"] = new[] { ":GamePlay" };
		Engine.prefabs["PanelHelp"] = new[] { ":GameInfo" };
		Engine.prefabs["PanelNewStuff"] = new[] { ":GameNewStuff" };
		Engine.prefabs["UIPlayStory"] = new[] { ":GameStory" };
		Engine.prefabs["UIPlayDialog"] = new[] { ":GameDialog" };
		Engine.prefabs["UIPlayPause"] = new[] { ":GamePause" };
		Engine.prefabs["UIPlayFail"] = new[] { ":GameFail" };
		Engine.prefabs["UIPlaySuccess"] = new[] { ":GamePass" };
		Engine.prefabs["UIPlayResult"] = new[] { ":GameResult" };
		Engine.prefabs["UIPlayMissionResult"] = new[] { ":GameMissionResult" };

		// the assets of the patch's bundles (stubs/GameServer/patch/pack_v1.asset names them)
		Engine.prefabs["fx*"] = new[] { ":EffectAI" };
		Engine.prefabs["particle*"] = new[] { ":ParabolaParticleControl" };
		Engine.prefabs["npc_*"] = new[] { "body:Animation" };
		Engine.prefabs["call_*"] = new[] { "body:Animation" };
		Engine.prefabs["pc_*"] = new[] { "body:Animation,MeshRenderer", "roleff_hdm:MeshRenderer", "roleff_ldm:MeshRenderer", "wpn_pop", "roleff_elf" };
		Engine.prefabs["wpn*"] = new[] { "wpn_eff", "wpn_eff1", "wpn_fire" };
		Engine.prefabs["loot*"] = new[] { ":ComponentLoot" };
		Engine.prefabs["item1000"] = new[] { ":BaseAI,DummyAI,DummyKanban,ShopItemAI", "body:Animation" };
		Engine.prefabs["item1001"] = new[] { ":ElfAI,ShopItemAI" };
		Engine.prefabs["map*"] = new[] { ":MapInfo" };
		FillStage();
		FillShops();
		FillSocial();
	}

	// the prefabs of the stage, of the shops and of the social screens
	static partial void FillStage();
	static partial void FillShops();
	static partial void FillSocial();

	// The Lobby bundle: the login screen and the lobby (its buttons, resource bar, player card, stage map).
	static IEnumerable<string> Lobby()
	{
		yield return "!LoginMenu:ManagerLoginMenu";
		yield return "LoginMenu/Menu:ContentLoginMenu";
		yield return "!LoginMenu/Login:ContentLogin";
		foreach (string b in new[] { "LoginButton", "BackButton", "ForgotPWButton" }) yield return "LoginMenu/Login/" + b + ":BoxCollider,UIButtonMessage";
		yield return "!LoginMenu/Register:ContentRegister";
		foreach (string b in new[] { "LoginButton", "BackButton" }) yield return "LoginMenu/Register/" + b + ":BoxCollider,UIButtonMessage";
		yield return "!LobbyMain:ManagerLobby,UILobbyButtonNew";
		string[] labels = { "labelBtnFriend", "labelBtnMission", "labelBtnAdventure", "label_btn_vip", "", "", "", "", "" };
		for (int i = 0; i < labels.Length; i++)
			yield return "LobbyMain/buttonEventListeners#" + i + (labels[i].Length > 0 ? "/" + labels[i] + ":UILabel" : ":UIEventListener");
		for (int i = 0; i < 4; i++) yield return "LobbyMain/buttonEventListeners#" + i + ":UIEventListener";
		yield return "LobbyMain/go_discount#0";
		yield return "LobbyMain/go_discount#1";
		yield return "LobbyMain/Resources:UIResourcesInfo";
		foreach (string b in new[] { "goGold", "goGem", "goStrength" }) yield return "LobbyMain/Resources/" + b + ":BoxCollider,UIButtonMessage";
		yield return "LobbyMain/Member:ComponentSimpleMember,BoxCollider,UIButtonMessage";
		yield return "LobbyMain/FriendStage:UIFriendStage";
		foreach (string row in TableRows("common/StageData"))
		{
			string node = "LobbyMain/goMap/Stage" + row.Split(',')[1];
			yield return node + ":UICheckbox,ComponentStageInfo";
			for (int i = 0; i < 3; i++) yield return node + "/star/star" + i + ":UISprite";
			yield return node + "/playericon";
			yield return node + "/stagebutton:TweenScale";
			yield return node + "/stagebutton/stagenumber:UILabel";
			yield return node + "/stagebutton/stagelocked:UISprite";
			yield return node + "/stagebutton/spritecheck";
			yield return node + "/stagebutton/stageblock:UISprite";
		}
	}

	// What the editor baked: the forms' buttons wired to their handlers, the stage nodes set up from their parts.
	static void LobbySetup(GameObject lobby)
	{
		Transform login = lobby.transform.Find("LoginMenu/Login"), register = lobby.transform.Find("LoginMenu/Register");
		Button(login.Find("LoginButton"), login, "OnLogin");
		Button(login.Find("BackButton"), login, "OnBack");
		Button(login.Find("ForgotPWButton"), login, "OnForget");
		Button(register.Find("LoginButton"), register, "OnRegister");
		Button(register.Find("BackButton"), register, "OnBack");
		Transform main = lobby.transform.Find("LobbyMain"), resources = main.Find("Resources");
		Button(resources.Find("goGold"), resources, "OnClickIapGold");
		Button(resources.Find("goGem"), resources, "OnClickIapGem");
		Button(resources.Find("goStrength"), resources, "OnClickIapStrength");
		Button(main.Find("Member"), main.Find("Member"), "OnClickProfile");
		foreach (ComponentStageInfo node in main.GetComponentsInChildren<ComponentStageInfo>(true))
		{
			node.Init();
			node.checkBox.radioButtonRoot = node.transform.parent;
			node.checkBox.startsChecked = false;
			node.checkBox.eventReceiver = node.gameObject;
		}
	}

	static void Button(Transform button, Transform target, string function)
	{
		UIButtonMessage message = button.GetComponent<UIButtonMessage>();
		message.target = target.gameObject;
		message.functionName = function;
	}

	// The rows of one of the game's text tables (Resources/GameText/<name>.txt).
	static IEnumerable<string> TableRows(string name)
	{
		TextAsset text = (TextAsset)Resources.Load("GameText/" + name, typeof(TextAsset));
		return text.text.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0);
	}

	// Scene_Stage: the HUD's roots, the stage camera (followed by the hero, shaken by hits) with its hurt and slow
	// motion planes, the effect and wave managers, and NewManagerStage wired to the camera as the scene was saved.
	static void StageScene()
	{
		Root("PopPanel");
		Root("GamePlay");
		Root("BlackBG");
		Root("PanelSmallIcon");
		GameObject camera = Root("Main Camera", typeof(Camera), typeof(FollowTransform), typeof(CameraShock));
		GameObject hurt = Child(camera, "CameraEffect", typeof(HurtEffectAI));
		GameObject slow = Child(camera, "SlowMotionEffect");
		slow.SetActive(false);
		Root("ManagerEffect", typeof(ManagerEffect));
		Root("ManagerEnemyWave", typeof(ManagerEnemyWave));
		GameObject stage = new GameObject("NewManagerStage");
		stage.SetActive(false);
		NewManagerStage manager = (NewManagerStage)stage.AddComponent(typeof(NewManagerStage));
		manager.MainCamera = camera;
		manager.CameraEffect = hurt;
		manager.SlowMotionEffect = slow;
		manager.camerashock = (CameraShock)camera.GetComponent(typeof(CameraShock));
		stage.SetActive(true);
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = Root(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Root(string name, params Type[] components)
	{
		GameObject go = new GameObject(name);
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}
}
