/*
 * Blinks every MeshRenderer under this object by toggling their enabled flags each time the MYTIME
 * timer reports MyTimeState.End, then restarting it with the next phase's length. Awake collects
 * the renderers, and Start disables the component if there are none; otherwise the first wait uses
 * invisibleTime.
 */
using UnityEngine;
using System;

[Serializable]
public class TwinkleObj : MonoBehaviour {
	
	public float visibleTime ;
	public float invisibleTime ;
	public float totalTime ;
	
	MYTIME	myTimeTwinkle;
	MYTIME	myTimeVisible;
	
	bool	visible;
	
	GameObject	obj;
	MeshRenderer[] meshRenderers;
	
	public TwinkleObj()
	{
		visibleTime = 0.3f;
		invisibleTime = 0.3f;
		
		myTimeTwinkle = new MYTIME();
		myTimeVisible = new MYTIME();
	}
	
	public virtual void Init (float total){}
    
	public virtual void Awake ()
	{		
		meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
	}
	
	public virtual void Start ()
	{	
		if(meshRenderers == null || meshRenderers.Length <= 0)
		{
			Debug.Log("*TwinkleObj warning - Object : " + gameObject.name + " no renderer");
			this.enabled = false;
			return;
		}
		
		myTimeVisible.Set_Block(invisibleTime);
		myTimeVisible.Start();
	}
	public virtual void Update ()
	{
		if(meshRenderers == null || meshRenderers.Length <= 0)
			return;
	
		if(myTimeVisible.CheckEnd() == MyTimeState.End)
		{
			if(!visible)
			{
				myTimeVisible.Set_Block(visibleTime);
				// Each phase length shrinks by 0.05 after use, with 0.1 as the floor, so the
				// blinking speeds up: 0.3, 0.25, 0.2, 0.15, then 0.1 from there on.
				visibleTime = Mathf.Max(0.1f, visibleTime - 0.05f);
			}
			else 
			{
				myTimeVisible.Set_Block(invisibleTime);
				invisibleTime = Mathf.Max(0.1f, invisibleTime - 0.05f);
			}
			
			visible = !visible;
			for(int i=0; i<meshRenderers.Length; i++)
				meshRenderers[i].enabled = visible;
			
			myTimeVisible.Start();
		}
	}

	public virtual void Main (){}
}
