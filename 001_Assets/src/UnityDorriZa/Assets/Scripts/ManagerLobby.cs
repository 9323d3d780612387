/*
 * Runs the lobby screen. Awake sets the static instance, shows the map, hides the discount markers
 * and subscribes to activity events. Start fills in button captions and click handlers, then
 * scrolls the drag camera to the current stage. Each resume, and the closing of the master
 * level-up popup, starts a chain: the daily-award check, then an asset bundle version check if the
 * app was paused at least 1800 seconds, then an event-update request, then one request per pending
 * event code, then the check for character 6030001. OnCloseDailyAward ends the chain by attaching
 * the tutorial and notification components.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class ManagerLobby : MonoBehaviour {
  /// <summary>
  /// Static handle set in Awake; whichever lobby instance woke last overwrites it.
  /// </summary>
  [NonSerialized]
  static public ManagerLobby self;

  public UILabel labelBtnFriend;
  public UILabel labelBtnMission;
  public UILabel labelBtnAdventure;
  public UILabel label_btn_vip;
  public GameObject goMap;
  public GameObject goBgLobby;
  /// <summary>
  /// Start indexes entries 0 to 8, so nine listeners are needed, in this order: friend, mission,
  /// prepare, VIP, announcement, reward, tutorial, option, quit.
  /// </summary>
  public UIEventListener[] buttonEventListeners;
  /// <summary>
  /// Awake hides every entry; OnActivityFinished reads index 0 for the prepare discount and index 1
  /// for the VIP discount, so at least two entries are needed.
  /// </summary>
  public GameObject[] go_discount;
  public Transform nodeNotification;
  public Transform markStage;
  public Transform newStage;
  public UIDraggableCamera draggableCamera;
  public ParticleSystem particleVIPBtn;

  [HideInInspector]
  public DateTime pauseTime;

  public void Awake() {
    self = this;

    goMap.SetActive(true);
    CalculateGameTime.self.SaveGameTimeNow();

    // always use Tutorial NGUI mask in lobby
    UICameraMaskController.ChangeAllMask("Tutorial");

    // The VIP button particle plays only for players who are not local VIPs.
    if (VIP.IsLocalVIP()) {
      this.particleVIPBtn.Stop();
    } else {
      this.particleVIPBtn.Play();
    }

    // close all discount
    for (int i = 0; i < go_discount.Length; i++)
      go_discount[i].SetActive(false);

    // Registered under key -1; OnDestroy removes the same key and handler pair, so the two calls
    // must stay in step.
    FSActivity.AddEvent(-1, this.OnActivityFinished);
  }

  [NonSerialized]
  static public bool checkVer = true;
  public void Start() {
    MyCharacterInfo.SetSelect(MemberProfile.useCharacter);

    labelBtnFriend.text = MyTips.GetTip(1004);
    labelBtnMission.text = MyTips.GetTip(1003);
    labelBtnAdventure.text = MyTips.GetTip(1002);
    label_btn_vip.text = MyTips.GetTip(1015);

    // The index order here must match the order of the listeners assigned in the inspector.
    buttonEventListeners[0].onClick = OnClickFriend;
    buttonEventListeners[1].onClick = OnClickMission;
    buttonEventListeners[2].onClick = OnClickPrepare;
    buttonEventListeners[3].onClick = OnClickVIP;
    buttonEventListeners[4].onClick = OnClickAnnouncement;
    buttonEventListeners[5].onClick = OnClickReward;
    buttonEventListeners[6].onClick = OnClickTutorial;
    buttonEventListeners[7].onClick = this.OnClickOption;

    // The quit button is forced visible before its handler is attached.
    var button_quit = buttonEventListeners[8].gameObject;
    button_quit.SetActive(true);
    buttonEventListeners[8].onClick = OnClickQuit;

    // Resetting to DateTime.MinValue makes the first resume measured against it far exceed 1800
    // seconds, so that first resume reaches the version check unless the daily-award check stops
    // it.
    pauseTime = new DateTime(DateTime.MinValue.Ticks);
    // A pending master stage shows the level-up popup first; resume checks are then delayed until
    // the popup closes. Setting the value to -1 keeps the popup from showing again.
    if (CacheData.newMasterStage > 0) {
      PopPanelMasterLvUp.Active();
      PopPanelMasterLvUp.self.closeNoticeTarget = this.gameObject;
      // This name is resolved as a message, so it must match the OnMasterLvUpClose method exactly.
      PopPanelMasterLvUp.self.closeNoticeFunctionName = "OnMasterLvUpClose";
      PopPanelStage.newMaster = CacheData.newMasterStage;
      CacheData.newMasterStage = -1;
    }
    else
      OnApplicationPause(false);

    newStage.gameObject.SetActive(CacheData.isAdvanceStage);
    // For stages past 101005, the camera moves only vertically, by the y distance from stage
    // 101001 to the current stage. Scaling by (0,1,0) zeroes x and z. For example, a current stage
    // at y=12 and stage 101001 at y=2 move the camera up by 10.
    if(ComponentStageInfo.activeID > 101005) {
      ComponentStageInfo c = ComponentStageInfo.GetCurrent();
      // With no current stage, the camera stays where it is.
      if (c == null) return;

      ComponentStageInfo c1 = ComponentStageInfo.Get(101001);
      Vector3 v2 = c.transform.position;
      Vector3 v3 = c1.transform.position;
      Vector3 v4 = Vector3.Scale(v2 - v3, new Vector3(0, 1, 0));
      // If the field was not set in the inspector, the camera registered as "DragCamera" is looked
      // up.
      if(draggableCamera == null)
        draggableCamera = (UIDraggableCamera)(UICameraMaskController.GetCamera("DragCamera").GetComponent(typeof(UIDraggableCamera)));
      draggableCamera.transform.position += v4;
    }
  }

  public void OnDestroy() {
    FSActivity.DelEvent(-1, this.OnActivityFinished);
  }

  /// <summary>
  /// The argument is not read, which lets OnCloseDailyAward pass null.
  /// </summary>
  public void OnActivityFinished(CalculateCountDown ccd) {
    go_discount[0].SetActive(FSActivity.HaveDiscountForPrepare());
    go_discount[1].SetActive(FSActivity.HaveDiscountForVIP());
  }

  public void OnClickQuit(GameObject go) {
    Application.Quit();
  }

  /// <summary>
  /// Opening the friend panel clears its badge. Event code 3 is also removed, and the list is saved
  /// only when the code was actually present.
  /// </summary>
  public void OnClickFriend(GameObject go) {
    PopPanelFriend.Active();

    UILobbyButtonNew.ShowFriend(false);
    if (CacheData.eventUpdate.Contains(3)) {
      CacheData.eventUpdate.Remove(3);
      GameSaveLoad.SaveEventUpdate();
    }
  }

  /// <summary>
  /// Same pattern as the friend button, for event code 5.
  /// </summary>
  public void OnClickMission(GameObject go) {
    PopPanelMission.Active();

    UILobbyButtonNew.ShowMission(false);
    if (CacheData.eventUpdate.Contains(5)) {
      CacheData.eventUpdate.Remove(5);
      GameSaveLoad.SaveEventUpdate();
    }
  }

  public void OnClickPrepare(GameObject go) {
    PopPanelPrepare.Active();
  }

  public void OnClickVIP(GameObject go) {
    PopPanelVIP.Active();
  }

  public void OnClickTutorial(GameObject go) {
    // open first Tutorial
    PopPanelTutorial.Active(1, 1);
  }

  public void OnClickOption(GameObject go) {
    OptionPopPanel.Active();
  }

  /// <summary>
  /// Same pattern as the friend button, for event code 4.
  /// </summary>
  public void OnClickAnnouncement(GameObject go) {
    PopPanelAnnouncement.Active();

    UILobbyButtonNew.ShowAnnouncement(false);
    if (CacheData.eventUpdate.Contains(4)) {
      CacheData.eventUpdate.Remove(4);
      GameSaveLoad.SaveEventUpdate();
    }
  }

  public void OnClickReward(GameObject go) {
    PopPanelReward.Active();
  }

  /// <summary>
  /// Called by name from the level-up popup's close notice, so the delayed resume checks run now.
  /// </summary>
  public void OnMasterLvUpClose(GameObject go) {
    OnApplicationPause(false);
  }

  /// <summary>
  /// True records the pause time. False runs the resume chain.
  /// </summary>
  public void OnApplicationPause(bool pauseStatus) {
    if (pauseStatus == true) {
      pauseTime = DateTime.Now;
    }
    else {
      // process daily award
      if (CacheData.NeedCheckDailyAward()) {
        // A pending daily award only offers a restart and returns, so the version and event checks
        // are skipped.
        PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(7036), MyTips.GetTip(10001), ManagerReceive.OnConfirmRestartGame);
        return;
      }

      // For example, a pause at 10:00:00 resumed at 10:29:59 is 1799 seconds and does nothing
      // more. Resuming at 10:30:00 gives 1800 seconds and starts the check.
      if ((DateTime.Now - pauseTime).TotalSeconds >= 1800) {
        StartCoroutine(CheckAssetBundleVer());
      }
    }
  }

  /// <summary>
  /// Shows the spinner and downloads patch.xml. An empty download path skips straight to
  /// CheckEvent.
  /// </summary>
  public IEnumerator CheckAssetBundleVer() {
    // show wait
    ManagerWaitReceive.Show(this.transform, "Camera", "WaitReceive", WaitReceiveLayerOption.assign);

    string path = ServerCommunicate.FetchAssetBundleDownLoadPath("patch.xml");

    if (path.Length > 0) {
      WWW www = new WWW(path);
      yield return www;

      // A failed download hides the spinner and offers a restart; the event check is not run.
      if (www.error != null) {
        ManagerWaitReceive.Hide("Camera");
        PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(10003), MyTips.GetTip(10001), ManagerReceive.OnConfirmRestartGame);
      }
      else {
        // When SetPackList returns true, the game asks for a restart. When it returns false, the
        // chain continues to CheckEvent.
        if (GameAssetLoad.SetPackList(www.text)) {
          ManagerWaitReceive.Hide("Camera");
          PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(10002), MyTips.GetTip(7037), MyTips.GetTip(10001), ManagerReceive.OnConfirmRestartGame);
        }
        else
          CheckEvent();
      }
    }
    else
      CheckEvent();
  }

  public void CheckEvent() {
    // Sends the locally pending event codes and registers two receivers:
    // ManagerReceive.OnReceiveEventUpdate and this class's OnReceiveEventUpdate.
    ServerCommunicate.CreateCommunicate("EventUpdate", ServerCommunicate.URL.EventUpdate, CacheData.GetEventUpdateSendData(),
      new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveEventUpdate), new ServerCommunicate.OnReceive(OnReceiveEventUpdate)
    );
  }

  public void OnReceiveEventUpdate(string data1) {
    // An empty pending list jumps straight to the end step.
    if (CacheData.eventUpdate.Count == 0) {
      OnReceiveEnd(string.Empty);
      return;
    }

    // Code 9 takes priority. It is removed and saved, the change-version confirm is shown, and no
    // other codes are requested.
    if (CacheData.eventUpdate.Contains(9)) {
      ManagerWaitReceive.Hide("Camera");
      CacheData.eventUpdate.Remove(9);
      GameSaveLoad.SaveEventUpdate();

      PopPanelAlertMessage.ActiveConfirm(string.Empty, MyTips.GetTip(10004), MyTips.GetTip(10001), 
        ManagerReceive.OnConfirmChangeVer);
      return;
    }

    bool bEvent = false;
    // One token table is shared by every request queued below.
    Hashtable ht = new Hashtable();
    ht.Add("token", MemberProfile.token);
    // Only the request for the last code in the list carries OnReceiveEnd. For example, with
    // [1,4,6] the friend-message and announcement requests have no end callback, and the IapList
    // request continues the chain.
    int eo = CacheData.eventUpdate[CacheData.eventUpdate.Count - 1];
    if (CacheData.eventUpdate.Contains(1)) {
      bEvent = true;
      UILobbyButtonNew.ShowFriend(true);
      if (eo == 1) {
        ServerCommunicate.CreateCommunicate("FriendMessage", ServerCommunicate.URL.FriendMessage, ht,
          false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveMessageList), new ServerCommunicate.OnReceive(OnReceiveEnd)
        );
      }
      else {
        ServerCommunicate.CreateCommunicate("FriendMessage", ServerCommunicate.URL.FriendMessage, ht,
          false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveMessageList)
        );
      }
    }

    if (CacheData.eventUpdate.Contains(2)) {
      bEvent = true;
      UILobbyButtonNew.ShowAward(true);
      if (eo == 2) {
        ServerCommunicate.CreateCommunicate("MemberAwardList", ServerCommunicate.URL.AwardList, ht,
          false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveMemberReward), new ServerCommunicate.OnReceive(OnReceiveEnd)
        );
      }
      else {
        ServerCommunicate.CreateCommunicate("MemberAwardList", ServerCommunicate.URL.AwardList, ht,
          false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveMemberReward)
        );
      }
    }

    if (CacheData.eventUpdate.Contains(3)) {
      bEvent = true;
      // Codes 1 and 3 both light the friend badge; only code 3 is cleared when the friend panel
      // opens.
      UILobbyButtonNew.ShowFriend(true);
      if (eo == 3) {
        ServerCommunicate.CreateCommunicate("FriendList", ServerCommunicate.URL.FriendList, ht,
        false, new ServerCommunicate.OnReceive(ManagerReceive.ReceiveFriendList), new ServerCommunicate.OnReceive(OnReceiveEnd)
        );
      }
      else {
        ServerCommunicate.CreateCommunicate("FriendList", ServerCommunicate.URL.FriendList, ht,
        false, new ServerCommunicate.OnReceive(ManagerReceive.ReceiveFriendList)
        );
      }

    }

    if (CacheData.eventUpdate.Contains(4)) {
      bEvent = true;
      UILobbyButtonNew.ShowAnnouncement(true);
      if (eo == 4) {
        ServerCommunicate.CreateCommunicate("Announcement", ServerCommunicate.URL.Announcement, ht,
        false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveAnnouncement), new ServerCommunicate.OnReceive(OnReceiveEnd)
        );
      }
      else {
        ServerCommunicate.CreateCommunicate("Announcement", ServerCommunicate.URL.Announcement, ht,
        false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveAnnouncement)
        );
      }

    }

    if (CacheData.eventUpdate.Contains(5)) {
      bEvent = true;
      UILobbyButtonNew.ShowMission(true);
      // Codes 5 to 8 are removed here, so the save below keeps only codes 1 to 4 and 10 pending.
      CacheData.eventUpdate.Remove(5);
      if (eo == 5) {
        ServerCommunicate.CreateCommunicate("MissionList", ServerCommunicate.URL.TaskList, ht,
        false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveMissionList), new ServerCommunicate.OnReceive(OnReceiveEnd)
        );
      }
      else {
        ServerCommunicate.CreateCommunicate("MissionList", ServerCommunicate.URL.TaskList, ht,
        false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveMissionList)
        );
      }
    }

    if (CacheData.eventUpdate.Contains(6)) {
      bEvent = true;
      CacheData.eventUpdate.Remove(6);
      if (eo == 6) {
        ServerCommunicate.CreateCommunicate("IapList", ServerCommunicate.URL.IapList, ht,
          new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveIap), new ServerCommunicate.OnReceive(OnReceiveEnd)
        );
      }
      else {
        ServerCommunicate.CreateCommunicate("IapList", ServerCommunicate.URL.IapList, ht,
          new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveIap)
        );
      }
    }

    if (CacheData.eventUpdate.Contains(7)) {
      bEvent = true;
      CacheData.eventUpdate.Remove(7);
      if (eo == 7) {
        ServerCommunicate.CreateCommunicate("DailyAwardTable", ServerCommunicate.URL.DailyAwardTable, ht,
        false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveDailyAwardTable), new ServerCommunicate.OnReceive(OnReceiveEnd)
        );
      }
      else {
        ServerCommunicate.CreateCommunicate("DailyAwardTable", ServerCommunicate.URL.DailyAwardTable, ht,
        false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveDailyAwardTable)
        );
      }
    }

    if (CacheData.eventUpdate.Contains(8)) {
      bEvent = true;
      CacheData.eventUpdate.Remove(8);
      if (eo == 8) {
        ServerCommunicate.CreateCommunicate("AwardTable", ServerCommunicate.URL.AwardTable, ht,
          false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveAwardTable), new ServerCommunicate.OnReceive(OnReceiveEnd)
        );
      }
      else {
        ServerCommunicate.CreateCommunicate("AwardTable", ServerCommunicate.URL.AwardTable, ht,
          false, new ServerCommunicate.OnReceive(ManagerReceive.OnReceiveAwardTable)
        );
      }
    }

    if (CacheData.eventUpdate.Contains(10)) {
      bEvent = true;

      if (eo == 10) {
        // Code 10 goes through FetchGameConst, which gets OnReceiveEnd only when 10 is the last
        // code.
        ManagerReceive.FetchGameConst(OnReceiveEnd);
      }
      else {
        ManagerReceive.FetchGameConst(null);
      }
    }

    // The queued requests are sent together, then the pruned list is saved. If none of the handled
    // codes were present, the chain ends at once.
    if (bEvent) {
      // start send
      ServerCommunicate.SendImmediately();

      GameSaveLoad.SaveEventUpdate();
    }
    else {
      OnReceiveEnd(string.Empty);
    }
  }

  /// <summary>
  /// The payload is ignored; this only moves on to the character check.
  /// </summary>
  public void OnReceiveEnd(string data) {
    CheckJenny();
  }

  public void CheckJenny() {
    // If character 6030001 is missing from local data, a purchase request is sent. Otherwise the
    // spinner is hidden and the chain finishes directly.
    if (MyCharacterInfo.GetData(6030001) == null) {
      ManagerReceive.SendPurchaseCharacter(6030001, true, OnPurchaseJennyFinished);
    }
    else {
      ManagerWaitReceive.Hide("Camera");
      OnCloseDailyAward(null);
    }
  }

  public void OnPurchaseJennyFinished(string msg) {
    ManagerWaitReceive.Hide("Camera");
    // Records the character locally with 2 and zeroed arrays and saves characters and weapons. The
    // first-hero popup's close notice then calls OnCloseDailyAward by name.
    MyCharacterInfo.Add(6030001, 2, new int[3]{ 0, 0, 0}, new int[3]{ 0, 0, 0}, null);
    GameSaveLoad.SaveCharacterInfo();
    GameSaveLoad.SaveOwnWeapon();

    PopPanelSelectFirstHero.Active();
    PopPanelSelectFirstHero.self.closeNoticeTarget = this.gameObject;
    PopPanelSelectFirstHero.self.closeNoticeFunctionName = "OnCloseDailyAward";
  }

  /// <summary>
  /// End of the resume chain. Components are added only if absent, so repeated resumes never stack
  /// duplicates. parentNotification is assigned before ManagerLobbyMessage.Start runs, because
  /// Unity calls Start after AddComponent returns.
  /// </summary>
  public void OnCloseDailyAward(GameObject go) {
    // tutorial check should start after daily award
    if (this.gameObject.GetComponent(typeof(UITutorialCheck)) == null)
      this.gameObject.AddComponent(typeof(UITutorialCheck));

    ManagerLobbyMessage lm = (ManagerLobbyMessage)this.gameObject.GetComponent(typeof(ManagerLobbyMessage));
    if (lm == null)
      lm = (ManagerLobbyMessage)this.gameObject.AddComponent(typeof(ManagerLobbyMessage));
    lm.parentNotification = nodeNotification;

    // shield point hasn't been consumed completely.
    if (CacheData.show_shieldshop) {
      // The shield shop is shown once, then its flag is cleared.
      PopPanelShieldShop2.Active();
      CacheData.show_shieldshop = false;
    }
    // Refreshes the discount markers, which Awake left hidden.
    OnActivityFinished(null);
  }
}
