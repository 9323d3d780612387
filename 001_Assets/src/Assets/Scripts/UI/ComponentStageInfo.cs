/*
 * Drives one stage button on the stage select map. Init finds the id from the object's name and
 * wires child references by their names. Init must run before Awake, which does nothing unless
 * bInit is set. Awake registers the button in the static table, then either locks and greys a
 * stage past the last cleared one or shows its stars and challenge marker. OnEnable adds an event
 * badge from discounts and bonuses. Selection is shared through activeID: OnActivate records it
 * and moves the lobby markers, and a second OnClick on the active, unlocked stage opens
 * PopPanelStage.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
[AddComponentMenu("Fantashooting/UI/Component/Stage Info")]
public class ComponentStageInfo : MonoBehaviour
{
    public GameObject goStarGroup;
    public UISprite spriteBlock;
    public UISprite spriteLock;
    public UISprite[] spriteStar = new UISprite[StageData.max];
    public UILabel labelStageNumber;
    public UICheckbox checkBox;
    public Transform parentSelect;
    public Transform parentFriendIcon;
    /// <summary>
    /// Set only at the end of Init; Awake relies on it to know the references are wired.
    /// </summary>
    public bool bInit;
    public int id;

    [HideInInspector]
    public Transform cacheTransform;
    [HideInInspector]
    public int discount_stage_stg;
    [HideInInspector]
    public int discount_master_stg;
    [HideInInspector]
    public int[] bonus = new int[3] { 0, 0, 0 };
    [HideInInspector]
    public GameObject go_stage_activity;

    /// <summary>
    /// 0 means the next click on the active stage only arms it; 1 means the next click opens the
    /// stage panel.
    /// </summary>
    private int touchCount = 0;

    /// <summary>
    /// Id of the selected stage, shared by every button; its starting value decides which stage
    /// starts selected.
    /// </summary>
    [System.NonSerialized]
    public static int activeID = 101001;
    /// <summary>
    /// Maps id to button, filled in Awake; a later button with the same id replaces the earlier
    /// one.
    /// </summary>
    [System.NonSerialized]
    public static Hashtable table = new Hashtable();
    [System.NonSerialized]
    public static ComponentStageInfo current;

    public void Init()
    {
        // Takes everything after the first five characters as the id, so a name like "Stage101003"
        // gives 101003; a name without digits there makes int.Parse throw.
        id = int.Parse(this.gameObject.name.Substring(5));
        cacheTransform = this.transform;
        foreach (Transform t in cacheTransform)
        {
            GameObject go = t.gameObject;

            // Children are matched by lower-cased name; any other child is ignored.
            switch (go.name.ToLower())
            {
                // 明星群組
                case "star":
                    goStarGroup = go;
                    // 星星們
                    foreach (Transform childT in t)
                    {
                        GameObject goChild = childT.gameObject;
                        // Star children are named "star" plus an index, so "star2" fills
                        // spriteStar[2]; the index must be below StageData.max.
                        int i = int.Parse(goChild.name.Substring("star".Length));
                        spriteStar[i] = (UISprite)goChild.GetComponent(typeof(UISprite));
                    }
                    break;
                case "playericon":
                    parentFriendIcon = t;
                    break;
                case "stagebutton":
                    // Sets up a one-shot ease-out scale to 1.1; each finish calls OnTween, which
                    // reverses it while this stage is active, giving a pulse.
                    TweenScale tweenScale = (TweenScale)go.GetComponent(typeof(TweenScale));
                    if (tweenScale)
                    {
                        tweenScale.eventReceiver = this.gameObject;
                        tweenScale.callWhenFinished = "OnTween";
                        tweenScale.method = UITweener.Method.EaseOut;
                        tweenScale.style = UITweener.Style.Once;
                        tweenScale.from = new Vector3(1, 1, 1);
                        tweenScale.to = new Vector3(1.1f, 1.1f, 1);
                        tweenScale.animationCurve = new UnityEngine.AnimationCurve(new Keyframe[] { new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0) });
                    }

                    // Button Item
                    foreach (Transform childT in t)
                    {
                        GameObject goChild = childT.gameObject;
                        switch (goChild.name.ToLower())
                        {
                            case "stagenumber":
                                // 關卡編號
                                labelStageNumber = (UILabel)goChild.GetComponent(typeof(UILabel));
                                // 顯示 '章節-關卡' 格式
                                labelStageNumber.text = ((id / 1000 % 10 - 1) * 20 + id % 100).ToString();
                                labelStageNumber.MarkAsChanged();
                                break;
                            case "stagelocked":
                                // 鎖頭
                                spriteLock = (UISprite)goChild.GetComponent(typeof(UISprite));
                                break;
                            case "spritecheck":
                                // 挑中時圖示
                                parentSelect = childT;
                                break;
                            case "stageblock":
                                // 背景塊
                                spriteBlock = (UISprite)goChild.GetComponent(typeof(UISprite));
                                break;
                        }
                    }
                    break;
            }
        }

        checkBox = (UICheckbox)this.gameObject.GetComponent(typeof(UICheckbox));
        bInit = true;
    }

    public void Awake()
    {
        if (!bInit)
        {
            Debug.Log("ComponentStageInfo Init Warning : " + id);
            return;
        }
        // Registered before the lock check, so Get finds locked stages too.
        table[id] = this;

        // Restores the selected look when this is the active stage, and arms it so the next click
        // opens the panel.
        if (activeID == id)
        {
            checkBox.isChecked = true;
            touchCount = 1;
        }

        if (cacheTransform == null)
            cacheTransform = this.transform;

        Vector3 offset;
        
        // 關閉/啟用明星
        if (MemberProfile.GetLastStage() < id)
        {
            // Stages past the last cleared one hide their stars and show the lock. Multiplying by
            // Color.gray halves each colour channel and keeps alpha.
            goStarGroup.SetActive(false);
            // 鎖頭
            spriteLock.gameObject.SetActive(true);
            // 變灰
            spriteBlock.color = spriteBlock.color * Color.gray;
            labelStageNumber.color = labelStageNumber.color * Color.gray;
            labelStageNumber.effectColor = labelStageNumber.effectColor * Color.gray;        
        }
        else
        {
            goStarGroup.SetActive(true);
            spriteLock.gameObject.SetActive(false);
            // 設定星星
            StageData info = MemberProfile.stageData[id] as StageData;
            // With no saved data for the stage, no star is lit; otherwise the first info.star
            // sprites are, so star must not exceed the array length.
            if (info != null)
            {
                for(int i = 0; i < info.star; i++)
                {
                    spriteStar[i].spriteName = "star1";
                }
            }
            
            // 挑戰關判斷
            int recindex = TableStageSetting.GetIndex(id);
            // Compares the player level with the index TableStageSetting gives for this stage. A
            // higher level marks the challenge as passed, an equal level shows the challenge bar,
            // and a lower level changes nothing.
            if (MemberProfile.lv > recindex)
            {
                // 已過挑戰關
                spriteBlock.spriteName = "menu_018Pro";
            }
            else if (MemberProfile.lv == recindex)
            {
                // 挑戰關
                var recinfo = TableStageSetting.list[recindex];
                GameObject markRecmd = GameAssetLoad.LoadUI("ComStageMasterBar", false);
                markRecmd.transform.parent = parentSelect;
                markRecmd.transform.localScale = Vector3.one;
                markRecmd.transform.localPosition = Vector3.zero;
                // 設定挑戰關血條長度
                UISprite[] markSprs = markRecmd.GetComponentsInChildren<UISprite>();
                int j = 0, len = markSprs.Length;
                for (; j < len; j++)
                {
                    if (markSprs[j].type == UISprite.Type.Filled)
                    {
                        // The float cast avoids integer division; exp 300 against masterExp 1200
                        // fills 0.25. Only the first filled sprite is set.
                        markSprs[j].fillAmount = MemberProfile.exp / (float)recinfo.masterExp;
                        break;
                    }                    
                }
            }
        }

        // 好友位置置前
        offset = parentFriendIcon.localPosition;
        // Moves the friend icons forward on z so they draw in front of the button.
        offset.z = -100;
        parentFriendIcon.localPosition = offset;
    }

    public void OnEnable()
    {
        if (activeID == id)
            UIFriendStage.PlayTween(activeID, true);
        // A value below 100 means a discount. Both discounts give Event_01c, only the stage one
        // gives Event_01a and only the master one gives Event_01b. With neither, a freshly fetched
        // bonus gives Event_02, and otherwise an existing badge is hidden.
        discount_stage_stg = FSActivity.FetchDiscountForStageStrength(id);
        discount_master_stg = FSActivity.FetchDiscountForMasterStrength(id);
        if (discount_stage_stg < 100 && discount_master_stg < 100)
            CreateActivityCom("Event_01c");
        else if (discount_stage_stg < 100)
            CreateActivityCom("Event_01a");
        else if (discount_master_stg < 100)
            CreateActivityCom("Event_01b");
        else if (HaveBonus(true))
            CreateActivityCom("Event_02");
        else if (go_stage_activity != null)
            go_stage_activity.SetActive(false);
    }

    public void OnDisable()
    {
        touchCount = 0;
        if (activeID == id)
            UIFriendStage.PlayTween(activeID, false);
    }

    public void CreateActivityCom(string sprite_name)
    {
        // The badge is created once and only reactivated afterwards.
        if (go_stage_activity != null)
        {
            go_stage_activity.SetActive(true);
            return;
        }
        go_stage_activity = GameAssetLoad.LoadUI("ComStageEvent", false);
        UITweener tween = (UITweener) go_stage_activity.GetComponentInChildren(typeof(UITweener));
        // Reset then Play restarts the badge animation from its beginning.
        tween.Reset();
        tween.Play(true);
        go_stage_activity.transform.parent = parentSelect;
        go_stage_activity.transform.localScale = Vector3.one;
        // z of -10 puts the badge in front of the other children of parentSelect.
        go_stage_activity.transform.localPosition = new Vector3(0,0, -10);
        UISprite sprite = (UISprite) go_stage_activity.GetComponentInChildren(typeof(UISprite));
        sprite.spriteName = sprite_name;
    }

    public void OnForceSelect()
    {
        checkBox.isChecked = true;
        // Arming before OnClick means that, once this stage is the active one and unlocked, the
        // click opens PopPanelStage at once.
        touchCount = 1;
        OnClick();
    }

    /// <summary>
    /// On deselect, touchCount is reset, so returning to this stage takes two taps again.
    /// </summary>
    public void OnActivate(bool isActive)
    {
        if (isActive)
        {
            activeID = id;
            current = this;

            // The marker takes the world position of parentSelect, then moves 5 units along its
            // local z.
            ManagerLobby.self.markStage.position = parentSelect.position;
            Transform markSelect = ManagerLobby.self.markStage;
            Vector3 offset = markSelect.localPosition;
            offset.z = markSelect.localPosition.z + 5.0f;
            markSelect.localPosition = offset;

            // 背景高光跟隨
            if (activeID == MemberProfile.GetLastStage())
            {
                // Only for the newest unlocked stage: the highlight takes the x and y of
                // parentSelect, then moves 200 back along local z to sit behind the menu items.
                var markLight = ManagerLobby.self.newStage;
                offset = markLight.position;
                offset.x = parentSelect.position.x;
                markLight.position = offset;

                // 對齊Y軸位置到當前關卡
                offset = markLight.position;
                offset.y = parentSelect.position.y;
                markLight.position = offset;

                // 背景轉到選單物件的後方
                offset = markLight.localPosition;
                offset.z = markLight.localPosition.z - 200;
                markLight.localPosition = offset;
            }
        }
        else
            touchCount = 0;
    }

    public void OnClick()
    {
        // 標記選取
        if (activeID == id)
        {
            // 只有解開的關卡會有點選
            if (activeID > MemberProfile.GetLastStage())
                return;

            // The first tap on the active stage only arms it; the second opens the stage panel.
            // Stages past the last cleared one return before this point.
            if (touchCount == 0)
            {
                // 點選
                touchCount = 1;
            }
            else
            {
                // 雙點選，原StageCom
                PopPanelStage.Active();
            }
        }
    }

    public void OnTween(UITweener tw)
    {
        if (activeID == id)
            tw.Play(tw.tweenFactor == 1 ? false : true);
    }

    // 判斷 discount_stage_str, discount_master_str 是否有活動 <= 決整此關是否有特惠活動
    public bool HaveActivity()
    {
        // Uses the discounts from the last OnEnable and the cached bonus, without fetching again.
        bool ret = discount_stage_stg < 100 || discount_master_stg < 100 || HaveBonus(false);
        return ret;
    }

    // 判斷 bonus_stage_str, bonus_wip_str, bonus_event_material 是否有東西 <= 決定此關是否有加成活動
    public bool HaveBonus(bool re_fetch)
    {
        // With re_fetch false, the array from the last fetch, or the initial zeros, is used.
        if (re_fetch)
            bonus = FSActivity.FetchBonusForStage(id);
        bool ret= (bonus[0] > 0) || (bonus[1] > 0) || (bonus[2] > 0);
        return ret;
    }

    public static ComponentStageInfo Get(int id)
    {
        // A missing key gives null from the Hashtable, so an id never registered returns null.
        return table[id] as ComponentStageInfo;
    }

    public static ComponentStageInfo GetCurrent()
    {
        return Get(activeID);
    }

    public static void ForceSelect(int id)
    {
        // Unknown ids are ignored.
        ComponentStageInfo test = Get(id);
        if (test != null)
            test.OnForceSelect();
    }
}
