/*
 * Named countdown timers that run as disabled-until-started components on their own GameObjects,
 * kept in the static table by name and reused through the listNotUse pool. StartCountDown sets the
 * period and first deadline and enables the component. Update then fires any periodic timing
 * callbacks and, each time a deadline passes, runs FinishedCall, which notifies noticeTarget,
 * calls listEvent and destroys the object if Kill was called. Garbage returns a timer to the pool,
 * and GetNotUse takes it back out under a new name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class CalculateCountDown : MonoBehaviour
{
	public GameObject noticeTarget;
	public string noticeFunctionName = "OnCountDownFinished";
	public bool isLoop;
	public bool useRealTime;

	private string mName = string.Empty;
	private float mTime;
	private float mEndTime;
	private float mTiming;
	private float mStartTiming;
	private System.DateTime mStartDT;
	private List<CompilerGenerated.ag> listEvent = new List<CompilerGenerated.ag>();
	private List<System.Action<float>> listTimingEvent = new List<System.Action<float>>();
	private bool destroy_when_finished;

	[System.NonSerialized]
	public static Hashtable table = new Hashtable();
	[System.NonSerialized]
	public static List<CalculateCountDown> listNotUse = new List<CalculateCountDown>();

	public virtual void Awake()
	{
		// Start disabled so Update does not run before StartCountDown sets the deadlines.
		this.enabled = false;
		listEvent.Clear();
		listTimingEvent.Clear();
	}

	public virtual void Update()
	{
		float now = (float) ((!useRealTime) ? Time.time : GetRealTime());

		if (mTiming > 0)
		{
			if (now - mStartTiming >= mTiming)
			{
				mStartTiming = now;
				// Remaining time is wrapped into the current period: end 10, now 12, period 5
				// gives -2, then 3.
				float remain = mEndTime - now;
				while (remain < 0)
					remain += mTime;
				int j = 0;
				for (; j < listTimingEvent.Count; j++)
					listTimingEvent[j](remain);
			}
		}

		// A loop is used so that a long frame that passes several deadlines fires once per elapsed
		// period. A non-looping timer stops after the first one.
		while (now >= mEndTime)
		{
			this.enabled = false;
			FinishedCall();

			mEndTime += mTime;
			this.enabled = isLoop;
			if (!this.enabled)
				return;
		}
	}

	public virtual void ForceFinish()
	{
		if (this.enabled)
		{
			// Pulls the deadline one period earlier and checks it at once. End 10, period 5, now 7
			// gives 5, so the timer fires and a loop timer's next end is back at 10.
			mEndTime -= mTime;
			Update();
		}
	}

	public virtual double GetRealTime()
	{
		// Seconds since StartCountDown stored mStartDT, so a real-time countdown always starts
		// from 0.
		return (System.DateTime.Now - mStartDT).TotalSeconds;
	}

	public virtual void StartCountDown(float firstcd, float cd)
	{
		if (cd <= 0)
		{
			FinishedCall();
			this.enabled = false;
		}
		else
		{
			float now = 0;
			if (useRealTime)
			{
				mStartDT = System.DateTime.Now;
				now = 0;
			} 
			else 
			{
				now = Time.time;
			}

			mTime = cd;
			// A firstcd of 0 means the first wait is one full period: cd 3 at Time.time 20 gives
			// an end of 23.
			mEndTime = now + ((firstcd != 0) ? firstcd : mTime);
			mStartTiming = now;

			if (mTime <= 0)
				this.enabled = false;
			else
				this.enabled = true;
		}
	}

	public virtual bool Replay()
	{
		// An mTime of 0 means the timer was never started with a positive period.
		if (mTime == 0)
			return false;
		StartCountDown(0, mTime);
		return this.enabled;
	}

	public virtual void FinishedCall()
	{
		if (noticeTarget != null)
			noticeTarget.SendMessage(noticeFunctionName, this, SendMessageOptions.DontRequireReceiver);

		int i = 0;
		for (; i < listEvent.Count; i++)
			listEvent[i](this);

		if (destroy_when_finished)
			Destroy(this.gameObject);
	}

	public virtual void AddEvent(CompilerGenerated.ag callback)
	{
		if (listEvent.Contains(callback))
			Debug.LogWarning("* CalculateCountDown AddEvent Warning - same callback add");
		listEvent.Add(callback);
	}

	public virtual void DelEvent(CompilerGenerated.ag callback)
	{
		listEvent.Remove(callback);
	}

	public virtual void SetTiming(float amount)
	{
		mTiming = amount;
	}

	public virtual void AddTimingEvent(System.Action<float> callback)
	{
		if (listTimingEvent.Contains(callback))
			Debug.LogWarning("* CalculateCountDown AddTimingEvent Warning - same callback add");
		listTimingEvent.Add(callback);
	}

	public virtual void DelTimingEvent(System.Action<float> callback)
	{
		listTimingEvent.Remove(callback);
	}

	public virtual void Garbage()
	{
		if (listNotUse.Contains(this))
		{
			Debug.Log("*CalculateCountDown warning - already in Garbage : " + this.gameObject.name);
			return;
		}

		this.enabled = false;
		// The GameObject is kept, and only the name mapping is dropped so the timer can be pooled.
		table.Remove(mName);
		listNotUse.Add(this);
		listEvent.Clear();
		listTimingEvent.Clear();
	}

	public virtual void Kill()
	{
		if (listNotUse.Contains(this))
			listNotUse.Remove(this);
		table.Remove(mName);
		// Kill does not stop the timer. The object is destroyed the next time FinishedCall runs.
		destroy_when_finished = true;
	}

	public static CalculateCountDown Get(string name)
	{
		return Get(name, false, false, false, null, string.Empty);
	}

	public static CalculateCountDown Get(string name, bool useRealTime, bool isLoop = false, bool dontDestroy = false, GameObject noticeTarget = null, string noticeFunctionName = "")
	{
		CalculateCountDown ccd = (table[name] as CalculateCountDown);
		// An existing timer is returned as is, and the other arguments are ignored.
		if (ccd == null)
		{
			ccd = (new GameObject("CalculateCountDown#" + name).AddComponent(typeof(CalculateCountDown)) as CalculateCountDown);
			ccd.mName = name;
			table[name] = ccd;
			ccd.useRealTime = useRealTime;
			ccd.isLoop = isLoop;
			ccd.noticeTarget = noticeTarget;
			if (noticeTarget != null)
				ccd.noticeFunctionName = (noticeFunctionName.Length > 0 ? noticeFunctionName : "OnCountDownFinished");
			if (dontDestroy)
				DontDestroyOnLoad(ccd.gameObject);
		}
		return ccd;
	}

	public static CalculateCountDown GetNotUse(string name)
	{
		while (listNotUse.Count > 0)
		{
			CalculateCountDown ccd = listNotUse[0];
			listNotUse.RemoveAt(0);
			// Pooled entries whose objects were destroyed compare equal to null and are skipped.
			// Hashtable.Add throws if the name is already in the table.
			if (ccd != null)
			{
				ccd.mName = name;
				ccd.gameObject.name = "CalculateCountDown#" + name;
				table.Add(name, ccd);
				return ccd;
			}
		}

		return null;
	}

	public virtual void Main()
	{
	}
}
