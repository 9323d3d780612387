/*
 * Shows one mission entry in a list and keeps the countdown to its end time on the mission panel
 * for whichever entry is selected. Set stores the mission and hooks the entry onto one countdown
 * that all entries share. OnActivate makes the entry current and pushes its data and remaining
 * time to the panel. Each tick then refreshes that time, or closes the mission once it has
 * expired. Set must run before activation, because both steps read the stored mission and end
 * time.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ComMission : MonoBehaviour
{
    [NonSerialized]
    public static List<ComMission> list = new List<ComMission>();

    public UILabel labelSub;

    public UILabel labelLv;

    private MissionData mMD;

    private DateTime dtRemain;

    /// <summary>
    /// Shared by all entries: the first Set call creates and starts it, and later calls only add
    /// listeners.
    /// </summary>
    [NonSerialized]
    private static CalculateCountDown ccdRemain;

    [NonSerialized]
    public static ComMission current;

    public virtual void Awake()
    {
        list.Add(this);
    }

    public virtual void Start()
    {
        ((UICheckbox)this.gameObject.GetComponent(typeof(UICheckbox))).radioButtonRoot = this.transform.parent;
    }

    public virtual void Set(MissionData md)
    {
        mMD = md;
        labelSub.text = md.subject;
        labelLv.text = "Lv " + md.limitLv;
        dtRemain = Convert.ToDateTime(md.endTime);
        if (ccdRemain == null)
        {
            ccdRemain = CalculateCountDown.Get("MissionRemainCCD", true, true, false, null, string.Empty);
            ccdRemain.StartCountDown(0f, 1f);
        }
        ccdRemain.AddEvent(ListenMissionRemainTime);
    }

    public virtual void OnActivate(bool isActive)
    {
        if (isActive)
        {
            current = this;
            PopPanelMission.self.UpdateMissionData(mMD);
            PopPanelMission.self.UpdateMissionTime(dtRemain.Subtract(DateTime.Now));
        }
    }

    public virtual void ListenMissionRemainTime(CalculateCountDown ccd)
    {
        // Every registered entry hears each tick, but only the selected one acts.
        if (current == this)
        {
            TimeSpan timeSpan = dtRemain.Subtract(DateTime.Now);
            // A negative span means the end time has passed; for example, 5 seconds late is about
            // -0.00006 days, so the mission is closed and the entry hidden.
            if (!(timeSpan.TotalDays >= 0))
            {
                PopPanelMission.self.CloseMission(mMD, true);
                this.gameObject.SetActive(false);
            }
            else
            {
                PopPanelMission.self.UpdateMissionTime(timeSpan);
            }
        }
    }
}
