/*
 * Shows the mission popup: when enabled it builds or reuses one ComMission row for each entry in
 * MissionData.listMissionData under uiTable and checks the row whose id matches
 * CacheData.missionActive. UpdateMissionData, called with a mission or null, fills the detail
 * labels and reward slots and stores the mission in CacheData.missionActive and nowMD. OnChallenge
 * checks the level limit and remaining attempts, may offer a gem purchase answered through
 * OnAskChallenge, and SendTaskChallenge posts two server requests whose replies lower the attempt
 * count and load the stage. The static self lets Active and other callers reach the single panel,
 * and OnDestroy clears the shared row list and sets MissionData.resetNow so the next instance
 * rebuilds its rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using FastShader;

[System.Serializable]
public class PopPanelMission : BasePopPanel
{
    public UILabel labelMissionSub;
    public UILabel labelRemainTime;
    public UILabel labelRemainCount;
    public UILabel labelPointSub;
    public UILabel labelPoint;
    public UILabel labelRewardSub;
    /// <summary>
    /// Parallel slot arrays: index i in each of these and in goReward belongs to the same reward
    /// slot that UpdateMissionData fills.
    /// </summary>
    public UILabel[] labelRewardPoint = new UILabel[5];
    public UILabel[] labelRewardCount = new UILabel[5];
    public UILabel labelDescription;
    public UILabel labelNoMission;
    public UILabel labeMore;
    public UILabel labelPage;
    public UILabel labaelBtnChallenge;

    public UISprite[] spriteRewardIcon = new UISprite[5];
    public GameObject[] goReward = new GameObject[5];
    public GameObject[] goPage;
    public GameObject goInfo;
    
    public UITable uiTable;
    public UIDraggablePanel draggablePanel;
    public UIButtonFunctionalIntegrate bfiChallenge;

    /// <summary>
    /// Mission last passed to UpdateMissionData; OnChallenge and OnAskChallenge read its level
    /// limit, remaining attempts and gem cost, and it stays null until the first non-null call.
    /// </summary>
    MissionData nowMD;
    /// <summary>
    /// Index into goPage of the visible page; OnMore advances it with wrap-around.
    /// </summary>
    int nowPage = 0;

    public static PopPanelMission self;

    // awake from BasePopPanel
    public override void Awake()
    {
        base.Awake();
        self = this;

        // The click is routed by method name, so renaming OnChallenge breaks the button.
        bfiChallenge.SetClickNotification(gameObject, "OnChallenge");

        // language
        labelSub.text = MyTips.GetTip(1003);
        labaelBtnChallenge.text = MyTips.GetTip(6005);
        labelPointSub.text = MyTips.GetTip(2005);
        labeMore.text = MyTips.GetTip(5038);
    }

    public override void OnEnable()
    {
        base.OnEnable();
        
        TableStageSetting.currentType = 2;
        ComponentSimpleMember.self.gameObject.SetActive(true);
        
        // Rows are rebuilt only when resetNow is set and missions exist; otherwise rows from an
        // earlier enable stay as they are.
        if(MissionData.resetNow == true && MissionData.listMissionData.Count > 0)
        {   
            // Rows below this count are reused and the rest are created, e.g. 3 existing rows and
            // 5 missions reuse rows 0-2 and create rows 3 and 4.
            int count = ComMission.list.Count;
            // Stays 0 when no mission matches CacheData.missionActive, so the first row is checked
            // by default.
            int activateIndex = 0;

            for(int i=0; i<MissionData.listMissionData.Count; i++)
            {   // current
                ComMission com = null;

                if(i >= count)
                {   // first
                    com = (ComMission)CreateCom(uiTable.transform).GetComponent(typeof(ComMission));
                    com.Set(MissionData.listMissionData[i]);
                }
                else
                {   // reset [ComMission.list == 10]
                    com = ComMission.list[i];
                    com.Set(MissionData.listMissionData[i]);
                }

                if(CacheData.missionActive == MissionData.listMissionData[i].id)
                    activateIndex = i;

                // Two-digit names keep text order equal to index order for indices 0 to 99, e.g.
                // index 7 becomes Com#07.
                com.gameObject.name = "Com#" + i.ToString("00");
                ((UICheckbox)com.gameObject.GetComponent(typeof(UICheckbox))).startsChecked = false;
            }

            // Only the matched row is checked after every row had startsChecked cleared; this
            // reads ComMission.list at the same indices used in the loop above.
            UICheckbox uicactive = (UICheckbox)ComMission.list[activateIndex].gameObject.GetComponent(typeof(UICheckbox));
            uicactive.isChecked = true;
            MissionData.resetNow = false;
        }
        else if (MissionData.listMissionData.Count == 0)
        {
            // With no missions the detail view shows its empty state and the Challenge button is
            // disabled.
            UpdateMissionData(null);
        }
    }
        
    public override void OnDestroy()
    {
        base.OnDestroy();
        // Clearing the static list stops a later panel from reusing destroyed rows, and resetNow
        // makes that panel rebuild them.
        ComMission.list.Clear();
        MissionData.resetNow = true;
    }

    public virtual void Start()
    {
        // language
        labelRewardSub.text = MyTips.GetTip(2006);
        labelNoMission.text = MyTips.GetTip(2007);

        // The page label is 1-based, e.g. the first of 3 pages shows "1 / 3".
        labelPage.text = (nowPage + 1) + " / " + goPage.Length;

        bfiChallenge.EnableButton(true);
        
    }

    public virtual void OnMore(GameObject go)
    {
        // The current page is hidden before advancing; with 3 pages, index 2 wraps to 0 and the
        // label returns to "1 / 3".
        goPage[nowPage].SetActive(false);
        
        nowPage++;
        if(nowPage >= goPage.Length)
            nowPage = 0;

        goPage[nowPage].SetActive(true);

        labelPage.text = (nowPage + 1) + " / " + goPage.Length;
    }

    public virtual void OnChallenge(GameObject go)
    {
        // A challenge is blocked only when the limit exceeds the player level plus one, e.g. at
        // level 9 a limit of 10 still passes.
        if (nowMD.limitLv > MemberProfile.lv + 1)
        {
            PopPanelAlertMessage.ActiveConfirm(MyTips.GetTip(7044), MyTips.GetTip(7045) , MyTips.GetTip(10001));
        }
        else if(nowMD.remainChallengeCount <= 0)
        {   // purchase

            // With no attempts left a purchase dialog opens; its buy button calls OnAskChallenge
            // by name with button 0, and the last argument comes from CanPurchaseWithGem.
            PopPanelAlertMessage.ActivePurchase(
                0,                                      // not use
                string.Empty,                           // not use
                ColdText.Combine(MyTips.GetTip(4028), new int[]{nowMD.gem}), // message
                gameObject,                             // send call
                "OnAskChallenge",                       // funcName  , if button "buy" (0) clicked
                new string[]{ MyTips.GetTip(3024), MyTips.GetTip(3025) },   // button message
                nowMD.gem.ToString(),                   // local
                1,                                      // stack
                MemberProfile.CanPurchaseWithGem(nowMD.gem) // have money, button close
            );

        }
        else
        {
            SendTaskChallenge();
        }
    }

    public virtual void OnAskChallenge(int button)
    {
        // Only button 0 is handled; any other index does nothing.
        switch(button)
        {
            case 0: // buy

                // The result tells whether the gem spend went through; on success the gem display
                // is refreshed before the challenge is sent, otherwise a yes/no alert hands off to
                // PopPanelIap.OnClickAlertIapGem.
                bool canBuy = MemberProfile.PurchaseWithGem(nowMD.gem); // gem--

                if (canBuy)
                {
                    UIResourcesInfo.self.RefreshGem();
                    SendTaskChallenge();
                }
                else
                    PopPanelAlertMessage.ActiveYesNo(
                        1000, MyTips.GetTip(7042), MyTips.GetTip(7039), 
                        new string[]{ MyTips.GetTip(10001), MyTips.GetTip(3025) }, // 10001 alert  , 3025 Confirm
                        PopPanelIap.OnClickAlertIapGem
                    );

                break;
        }
    }

    // [TaskChallenge - TaskTroops]
    public virtual void SendTaskChallenge()
    {
        // The wait overlay registered under "Camera" is hidden only in OnReceiveMissionTroop.
        ManagerWaitReceive.Show(transform, "Camera", "WaitReceive", WaitReceiveLayerOption.assign);

        // Both requests go out back to back without waiting for each other, and both use
        // CacheData.missionActive as the mission id.
        Hashtable taskChallengeData = new Hashtable();
        
        Hashtable bData = new Hashtable();
        taskChallengeData.Add("token", MemberProfile.token);
        bData.Add("role_f_id", MemberProfile.useCharacter);
        bData.Add("task_f_id", CacheData.missionActive);
        taskChallengeData.Add("data", bData);

        ServerCommunicate.CreateCommunicate(
            "TaskChallenge",
            ServerCommunicate.URL.TaskChallenge,
            taskChallengeData,
            false,
            OnReceiveTaskChallenge
        );

        Hashtable sendTaskTroopData = new Hashtable();
        Hashtable taskTroopData = new Hashtable();
        
        sendTaskTroopData.Add("token", MemberProfile.token);
        taskTroopData.Add("task_id", CacheData.missionActive);
        sendTaskTroopData.Add("data", taskTroopData);

        ServerCommunicate.CreateCommunicate(
            "TaskTroops",
            ServerCommunicate.URL.TroopsList,
            sendTaskTroopData,
            OnReceiveMissionTroop
        );
    }

    // OnReceiveChallenge
    public virtual void OnReceiveTaskChallenge(string data)
    {
        LitJson.JsonData json = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);

        // Only a result of "1" counts; the count drops by one but is clamped, so 0 stays 0.
        if(json["result"].ToString() == "1")
        {
            MissionData md = MissionData.GetData(CacheData.missionActive);
            md.remainChallengeCount = Mathf.Max(0, md.remainChallengeCount - 1);
        }
    }

    // OnReceiveMissionTroop
    public virtual void OnReceiveMissionTroop(string data)
    {
        ManagerWaitReceive.Hide("Camera");
        ReceiveData.jsonMissionTroop = LitJson.JsonMapper.ToObject<LitJson.JsonData>(data);
        Debug.Log("*OnReceiveMissionTroop : " + data);
        // On any result other than "1" the stored troop data is discarded and the panel stays
        // open.
        if(ReceiveData.jsonMissionTroop["result"].ToString() != "1")
            ReceiveData.jsonMissionTroop = null;
        else
        {
            // nextScene is set before the loading scene is loaded so that scene knows which stage
            // to open.
            ManagerLoading.nextScene = "Scene_Stage";
            Application.LoadLevel("Scene_Loading");
        }
    }
        
    // spawn missionData - click
    public virtual void UpdateMissionData(MissionData md)
    {   // reset - if md is null
        // A null mission sets missionActive to -1, hides the details and disables the Challenge
        // button.
        if(md == null)
        {   
            labelMissionSub.text = string.Empty;
            labelNoMission.enabled = true;
            labelPage.enabled = false;
            labeMore.enabled = false;
            //hideAll
            goInfo.SetActive(false);
            CacheData.missionActive = -1;

            FSTool.EnableButton(bfiChallenge, null, false);
        }
        else
        {
            goInfo.SetActive(true);
            labelNoMission.enabled = false;
            labelPage.enabled = true;
            labeMore.enabled = true;
            CacheData.missionActive = md.id;
            nowMD = md;

            labelMissionSub.text = md.subject;
            labelRemainCount.text = ColdText.Combine(MyTips.GetTip(2003) , new int[]{md.remainChallengeCount});
            labelPoint.text = string.Empty + md.nowPoint + " p";
            labelDescription.text = md.description;

            int i = 0;
            
            // i is shared by both loops: the first fills slots 0 to rewardPoint.Count-1 using
            // md.reward at the same index, the second hides the rest, e.g. 3 rewards with 5 slots
            // fill 0-2 and hide 3-4.
            for( ; i<md.rewardPoint.Count; i++)
            {
                goReward[i].SetActive(true);
                labelRewardPoint[i].gameObject.SetActive(true);
                labelRewardCount[i].gameObject.SetActive(true);
                spriteRewardIcon[i].gameObject.SetActive(true);

                labelRewardPoint[i].text = string.Empty + md.rewardPoint[i] + " p";

                TableReward table = TableReward.GetData(md.reward[i]);
                
                // Types 1 and 6 take names from item tables and 2 and 3 use fixed tips; type 4 and
                // any other type leave the count label text unchanged.
                switch(table.type)
                {
                    case 1:
                        labelRewardCount[i].text = TableCommodityDescription.GetData(table.idItem).name + " " + table.count;
                        break;
                    case 2:
                        labelRewardCount[i].text = MyTips.GetTip(3001) + " " + table.count;
                        break;
                    case 3:
                        labelRewardCount[i].text = MyTips.GetTip(3002) + " " + table.count;
                        break;
                    case 4:
                        break;
                    case 6:
                        labelRewardCount[i].text = TableMaterialTranslate.GetData(table.idItem) + " " + table.count;
                        break;
                }
                
                // The icon is set for every slot whatever the reward type.
                FSTool.SetIcon(spriteRewardIcon[i], table.atlasName, 
                                                    table.spriteName);
                
            }

            for( ; i<goReward.Length; i++)
            {
                goReward[i].SetActive(false);
            }
        }
    }

    public virtual void UpdateMissionTime(TimeSpan ts)
    {
        // Days are folded into hours, e.g. 1 day 2 h 5 min 3 s shows " 26 : 05 : 03".
        labelRemainTime.text = ColdText.Combine(
                        MyTips.GetTip(2002), 
                        new string[]{string.Format(" {0} : {1} : {2}", ts.Days*24+ts.Hours, ts.Minutes.ToString("00"), ts.Seconds.ToString("00"))}
                    );
    }

    public virtual void CloseMission(MissionData md, bool repos)
    {
        // The row list shrinks first; if repos is false or no missions remain, the detail view is
        // reset to its empty state.
        MissionData.listMissionData.Remove(md);

        if(repos && MissionData.listMissionData.Count > 0)
            uiTable.repositionNow = true;
        else
            UpdateMissionData(null);
    }

    // create component
    GameObject CreateCom(Transform parent)
    {
        GameObject goCom = null;
        Transform transCom = null;

        // The row prefab is parented under uiTable with unit scale and zero position, so its place
        // comes from the table's layout.
        goCom = GameAssetLoad.LoadUI("ComMission", false);
        transCom = goCom.transform;
        transCom.parent = parent;
        transCom.localScale = Vector3.one;
        transCom.localPosition = Vector3.zero;

        return goCom;
    }

    // ========== static ========== //
    public static void Active()
    {
        // After loading, the next line relies on self having been set by the new panel's Awake.
        if(self == null)
            GameAssetLoad.LoadUI("PopPanelMission", false);

        self.gameObject.SetActive(true);
    }
}
