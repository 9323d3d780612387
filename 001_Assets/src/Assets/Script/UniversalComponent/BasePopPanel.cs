/*
 * Keeps a shared registry of popup panels and stacks them along local z, so the front panel is at
 * z -400 with its colliders on and the panels behind it have their colliders off. Enabling a panel
 * pushes every other active registered panel back, disables those panels' colliders, shows one
 * shared background and then places the new panel at -400. Closing a panel deactivates it and
 * promotes the active panel with the smallest z back to -400 with its colliders restored. If no
 * active panel remains, the camera mask is reset and the background hidden. Panels register in
 * Awake and unregister in OnDestroy, keyed by uniqueName.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class BasePopPanel : MonoBehaviour
{
    /// <summary>
    /// Maps each panel's uniqueName to its GameObject and is shared by all panels; ChangeLayer and
    /// GetLastActivePopPanel scan it, logging and skipping entries whose object has been destroyed.
    /// </summary>
    [System.NonSerialized]
    static public System.Collections.Hashtable table = new Hashtable();

	public String uniqueName;
    public GameObject closeNoticeTarget;
    public String closeNoticeFunctionName;
    public UILabel labelSub;
    protected Collider[] allCollider;
    /// <summary>
    /// Collider to enabled state, captured by the last EnableCollider(false) so that re-enabling
    /// restores only colliders that were on before.
    /// </summary>
    Hashtable orgColliderState = new Hashtable();
    /// <summary>
    /// Guard so a repeated call with the same value does nothing; without it a second disable would
    /// record every collider as off and lose the original states.
    /// </summary>
    bool isEnabledCollider = true;

    [HideInInspector]
    public Transform cachedTransform;
    
    /// <summary>
    /// One background shared by every panel, created lazily by ShowBg.
    /// </summary>
    [System.NonSerialized]
    static public GameObject bg;
    [System.NonSerialized]
    static public Transform panelParent;

    public virtual void Awake()
    {
        var myName = gameObject.name;
        // A uniqueName set in the Inspector takes priority; otherwise the object name is written
        // back so OnDestroy removes the same key.
        if (uniqueName.Length > 0)
            myName = uniqueName;
        else
            uniqueName = myName;
            
        // A duplicate name only logs a warning, and the later panel replaces the earlier one in
        // the table.
        if (table.ContainsKey(myName))
        {
            Debug.LogWarning("*BasePopPanel Warning - [ " + myName + " ] is exist");
        }
        
        table[myName] = gameObject;

        // Inactive children are included, so colliders on hidden sub-objects are toggled too.
        allCollider = this.gameObject.GetComponentsInChildren<Collider>(true);
        cachedTransform = transform;
    }

    public virtual void ShowBg()
    {
        if (BasePopPanel.bg == null)
        {
            bg = GameAssetLoad.LoadUI("PopPanelBg", false);
            var tran = bg.transform;
            // Assigning a parent keeps the world scale, so the local scale is saved first and
            // restored after reparenting.
            var sca = tran.localScale;
            tran.parent = GameObject.Find("PopPanel").transform;
            tran.localScale = sca;
            // z -350 sits between the front panel at -400 and pushed-back panels at -200 or
            // higher.
            tran.localPosition = new Vector3(0, 0, -350);
        }
        bg.SetActive(true);
    }
    public virtual void HideBg()
    {
        if (BasePopPanel.bg == null)
            return;
        bg.SetActive(false);
    }
    public virtual void OnEnable()
    {
        // Runs before this panel moves to -400; ChangeLayer skips goNowActive but pushes back
        // every other active panel.
        ChangeLayer(gameObject);
        UICameraMaskController.ChangeAllMask("PopPanel");
        ShowBg();
        // A panel with no parent is attached under the "PopPanel" object on first show; one that
        // already has a parent may have had its colliders turned off by an earlier ChangeLayer, so
        // they are turned back on.
        if (cachedTransform.parent == null)
        {
            if (panelParent == null)
                panelParent = GameObject.Find("PopPanel").transform;
            cachedTransform.parent = panelParent;
            cachedTransform.localScale = Vector3.one;
        }
        else
        {
            EnableCollider(true);
        }
        cachedTransform.localPosition = new Vector3(0, 0, -400);
    }
    public virtual void OnDisable()
    {
        // Sends this GameObject to the configured listener on every deactivation, whether through
        // OnClose or not; a missing receiver is not an error.
        if (closeNoticeTarget != null && closeNoticeFunctionName.Length > 0)
            closeNoticeTarget.SendMessage(closeNoticeFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
    public virtual void OnClose(GameObject go)
    {
        gameObject.SetActive(false);
        // This panel is already inactive, so the search ignores it, and as a side effect
        // GetLastActivePopPanel brings the next panel to the front.
        if (BasePopPanel.GetLastActivePopPanel() == null)
        {
            UICameraMaskController.ResetAllMask();
            HideBg();
        }   
    }
    public virtual void OnDestroy()
    {
        table.Remove(uniqueName);
    }
    public virtual void EnableCollider(bool isEnable)
    {
        if (allCollider != null && isEnabledCollider != isEnable)
        {
            isEnabledCollider = isEnable;
            var i = 0;
            if (!isEnable)
            {
                orgColliderState.Clear();
                for (i = 0; i < allCollider.Length; ++i)
                {
                    orgColliderState.Add(allCollider[i], allCollider[i].enabled);
                    allCollider[i].enabled = false;
                }
            }
            else
            {
                // Only colliders that are currently off are touched, and each gets the state saved
                // at disable time, so a collider that was already off stays off.
                for (i = 0; i < allCollider.Length; ++i)
                {
                    if (allCollider[i].enabled == false)
                        allCollider[i].enabled = (bool)orgColliderState[allCollider[i]];
                }                
            }
        }
            
    }

    static public GameObject Find(String name)
    {
        // A Hashtable returns null for an unknown key, so an unregistered name yields null rather
        // than an exception.
        return table[name] as GameObject;
    }
    
    static public void ChangeLayer(GameObject goNowActive)
    {
        foreach (DictionaryEntry entry in table)
        {
            var go = entry.Value as GameObject;
            if (go == null)
            {
                Debug.Log("ChangeLayer null poppanel : " + entry.Key);
                continue;
            }   
            
            if (go.activeSelf && go != goNowActive)
            {
                var tran = go.transform;

                // The front panel at -400 or closer drops to -200, while panels already behind
                // move back another 50, e.g. -200 becomes -150, so older panels end up farther
                // back.
                if (tran.localPosition.z <= -400)
                {
                    tran.localPosition = new Vector3(tran.localPosition.x, tran.localPosition.y, -200);
                }
                else 
                {
                    tran.localPosition = new Vector3(tran.localPosition.x, tran.localPosition.y, tran.localPosition.z + 50);
                }
                var pp = go.GetComponent<BasePopPanel>() as BasePopPanel;
				// The collider list is read again before disabling, so children added since Awake
				// are included.
				pp.allCollider = go.GetComponentsInChildren<Collider>(true);
				pp.EnableCollider(false);
            }
        }
    }

    static public GameObject GetLastActivePopPanel()
    {
        GameObject goLast = null;
        float val = 0;

        //find the last active popPanel (with min Z)
        foreach (DictionaryEntry entry in table)
        {
            var go = entry.Value as GameObject;
            if (go == null)
            {
                Debug.Log("GetLastActivePopPanel null poppanel : " + entry.Key);
                continue;
            }    
            
            // The active panel with the smallest z was most recently in front, e.g. with panels at
            // -200 and -150 the one at -200 is chosen.
            if (go != null && go.activeSelf)
            {
                if (goLast == null)
                {
                    goLast = go;
                    val = goLast.transform.localPosition.z;
                    continue;
                }
                var tempVal = go.transform.localPosition.z;
                if (val <= tempVal)
                    continue;
                goLast = go;
                val = tempVal;
            }
        }

        //active last popPanel
        if (goLast != null)
        {
            // Moves the chosen panel to the front position and restores its colliders, so the
            // caller gets a panel that is already usable.
            goLast.transform.localPosition = new Vector3(goLast.transform.localPosition.x, goLast.transform.localPosition.y, -400);
            (goLast.GetComponent<BasePopPanel>() as BasePopPanel).EnableCollider(true);
            return goLast;
        }
        return null;
    }
    
}
