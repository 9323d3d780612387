/*
 * Stage-clear screen that shows the success text. After delayTime seconds, or when a tween ends,
 * it calls OnGamePassEnd for type 0 or OnGameLeave for type 1, then disables itself.
 */
using UnityEngine;

[System.Serializable]
public class GamePass : GameBase
{
	public UILabel labelSuccess;

	public int type;			//0:開場前半主線，1:任務，2:主線
	public float delayTime;		//0:直接轉場 1...x 延遲x秒

	public GamePass()
	{
		// Default of 15 seconds; a value serialized in the inspector replaces it.
		delayTime = 15.0f;
	}
	
	private float startTime;

	public virtual void Start ()
	{
		startTime = Time.time;
		labelSuccess.text = MyTips.GetTip(7001);
	}
	
	public virtual void Update ()
	{
		if(Time.time - startTime >= delayTime)
		{
			switch(type)
			{
			case 0:
				NewManagerStage.self.OnGamePassEnd();
				break;
			case 1:
				NewManagerStage.self.OnGameLeave(null);
				break;
			}
			
			// Disabling stops Update, so the timer path fires only once.
			enabled = false;
		}
	}
	
	public virtual void OnTweenEnd (UITweener tw)
	{
		switch(type)
		{
		case 0:
			NewManagerStage.self.OnGamePassEnd();
			break;
		case 1:
			NewManagerStage.self.OnGameLeave(null);
			break;
		}
		
		enabled = false;
	}
}
