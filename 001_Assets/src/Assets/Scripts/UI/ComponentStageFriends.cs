/*
 * Shows up to friendMax randomly chosen friends, each with an avatar and a name, on a stage
 * screen. Callers first Clear, then Add one pair per friend, then SelectShow. SelectShow draws
 * from copies, so the stored lists stay whole and a later call can draw again. Awake gathers the
 * tweeners that ManualPlayTween plays together, and OnLabelScaleFinish refreshes the label whose
 * tween ended.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("Fantashooting/UI/Component/StageFriends")]
[System.Serializable]
public class ComponentStageFriends : MonoBehaviour
{
    public UISprite[] spriteIcon = new UISprite[StageData.max];
    public UILabel[] labelName = new UILabel[StageData.max];
    /// <summary>
    /// Filled in Awake with each label's own tweener, at the same index as labelName; the entry is
    /// null where a label has none.
    /// </summary>
    private UITweener[] tweenName = new UITweener[StageData.max];
    public UITweener[] tweenAll;
    private List<int> characterIDs = new List<int>();
    private List<string> names = new List<string>();
    [System.NonSerialized]
    private static int friendMax = 3;
    public void Awake()
    {
        // Gathers every tweener on this object and its active children, labels included.
        tweenAll = this.gameObject.GetComponentsInChildren<UITweener>();

        int i = 0, l = labelName.Length;
        for (; i < l; i++)
            tweenName[i] = (UITweener)labelName[i].gameObject.GetComponent(typeof(UITweener));
    }

    public void OnDestroy()
    {
        int i = 0, l = spriteIcon.Length;
        for (; i < l; i++)
            spriteIcon[i] = null;
        spriteIcon = null;
    }

    public void OnLabelScaleFinish(UITweener tween)
    {
        int i = 0, l = tweenName.Length;
        for (; i < l; i++)
            if (tweenName[i] == tween)
            {
                // Makes NGUI rebuild the label once its scale tween ends.
                labelName[i].MarkAsChanged();
                break;
            }
    }

    // 清空
    public void Clear()
    {
        characterIDs.Clear();
        names.Clear();
    }

    // 新增
    public void Add(int characterID, string name)
    {
        characterIDs.Add(characterID);
        names.Add(name);
    }

    // 挑選要顯示的好友
    public void SelectShow()
    {
        // Working copies, so removing the picked friends leaves characterIDs and names intact.
        // With no friends at all the whole panel is hidden.
        List<int> ids = new List<int>(characterIDs);
        List<string> nms = new List<string>(names);
        if (ids.Count == 0)
        {
            this.gameObject.SetActive(false);
            return;
        }

        for (int i = 0; i < friendMax; i++)
        {
            if (ids.Count > 0)
            {
                // 從好友角色列表中隨機挑選要顯示的角色
                int randomIndex = UnityEngine.Random.Range(0, ids.Count);
                // The integer Range excludes its upper bound, so the index is always a valid
                // position. With two friends, slots 0 and 1 are filled and slot 2 is hidden.
                FSTool.SetCharacterAvatar(ids[randomIndex] , spriteIcon[i]);
                labelName[i].text = nms[randomIndex];
                // Removing at the same index keeps ids and nms aligned and stops a friend
                // appearing twice.
                ids.RemoveAt(randomIndex);
                nms.RemoveAt(randomIndex);

                labelName[i].enabled = true;
                spriteIcon[i].enabled = true;
            }
            else
            {
                labelName[i].enabled = false;
                spriteIcon[i].enabled = false;
            }
        }

        this.gameObject.SetActive(true);
    }

    // 設定朋友名稱及頭像
    public void Set(int[] icons, string[] names)
    {
        // On a length mismatch it only logs and changes no label.
        if( icons.Length != names.Length )
        {
            Debug.LogWarning("* ComponentStageFriends Set Warning - Count doesn't match");
            return;
        }
        
        // Writes label i for each entry, so there must be no more names than labels.
        for(var i = 0; i < icons.Length; i++)
        {
            labelName[i].text = names[i];
        }
    }

    public void ManualPlayTween(bool forward)
    {
        int i = 0, l = tweenAll.Length;
        for (; i < l; i++)
            tweenAll[i].Play(forward);
    }
}
