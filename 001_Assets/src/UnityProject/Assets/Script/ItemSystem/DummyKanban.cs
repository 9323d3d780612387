/*
 * Flies a sign along a curve from its spawn point toward a spot ahead of the player, driven by
 * animation-end callbacks. When "start" ends, the flight runs (state 0). On arrival it switches to
 * "loop" (state 1) and may attach effect 178. onContinueEnd plays "end" (state 2), and when that
 * clip finishes the effect is removed and the object destroyed.
 */
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class DummyKanban : MonoBehaviour
{
	public int state = -1;
	public BaseAI baseAI;
	
	public float total_movedis;
	public float now_movedis;
	public Vector3[] cp = new Vector3[3];
	public float speed = 2f;
	
	public bool isGetPlusTime;
	EffectAI plusTimeEffect;
	
	// Use this for initialization
	public virtual void Start()
	{
		cp[0] = transform.position;
		// The target is 5 units along the player's facing, then kept inside the map and dropped to
		// the ground; cp[1] is the midpoint lifted 3 units, so start (0,0,0) facing +z gives cp[1]
		// (0,3,2.5) and cp[2] (0,0,5).
		cp[2] = transform.position + PlayerAI.self.transform.forward * 5.0f;
		cp[2] = MapInfo.self.CorrectPosInMap(cp[2], 1f);
		cp[2].y = 0;
		cp[1] = (cp[0] + cp[2])/2;
		cp[1].y = cp[1].y +3;
		// The flight length is the cp[0]-to-cp[1] distance; for the example above it is about 3.9,
		// so at speed 2 the flight takes about 1.95 seconds.
		total_movedis = ((cp[0]) - (cp[1])).magnitude;
		
		baseAI = (BaseAI)gameObject.GetComponent(typeof(BaseAI));
		baseAI.Init(6020002, (int)0);
		baseAI.AnimationInit();
		
		// The end callback is registered before the first Play, so the end of "start" already
		// reaches onAnimationEnd.
		baseAI.myanimation.Set_EndCall( 0, new AnimationInfo_EndCall(onAnimationEnd) );
		baseAI.myanimation.Play( 0, "start" );
	}

	// Update is called once per frame
	public virtual void Update()
	{
		switch(state)
		{
			case 0:
				now_movedis += speed * Time.deltaTime;
				if(now_movedis >= total_movedis)
				{
					// Clamped so that t never exceeds 1 on the final frame.
					now_movedis = total_movedis;
					state = 1;
					baseAI.myanimation.Play( 0, "loop" );
					
					if(isGetPlusTime)
					{
						plusTimeEffect = (EffectAI)ManagerEffect.Self.Create("178");
						plusTimeEffect.Init(178, null, baseAI.cacheTransform, true, false, false);
					}
				}
				// set transform
				float t = now_movedis/total_movedis;
				transform.position = MyMath.PointOnCubic2(cp, t);
				
				break;
				
			case 1: break;
			case 2:
				break;
		}
	}
	
	public virtual void onAnimationEnd(int index, string clip_name)
	{
		switch(clip_name)
		{
			case "start": state = 0; break;
			// "loop" is restarted by hand each time it ends, which keeps the sign in state 1 until
			// onContinueEnd.
			case "loop":  baseAI.myanimation.Play( 0, "loop" ); break;
			case "end": 
				if(plusTimeEffect) plusTimeEffect.TimeToDie();
				Destroy(gameObject); break;
				
		}
	}
	
	public virtual void onContinueEnd()
	{
		state = 2;
		baseAI.myanimation.Play(0, "end");
	}
}
