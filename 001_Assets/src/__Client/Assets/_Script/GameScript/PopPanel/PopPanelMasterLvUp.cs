/*
 * Shows the level-up popup comparing the player's values before and after reaching
 * MemberProfile.lv. Awake fills every label once, reading the previous level's TableStageSetting
 * row (or GameConst defaults) and the current row, and adds VIP bonuses to two of the values.
 * Start pauses lobby music during a one-shot sound whose end callback resumes it, and a tween's
 * finish callback starts the particle effect. Active reuses the instance that Awake stores in the
 * static self.
 */
using System;
using UnityEngine;
using LitJson;

[System.Serializable]
public class PopPanelMasterLvUp : BasePopPanel
{
    public UILabel labelMasterLv;
    public UILabel labelLvUp;
    public UILabel labelBtnClose;
    public UILabel[] labelTitles;
    public UILabel[] labelOlds;
    public UILabel[] labelNews;
    
    public ParticleSystem particle;
    MyAudio myaudio;

    public static PopPanelMasterLvUp self;

    // awake from BasePopPanel
    public override void Awake()
    {
        base.Awake();
        self = this; // self connect

        labelSub.text = MyTips.GetTip(1052);
        labelLvUp.text = MyTips.GetTip(7014);
        labelMasterLv.text = MemberProfile.lv.ToString();
        labelBtnClose.text = MyTips.GetTip(10001);
        
        labelTitles[0].text = MyTips.GetTip(1053);
        labelTitles[1].text = MyTips.GetTip(1054);
        labelTitles[2].text = MyTips.GetTip(1055);
        labelTitles[3].text = MyTips.GetTip(1056);

        
        // TableStageSetting.list is indexed by level minus one, so the previous level's row is lv
        // - 2. At lv 1 that index is -1 and the GameConst defaults are used instead; at lv 5,
        // ss_past is list[3] and ss is list[4].
        TableStageSetting ss_past = null; 
        if ( (MemberProfile.lv - 2)<0)
        {
            ss_past = new TableStageSetting();
            ss_past.plusRoleExp = GameConst.initRoleBonusExp;
            ss_past.maxFriend = GameConst.initFriend;
            ss_past.maxStg = GameConst.initStg   ;
        }
        else
            ss_past = TableStageSetting.list[MemberProfile.lv - 2]; // past (old)
        
        TableStageSetting ss = TableStageSetting.list[MemberProfile.lv - 1]; // now(after levelup)

        labelOlds[0].text = (MemberProfile.lv - 1).ToString();
        labelOlds[1].text = (ss_past.plusRoleExp + VIP.FetchLocalPlusExp()).ToString() + "%";
        labelOlds[2].text = (ss_past.maxFriend).ToString();
        labelOlds[3].text = (ss_past.maxStg + VIP.FetchLocalTeamMaxStg()).ToString();

        labelNews[0].text = MemberProfile.lv.ToString();
        labelNews[1].text = (ss.plusRoleExp + VIP.FetchLocalPlusExp()).ToString() + "%";
        labelNews[2].text = (ss.maxFriend).ToString();
        // The new fourth value comes straight from MemberProfile.strengthMax, while the old one is
        // ss_past.maxStg plus the VIP bonus.
        labelNews[3].text = MemberProfile.strengthMax.ToString();
    }

    public virtual void Start()
    {
        if (CacheData.musicLobby != null)
            CacheData.musicLobby.Pause();

        // Lobby music stays paused until this sound's end callback calls OnSoundFinished.
        myaudio = SoundPlay.PlayOnce(0, "master");
        myaudio.Set_EndCall(OnSoundFinished);     
    }

    // destory from BasePopPanel.OnDestroy
    public override void OnDestroy()
    {
        base.OnDestroy();
        
        // reset
        particle = null;
        labelMasterLv = null;
        labelLvUp = null;
        labelBtnClose = null;
        
        // The loop runs over labelTitles' length, so labelOlds and labelNews need at least as many
        // entries.
        for (int i = 0; i < labelTitles.Length; i++)
        {
            labelTitles[i] = null;
            labelOlds[i] = null;
            labelNews[i] = null;
        }
    }

    public virtual void OnSoundFinished()
    {
        if (CacheData.musicLobby != null)
            CacheData.musicLobby.Play();
    }

    public virtual void OnTweenFinished(UITweener tween)
    {
        particle.Play(); 
    }

    // ========== static ========== //
    public static void Active()
    {
        // When no instance exists, loading the panel has to run Awake so that self is set before
        // the next line uses it.
        if (self == null)
            GameAssetLoad.LoadUI("PopPanelMasterLvUp", false);

        self.gameObject.SetActive(true);
    }
}
