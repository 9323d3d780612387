/*
 * Startup sequence. On the first run, Start→Init loads saved settings, registers server error
 * handlers (online) or local data (offline), and waits for Facebook init before InitLoad; later
 * runs go straight to InitLoad. InitLoad may fetch a patch list. Each listed pack is then
 * downloaded by StartDownLoadPack, converted one asset per frame by TransformAssetToBytes and
 * GoTransform, and followed by the next pack. After all packs, dependency data comes from the
 * server or a saved copy, the Lobby UI loads, and OnLobbyUILoadFinished opens login or lobby and
 * destroys the download UI. packIndex, transformIndex and transformObject carry progress between
 * these callbacks.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class GameInitial : MonoBehaviour
{
	
	/// <summary>
	/// Cleared only in OnLobbyUILoadFinished, after the lobby has loaded once.
	/// </summary>
	[NonSerialized]
	public static bool isFirst = true;
	
	public GameObject goRootDL;
	
	/// <summary>
	/// Index of the next pack to download; it is not reset after the last pack.
	/// </summary>
	public int packIndex;
	
	/// <summary>
	/// Name of the last pack in the list, saved once the lobby loads.
	/// </summary>
	public string lastUpdatePack;
	
	/// <summary>
	/// Position within transformObject of the asset being converted; reset to 0 when a pack is
	/// finished.
	/// </summary>
	public int transformIndex;
	
	public object[] transformObject;
	
	private UIDownLoad uiDL;
	
	private AudioListener al;
	
	[NonSerialized]
	public static bool isAssetBundleLoad;
	
	[NonSerialized]
	public static bool isTxtRead;
	
	[NonSerialized]
	public static GameInitial self;
	
	public GameInitial()
	{
		lastUpdatePack = string.Empty;
	}
	
	public virtual void Init()
	{
		if (isFirst)
		{
			MyTips.ReadSys();
			GameSaveLoad.LoadToken();
			GameSaveLoad.LoadVol_Music();
			GameSaveLoad.LoadVol_Sound();
			GameSaveLoad.LoadSendStrength();
			GameSaveLoad.LoadAskStrength();
			GameSaveLoad.LoadOption();
			GameSaveLoad.LoadTableReward();
			GameSaveLoad.LoadTableDailyAward();
			GameSaveLoad.LoadEventUpdate();
			GameSaveLoad.LoadDailyReward();
			GameSaveLoad.LoadIap();
			GameSaveLoad.LoadBind();
			GameSaveLoad.LoadGameConst();
        // Each registration ties a server code to a handler. Only 1040 uses "ReSend". Connection
        // errors and codes 1008–1012, 1018–1037, 1041–1058, 1060, 1061 and 1066 all lead to
        // ReLogin.
        if (MyGameSetting.isOnline)
        {
            ServerCommunicate.AddException("ConnectError", "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.ReLogin));
            ServerCommunicate.AddException("TimeUp", "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.ReLogin));
            ServerCommunicate.AddException("1040", "ReSend", new ServerCommunicate.OnReceive(ManagerReceive.ChangeToken));
            ServerCommunicate.AddException("1059", "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.ReStartGame));
            for (int code = 1008; code <= 1012; code++)
            {
                ServerCommunicate.AddException(code.ToString(), "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.ReLogin));
            }
            for (int code = 1018; code <= 1037; code++)
            {
                ServerCommunicate.AddException(code.ToString(), "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.ReLogin));
            }
            for (int code = 1041; code <= 1058; code++)
            {
                ServerCommunicate.AddException(code.ToString(), "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.ReLogin));
            }
            ServerCommunicate.AddException("1060", "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.ReLogin));
            ServerCommunicate.AddException("1061", "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.ReLogin));
            ServerCommunicate.AddException("1065", "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.OnMaintenance));
            ServerCommunicate.AddException("1066", "ClearSend", new ServerCommunicate.OnReceive(ManagerReceive.ReLogin));

            // Lobby type 0 makes OnLobbyUILoadFinished open the login menu; type 1 opens the
            // lobby.
            CacheData.lobbyType = 0;
        }
        else
        {

            // Reading the tables sets isTxtRead, so the later ReadTxt call in
            // OnLobbyUILoadFinished does nothing.
            ReadTxt();
            GameSaveLoad.LoadGold();
            GameSaveLoad.LoadGem();
            GameSaveLoad.LoadCharacterInfo();
            GameSaveLoad.LoadOwnWeapon();
            GameSaveLoad.LoadLastStage();
            GameSaveLoad.LoadOwnItem();
            GameSaveLoad.LoadMapStar();
            GameSaveLoad.LoadUseCharacter();
            GameSaveLoad.LoadTrait();
            GameSaveLoad.LoadMaterial();
            GameSaveLoad.LoadTutorial();
            GameSaveLoad.LoadCostStrengthTime();
            CacheData.InitialSR();
            CacheData.lobbyType = 1;
        }

        MemberProfile.lastStage = 103020;
			MemberProfile.gold = 10000000;
			MemberProfile.gem = 10000000;

            CacheData.InitRandomHundred();
			CalculateGameTime.Create();
            PluginAppFlyer.Init("YOUR_APPSFLYER_DEV_KEY", "YOUR_APP_ID", "USD");
           
			
			// FBInitFinished continues with InitLoad, so the first asset check waits for this
			// init.
			FB.Init(new Facebook.InitDelegate(FBInitFinished), null, null);
		}
		else
		{
			InitLoad();
		}
		LocalNotificationPlugin.CleanNotification();
	}
	
	/// <summary>
	/// Loads all text tables once per process; isTxtRead guards repeat calls.
	/// </summary>
	public virtual void ReadTxt()
	{
		if (!isTxtRead)
		{
			MyTips.ReadNormal();
			WEAPONINFO.Read();
			TableCharacterStoryLine.Read();
			TableCharacterUp.Read();
			MemberUpTable.Read();
			TableCharacter.Read();
			TableCommodity.Read();
			TableItem.Read();
			TableStageSetting.Read();
			TableStageDescription.Read();
			TableCharacterDescription.Read();
			TableCommodityDescription.Read();
			TableWeaponCraft.Read();
			TableWeaponUpgrade.Read();
			TableWeaponTranslate.Read();
			TableMaterialTranslate.Read();
			TableTraitOpen.Read();
			TableTraitDetail.Read();
			TableTraitTranslate.Read();
			TableTraitPrice.Read();
			TableTutorial.Read();
			TableSkillCost.Read();
			TableIapTranslate.Read();
			TableNotice.Read();
			ROLEINFO.Read();
			isTxtRead = true;
		}
	}
	
	public virtual void Awake()
	{
		self = this;
	}
	
	public virtual void Start()
	{
		Init();
	}
	
	public virtual void FBInitFinished()
	{
		// ActivateApp runs only when LoadFirstInstall returns false.
		if (!GameSaveLoad.LoadFirstInstall())
		{
			FB.ActivateApp();
		}
		InitLoad();
	}
	
	/// <summary>
	/// Retry target of the patch download error alert; the button index is ignored.
	/// </summary>
	public virtual void OnReconnect(int button)
	{
		InitLoad();
	}
	
	/// <summary>
	/// The loop body runs once and breaks. It creates the download UI and lobby music if absent.
	/// Packs already listed are downloaded without refetching the list. Otherwise the list is
	/// downloaded: an error shows a retry alert, a false SetPackList falls back to saved dependency
	/// data, and a true one starts the downloads.
	/// </summary>
	public virtual IEnumerator CheckPatch(string path)
	{
		for (;;)
		{
			if (goRootDL == null)
			{
                goRootDL = Utility.CreatePrefabUseResources(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("Prefab/UI/", MyDevice.DevicePath), "RootDownLoad"));
				al = (AudioListener)goRootDL.GetComponentInChildren(typeof(AudioListener));
				uiDL = (UIDownLoad)goRootDL.GetComponentInChildren(typeof(UIDownLoad));
				uiDL.ShowProgress(false);
				uiDL.enabled = false;
				CacheData.musicLobby = SoundPlay.PlayLoopFromResources(1, "lobby");
			}
			if (GameAssetLoad.listPack.Count > 0)
			{
				InitDownLoadPack();
				yield return null;
				break;
			}
			WWW www = new WWW(path);
			yield return www;
			if (www.error != null)
			{
				AlertViewPlugin.showAlertView(MyTips.GetTip(10002), MyTips.GetTip(10003), new string[]
				{
					MyTips.GetTip(10001)
				}
				, new AlertViewPlugin.EventType_Int(this.OnReconnect));
			}
			else if (!GameAssetLoad.SetPackList(www.text))
			{
				FetchAssetDependFromClient();
			}
			else
			{
				InitDownLoadPack();
			}
			yield return null;
			break;
		}
	}
	
	public virtual void InitLoad()
	{
		string patchUrl = ServerCommunicate.FetchAssetBundleDownLoadPath("patch.xml");
		// A path of at most one character is treated as no download server; the lobby loads
		// directly.
		if (patchUrl.Length <= 1)
		{
			OnLobbyUILoadFinished(GameAssetLoad.LoadUI("Lobby", true, true));
		}
		else if (GameAssetLoad.listPack.Count <= 0 && !isFirst)
		{
			// Not the first run and nothing pending, so the patch check is skipped.
			FetchAssetDependFromClient();
		}
		else
		{
			StartCoroutine_Auto(CheckPatch(patchUrl));
		}
	}
	
	/// <summary>
	/// Called by MyAssetBundle after each pack loads. With an empty name, transformObject stays
	/// null from the last finished pack, so the code moves on to the next download.
	/// </summary>
	public virtual void TransformAssetToBytes(string abName)
	{
		uiDL.isDownLoad = false;
		Debug.Log("*GameInitial TransformAssetToBytes - AssetBundle = " + abName);
		if (abName != null && abName.Length > 0)
		{
			transformObject = MyAssetBundle.LoadAll(abName);
		}
		if (RuntimeServices.EqualityOperator(transformObject, null))
		{
			Debug.Log("*TransformAssetToBytes error : no assetbundle [ " + abName + " ] ");
			StartDownLoadPack();
		}
		else
		{
			GoTransform();
		}
	}
	
	public virtual void GoTransform()
	{
		// The pack is done: reset the position, fill the bar, and start the next download.
		if (transformIndex >= transformObject.Length)
		{
			transformIndex = 0;
			transformObject = null;
			uiDL.SetProgress(string.Empty, 1f);
			StartDownLoadPack();
		}
		else
		{
			// Progress is taken before the increment. With 10 assets at index 3, the bar shows 0.3
			// while the text reads (4 / 10).
			float progress = UnityBuiltins.parseFloat(transformIndex) / transformObject.Length;
			object asset = transformObject[transformIndex];
			if (!(asset is UnityEngine.Object))
			{
				asset = RuntimeServices.Coerce(asset, typeof(UnityEngine.Object));
			}
			MyAssetBundle.TransformAssetToByte((UnityEngine.Object)asset);
			transformIndex++;
			string message = string.Format("{0}({1} / {2})", new object[]
			{
				MyTips.GetTip(10008),
				transformIndex,
				transformObject.Length
			});
			uiDL.SetProgress(message, progress);
			// Converts the next asset on the next frame, so the progress display updates between
			// assets.
			StartCoroutine_Auto(WaitOneFrame());
		}
	}
	
	public virtual IEnumerator WaitOneFrame()
	{
		yield return null;
		GoTransform();
	}
	
	public virtual void InitDownLoadPack()
	{
		// Also sets the total shown by the download UI before the first pack starts.
		lastUpdatePack = GameAssetLoad.listPack[GameAssetLoad.listPack.Count - 1];
		Debug.Log("lastUpdatePack = " + lastUpdatePack);
		uiDL.totalDL = GameAssetLoad.listPack.Count;
		uiDL.ShowProgress(true);
		uiDL.enabled = true;
		StartDownLoadPack();
	}
	
	public virtual void StartDownLoadPack()
	{
		if (packIndex < GameAssetLoad.listPack.Count)
		{
			Resources.UnloadUnusedAssets();
			uiDL.isDownLoad = true;
			uiDL.SetDownLoad(string.Empty, packIndex + 1);
			string path = ServerCommunicate.FetchAssetBundleDownLoadPath(RuntimeServices.op_Addition(GameAssetLoad.listPack[this.packIndex], ".asset"));
			MyAssetBundle.Set(GameAssetLoad.listPack[this.packIndex], path, 1, null, new MyAssetBundle.onAssetBundleLoadFinished(this.TransformAssetToBytes));
			packIndex++;
		}
		else
		{
			// Clearing the list means a later InitLoad will not download the packs again.
			GameAssetLoad.listPack.Clear();
			StartCoroutine_Auto(FetchAssetDependFromServer());
		}
	}
	
	public virtual void FetchAssetDependFromClient()
	{
		string assetDepend = GameSaveLoad.LoadAssetDepend();
		// A non-empty saved copy is used; otherwise the data is fetched from the server.
		if (assetDepend.Length > 0)
		{
			GameAssetLoad.SetAssetDepend(assetDepend);
			OnLobbyUILoadFinished(GameAssetLoad.LoadUI("Lobby", true, true));
		}
		else
		{
			StartCoroutine_Auto(FetchAssetDependFromServer());
		}
	}
	
	public virtual IEnumerator FetchAssetDependFromServer()
	{

		string path = ServerCommunicate.FetchAssetBundleDownLoadPath("depend.xml");
		WWW www = new WWW(path);
		yield return www;
		if (www.error != null)
		{
			AlertViewPlugin.showAlertView(MyTips.GetTip(10002), MyTips.GetTip(10003), new string[]
			{
				MyTips.GetTip(10001)
			}
			, new AlertViewPlugin.EventType_Int(this.OnRetryAssetDepend));
			// Stops here. OnRetryAssetDepend starts a new fetch when the alert button is pressed.
			yield break;
		}
		// Saved so FetchAssetDependFromClient can reuse it on a later start.
		GameSaveLoad.SaveAssetDepend(www.text);
		GameAssetLoad.SetAssetDepend(www.text);
		OnLobbyUILoadFinished(GameAssetLoad.LoadUI("Lobby", true, true));
	}
	
	public virtual void OnRetryAssetDepend(int button)
	{
		StartCoroutine_Auto(FetchAssetDependFromServer());
	}
	
	public virtual void OnLobbyUILoadFinished(GameObject go)
	{
		GameAssetLoad.LoadAtlas("minirole");
		GameAssetLoad.LoadAtlas("loot");
		GameAssetLoad.LoadAtlas("icontech");
        GameAssetLoad.LoadAtlas("icon0");
		UIFont font = (UIFont)GameAssetLoad.LoadFont("candara");
		if (font != null)
		{
			// Puts these characters into the dynamic font's texture before the UI needs them.
			string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789@#%*/";
			font.dynamicFont.RequestCharactersInTexture(chars, font.dynamicFontSize, font.dynamicFontStyle);
		}
		// Non-empty only when InitDownLoadPack ran in this session.
		if (lastUpdatePack.Length > 0)
		{
			GameSaveLoad.SaveLastUpdate(lastUpdatePack);
		}
		ReadTxt();
		Component component = null;
		int lobbyType = CacheData.lobbyType;
		if (lobbyType == 0)
		{
			ManagerLobby.checkVer = false;
			// Takes the first ManagerLoginMenu, including inactive children; an instance must
			// exist.
			component = go.GetComponentsInChildren<ManagerLoginMenu>(true)[0];
			component.gameObject.SetActive(true);
		}
		else
		{
			if (lobbyType == 1)
			{
				component = go.GetComponentsInChildren<ManagerLobby>(true)[0];
				component.gameObject.SetActive(true);
			}
		}
		if (CacheData.musicLobby == null)
		{
			CacheData.musicLobby = SoundPlay.PlayLoopFromResources(1, "lobby");
		}
		// The download UI's listener is disabled before that UI is destroyed.
		if (al != null)
		{
			al.enabled = false;
		}
		ReleaseDownLoadUI();
		// Marks startup finished, so later Init calls go straight to InitLoad.
		isFirst = false;
	}
	
	public virtual void ReleaseDownLoadUI()
	{
		if (goRootDL != null)
		{
			UnityEngine.Object.Destroy(goRootDL);
			uiDL = null;
			al = null;
		}
	}
	
	public virtual void Main()
	{
	}
}
