/*
 * Schedules device local notifications when the app is paused and clears them when it resumes.
 * Entries in listNotice use the form "h;m;s$text". SetRepeat sets a shared repeat interval in
 * seconds from the same time form.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FSLocalNotification : MonoBehaviour
{
	[System.NonSerialized]
	public static int repeatInterval;
	[System.NonSerialized]
	public static List<string> listNotice = new List<string>();
	[System.NonSerialized]
	public static FSLocalNotification singleton = ((new GameObject("go")).AddComponent(typeof(FSLocalNotification)) as FSLocalNotification);

	public static void SetRepeat(string s)
	{
		string[] t = s.Split("$"[0]);
		string[] r = t[0].Split(";"[0]);
		int hr = int.Parse(r[0]);
		int mi = int.Parse(r[1]);
		int sec = int.Parse(r[2]);
		if (hr > 0)
			repeatInterval = hr * 60 * 60;
		if (mi > 0)
			repeatInterval += mi * 60;
		if (sec > 0)
			repeatInterval += sec;
	}

	public virtual void Awake()
	{
		DontDestroyOnLoad(this);
		this.enabled = false;
		this.gameObject.name = "FSLocalNotification#" + this.gameObject.GetInstanceID();
		LocalNotificationPlugin.RegisterNotificationService();
	}

	public virtual void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			if (listNotice.Count <= 0)
				return;
			int repeat = 0;
			System.DateTime target;
			target = default(System.DateTime);
			repeat = (repeatInterval <= 0) ? 0 : 6;
			int i;

			for (i = 0; i < listNotice.Count; i++)
			{
				string[] n = listNotice[i].Split("$"[0]);
				string[] t = n[0].Split(";"[0]);
				int hr = int.Parse(t[0]);
				int mi = int.Parse(t[1]);
				int sec = int.Parse(t[2]);
				// Each delay is added to the current local time and passed on as "yyyy/MM/dd
				// HH:mm:ss".
				target = System.DateTime.Now;
				if (hr > 0)
					target = target.AddHours(hr);
				if (mi > 0)
					target = target.AddMinutes(mi);
				if (sec > 0)
					target = target.AddSeconds(sec);
				LocalNotificationPlugin.AddNotification(n[1], target.ToString("yyyy/MM/dd HH:mm:ss"), repeat, repeatInterval);
			}

			// Seconds until full strength, for example (100 - 90) * 300 = 3000. No notice is sent
			// when strength is already full.
			int cd = (int) ((MemberProfile.strengthMax - MemberProfile.strength) * GameConst.recoverTimeForStg);
			if (cd <= 0)
				return;
			LocalNotificationPlugin.AddNotification(MyTips.GetTip(7035), System.DateTime.Now.AddSeconds(cd).ToString("yyyy/MM/dd HH:mm:ss"), 0, 0);
		} else
		{
			LocalNotificationPlugin.CleanNotification();
		}
	}

	public virtual void Main()
	{
	}
}
