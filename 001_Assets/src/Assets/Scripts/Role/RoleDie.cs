/*
 * Death behaviours for a role: the squash variant flattens the object, waits on a timer, then
 * sinks it downward while the same timer runs a second time.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RoleDie_Base : MonoBehaviour
{
	public RoleArea rolearea;
	
	public virtual void Init(RoleArea rolearea){
		this.rolearea = rolearea;
	}
	
	public virtual void Update(){
	}
}

[System.Serializable]
public class RoleDie_Squash : RoleDie_Base
{
	public RoleDie_Squash(){
		mytime_wait = new MYTIME();
	}
	
	public int state;
	
	public MYTIME mytime_wait;
	
	public override void Init(RoleArea rolearea){
		mytime_wait.Set_Block((float)2);
	}
	
	public override void Update(){
		// State 0 runs for one frame only: it sets the height scale to 0.01 and starts the wait.
		if (state == 0){
			float y;
			Vector3 v3_pos;
			y = 0.01f;
			v3_pos = transform.localScale;
			v3_pos.y = y;
			transform.localScale = v3_pos;

			mytime_wait.Start();
			state = 1;
		}else if (state == 1){
			if (mytime_wait.CheckEnd(false) == MyTimeState.End){
				state = 2;
				mytime_wait.Start();
			}
		}else if (state == 2){
			MyTimeState ts;
			float y;
			Vector3 v3_pos;
			ts = mytime_wait.CheckEnd(false);
			if (ts == MyTimeState.Run){
				// Scaling by deltaTime makes the drop 3 units per second at any frame rate; once
				// the timer ends, state stays 2 and the motion stops.
				y = transform.position.y - 3 * Time.deltaTime;
				v3_pos = transform.position;
				v3_pos.y = y;
				transform.position = v3_pos;
			}
		}
	}
}

[System.Serializable]
public class RoleDie : MonoBehaviour
{
	[System.NonSerialized]
	public static System.Collections.Hashtable ht_meat = new System.Collections.Hashtable();
	public virtual void Main()
	{
	}
}
