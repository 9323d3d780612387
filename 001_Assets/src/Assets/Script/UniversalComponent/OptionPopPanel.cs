/*
 * An options popup built on BasePopPanel that edits sound and music volume, two gameplay toggles
 * and the account password. Start binds the sliders to the SoundManager volumes, loads the toggle
 * states from GameOption and fills every label from MyTips. Settings are saved only when the panel
 * closes through OnClose. The password form is checked locally and then sent with the member token
 * through ServerCommunicate, and the submit button stays disabled until OnReceive handles the
 * reply. Active loads the prefab once and shows it, which runs the base OnEnable stacking.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;

[System.Serializable]
public class OptionPopPanel : BasePopPanel
{
    public UILabel labelButtonSetting;
    public UILabel labelButtonPassword;
    public UILabel labelVolSubject;
    public UILabel labelVolSound;
    public UILabel labelVolMusic;
    public UILabel labelGamePlaySubject;
    public UILabel labelQualitySubject;
    public UILabel labelQuality;
    public UILabel labelStorySubject;
    public UILabel labelStory;
    public UILabel labelPwSubject;
    public UILabel labelOld;
    public UILabel labelNew;
    public UILabel labelVerify;
    public UILabel labelError;
    public UILabel labelButtonReset;
    public UISprite spriteQuality;
    public UISprite spriteStory;
    public UISlider sliderSound;
    public UISlider sliderMusic;
    public UIInput inputOrgPw;
    public UIInput inputNewPw;
    public UIInput inputVerifyPw;
    public UIButtonFunctionalIntegrate buttonIntegrate;
    public GameObject goQuality;
    [System.NonSerialized]
    static public OptionPopPanel self;
    /// <summary>
    /// Vector3.one means the scale has not been captured yet; Start records the new-password
    /// label's scale so OnNewPassword can restore it.
    /// </summary>
    Vector3 orgPwLabelSize = Vector3.one;

    public override void OnEnable()
    {
        // Clears any message from a previous visit before the base class stacks and shows the
        // panel.
        labelError.text = string.Empty;
        base.OnEnable();
    }

    public virtual void Start()
    {
        // Slider changes go straight to SoundManager but are written to storage only in OnClose.
        sliderSound.onValueChange = OnSoundValueChange;
        sliderMusic.onValueChange = OnMusicValueChange;
        buttonIntegrate.SetClickNotification(gameObject, "OnResetPassword");
        sliderSound.sliderValue = SoundManager.vol_sound;
        sliderMusic.sliderValue = SoundManager.vol_music;
        spriteQuality.enabled = GameOption.highQuality;
        // The story sprite is inverted: it is shown when GameOption.showStory is false, and
        // OnStory keeps that inversion.
        spriteStory.enabled = !GameOption.showStory;

        labelVolSubject.text = MyTips.GetTip(4013);
        labelVolSound.text = MyTips.GetTip(4014);
        labelVolMusic.text = MyTips.GetTip(4015);
        labelPwSubject.text = MyTips.GetTip(4018);
        labelOld.text = MyTips.GetTip(4017);
        labelNew.text = MyTips.GetTip(4018);
        labelVerify.text = MyTips.GetTip(4019);
        labelButtonReset.text = MyTips.GetTip(4020);
        labelGamePlaySubject.text = MyTips.GetTip(4021);
        labelQualitySubject.text = MyTips.GetTip(4022);
        labelQuality.text = MyTips.GetTip(4024);
        labelStorySubject.text = MyTips.GetTip(4023);
        labelStory.text = MyTips.GetTip(4025);
        labelButtonSetting.text = MyTips.GetTip(4013);
        labelButtonPassword.text = MyTips.GetTip(4018);
        labelSub.text = MyTips.GetTip(4002);
        labelError.text = string.Empty;
        goQuality.SetActive(false);

        inputNewPw.isPassword = true;
        inputNewPw.defaultText = MyTips.GetTip(23);
        inputNewPw.onSubmit = OnNewPassword;
        // The scale is captured only while the field still holds Vector3.one, so later runs keep
        // the first recorded value.
        if (orgPwLabelSize.Equals(Vector3.one))
            orgPwLabelSize = inputNewPw.label.cachedTransform.localScale;
    }
    public override void OnClose(GameObject go)
    {
        // Volumes and options are saved before base.OnClose deactivates the panel and promotes the
        // next popup.
        GameSaveLoad.SaveVol_Sound();
        GameSaveLoad.SaveVol_Music();
        GameSaveLoad.SaveOption();
        base.OnClose(go);
    }
    public virtual void OnSoundValueChange(float volume)
    {
        SoundManager.vol_sound = volume;
    }
    public virtual void OnMusicValueChange(float volume)
    {
        SoundManager.vol_music = volume;
        // The music volume is also applied to the lobby music at once, so the change is heard
        // while dragging.
        CacheData.musicLobby.Set_Vol(volume);
    }
    public virtual void OnNewPassword(String inputString)
    {
        labelError.text = string.Empty;
        // A non-empty submission masks the original-password label and restores the new-password
        // label's captured scale; an empty one unmasks the original-password label.
        if (inputString.Length > 0)
        {
            inputOrgPw.label.password = true;
            FSTool.ResetLabelSize(inputNewPw.label, orgPwLabelSize);
        }
        else
        {
            inputOrgPw.label.password = false;
        }
    }
    public virtual void OnResetPassword(GameObject go)
    {
        // The original and new passwords must each be 6 to 12 characters inclusive, so a
        // 5-character entry shows tip 23; the new password must then equal the verify field, or
        // tip 26 is shown.
        if (inputOrgPw.text.Length < 6 || inputOrgPw.text.Length> 12)
            labelError.text = MyTips.GetTip(23);
        else if (inputNewPw.text.Length < 6 || inputNewPw.text.Length > 12)
            labelError.text = MyTips.GetTip(23);
        else if (inputNewPw.text != inputVerifyPw.text)
            labelError.text = MyTips.GetTip(26);
        else
        {
            // The request body has the shape { token, data: { old_passwd, new_passwd } }.
            var content = new Hashtable();
            var data = new Hashtable();
            data.Add("old_passwd", inputOrgPw.text);
            data.Add("new_passwd", inputNewPw.text);
            content.Add("token", MemberProfile.token);
            content.Add("data", data);
            ServerCommunicate.CreateCommunicate("ResetPw", ServerCommunicate.URL.ResetPw, content, new ServerCommunicate.OnReceive[] { OnReceive });
            labelError.text = string.Empty;
            // Disabling the button blocks repeat requests, and OnReceive re-enables it whatever
            // the result.
            FSTool.EnableButton(buttonIntegrate, null, false);
        }

    }
    public virtual void OnReceive(String data)
    {
        JsonData root = JsonMapper.ToObject<JsonData>(data);
        // Only the string "1" counts as success; any other result value shows tip 4032.
        var result = root["result"].ToString();
        if (result == "1")
            labelError.text = MyTips.GetTip(4031);
        else
            labelError.text = MyTips.GetTip(4032);
        FSTool.EnableButton(buttonIntegrate, null, true);
    }
    public virtual void OnQuality(GameObject go)
    {
        spriteQuality.enabled = !spriteQuality.enabled;
        GameOption.highQuality = spriteQuality.enabled;
    }
    public virtual void OnStory(GameObject go)
    {
        spriteStory.enabled = !spriteStory.enabled;
        GameOption.showStory = !spriteStory.enabled;
    }
    static public void Active()
    {
        // Unity reports a destroyed instance as null, so the prefab is loaded again if the cached
        // panel was destroyed.
        if (self == null)
        {
            var go = GameAssetLoad.LoadUI("PopPanelOption", false);
            self = go.GetComponent<OptionPopPanel>() as OptionPopPanel;
        }
        // Activating runs OnEnable, which clears the error text and brings this panel to the
        // front.
        self.gameObject.SetActive(true);
    }
}
