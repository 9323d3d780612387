/*
 * Drives the loading scene. For a target scene whose name contains "stage", `Start` builds the
 * enemy wave lists. `Update` then loads one enemy prefab per frame until none remain, swaps
 * atlases and textures, and starts the async scene load. Other scenes start loading at once. When
 * loading nears completion, the UI is refreshed and a touch activates the scene. `nextScene` and
 * `isAuto` must be set before this scene starts.
 */
using System;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ManagerLoading : MonoBehaviour
{
    [NonSerialized]
    public static string nextScene;

    [NonSerialized]
    public static bool isAuto;

    private ContentLoading content;

    public AsyncOperation async;

    public bool m_quitAfterCurrentLoad;

    public virtual void Start()
    {
        UICameraMaskController.maskLayerName = string.Empty;
        GameObject loadingUI = GameAssetLoad.LoadUI("Loading", true);
        if (loadingUI != null)
        {
            content = (ContentLoading)loadingUI.GetComponentInChildren(typeof(ContentLoading));
        }
        // The match ignores case, so "Stage" matches too.
        if (nextScene.ToLower().Contains("stage"))
        {
            if (TableStageSetting.currentType == 2)
            {
                EnemyList.SetDataFromServer(ReceiveData.jsonMissionTroop);
            }
            else
            {
                EnemyList.Read(ComponentStageInfo.activeID);
            }
            EnemyList.CreateAllWaveEnemyList();
        }
        else
        {
            LoadScene();
        }
    }

    public virtual void Update()
    {
        if (async == null)
        {
            string modelName = EnemyList.PopModelName();
            if (string.IsNullOrEmpty(modelName))
            {
                // For example, 6041234 / 10000 gives 604, which unloads "wpb" and loads "wpm"; any
                // other class does the reverse.
                int roleClass = MemberProfile.useCharacter / 10000;
                GameAssetLoad.UnLoadAtlas("minirole");
                GameAssetLoad.UnLoadAtlas("icon0");
                GameAssetLoad.UnLoadAtlas((roleClass != 604) ? "wpm" : "wpb");
                GameAssetLoad.LoadAtlas((roleClass != 604) ? "wpb" : "wpm");
                GameAssetLoad.LoadTexture("item048");
                GameAssetLoad.LoadTexture("gameplay");
                LoadScene();
            }
            else
            {
                GameAssetLoad.LoadRolePrefab(RoleCreate.GetRoleAssetName("npc", modelName));
            }
        }
        if (async != null)
        {
            // With scene activation held back, Unity stops progress at 0.9, so this also covers
            // the waiting state.
            if (async.isDone || !(async.progress < 0.9f))
            {
                content.UpdateUI();
                if (Input.touchCount > 0)
                {
                    // Disabling the component stops further `Update` calls while the scene
                    // activates.
                    content = null;
                    async.allowSceneActivation = true;
                    this.enabled = false;
                }
            }
        }
    }

    public virtual void LoadScene()
    {
        async = Application.LoadLevelAsync(nextScene);
        async.allowSceneActivation = isAuto;
        // Reset so auto activation applies to this load only.
        isAuto = false;
    }
}
