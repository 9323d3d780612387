/*
 * Shows the player's avatar, level and name from MemberProfile, filled at Start; the latest
 * awakened instance is kept in self so other code can hide it or call SetIcon and SetInfo to
 * refresh it.
 */
using UnityEngine;

[System.Serializable]
public class ComponentSimpleMember : MonoBehaviour
{
    public UILabel labelName;
    public UILabel labelLv;
    public UISprite spriteIcon;

    [System.NonSerialized]
    public static ComponentSimpleMember self = null;

    public void Awake()
    {
        self = this;
    }

    public void Start()
    {
        SetIcon();
        SetInfo();
    }

    public void OnDestroy()
    {
        spriteIcon = null;
    }

    public void SetIcon()
    {
        FSTool.SetCharacterAvatar(MemberProfile.useCharacter, spriteIcon);
    }

    public void SetInfo()
    {
        labelLv.text = "" + MemberProfile.lv;
        labelName.text = MemberProfile.name;
    }

    public void OnClickProfile(GameObject go)
    {
        PopPanelProfile.Active();
        PopPanelProfile.self.UpdateMemberProfile();
    }

    /// <summary>
    /// Does nothing until some instance has run Awake.
    /// </summary>
    public static void Show(bool isShow)
    {
        if (self != null)
            self.gameObject.SetActive(isShow);
    }
}
