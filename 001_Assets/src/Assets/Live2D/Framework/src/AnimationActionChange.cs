/*
 * Builds an on-screen clip picker for an object with two Animation components among its children,
 * treating the second one found as the upper body and the first as the lower body. Update notices
 * when the target object changes, rebuilds both clip lists and records each Animation's default
 * clip as its current action. Each frame it restarts whichever layer has stopped, using that
 * current action. OnGUI draws a button per clip, and PlayAnimation plays or cross-fades the chosen
 * clip and stores it in nowPlayAction, so Update keeps looping it. Index 0 means lower body and
 * index 1 upper body in every array here.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class MyClipSpeed
{
	public string statename;
	public float speed; 
	/// <summary>
	/// Speed defaults to 1 so each listed clip plays at normal rate unless changed in the
	/// Inspector.
	/// </summary>
	public MyClipSpeed()
	{
		speed = 1.0f; 	
	}
}

[System.Serializable]
public class AnimationActionChange : MonoBehaviour
{
	public GameObject AnimationObj;
	public float moveSpeed = 1.0f;
	
	GameObject TmpAnimationObj = null;
	Animation[] anims;
	
	public List<MyClipSpeed> Top_ActionSpeed = new List<MyClipSpeed>();
	public List<MyClipSpeed> Bottom_ActionSpeed = new List<MyClipSpeed>();		
	
	public string[] nowPlayAction = new string[2];
	public string[] prePlayAction = new string[2];		

	public Camera mycamera;
	private Vector2 scrollPosition;
	private bool[] crossfade = new bool[2];

	void Awake ()
	{
		mycamera = camera;
		if (mycamera == null)
			mycamera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
	}
	
	void Start()
	{

	}

	void Update ()
	{
		// Comparing with the cached object rebuilds only once per assignment; clearing
		// AnimationObj to null empties both lists.
		if (TmpAnimationObj != AnimationObj)
		{
			TmpAnimationObj = AnimationObj;
			Top_ActionSpeed.Clear();
			Bottom_ActionSpeed.Clear();		
			if (AnimationObj == null)
                return;
				
			anims = AnimationObj.GetComponentsInChildren<Animation>(); 			
			// With fewer than two Animations the lists stay empty and the check below ends every
			// later Update early.
			if (anims.Length < 2)
			{
				Debug.LogWarning("" + AnimationObj + " no top animation or bottom animation");
				return;
			}
			
			Top_ActionSpeed = GetClipList(anims[1]);
			Bottom_ActionSpeed = GetClipList(anims[0]);
			nowPlayAction[0] = anims[0].clip.name;
			nowPlayAction[1] = anims[1].clip.name;
		}
		if (anims == null || anims.Length < 2)
			return;
		// 播放狀態
		if (!anims[0].isPlaying) 
			anims[0].Play(nowPlayAction[0]);
		if (!anims[1].isPlaying) 
			anims[1].Play(nowPlayAction[1]);
	}
	
	public void PlayAnimationWithWeight()
	{
		if (prePlayAction[0].Length > 0)
		{
			// Weights shift by 5 per second, so a full swap from 1 to 0 takes about 0.2 seconds.
			anims[0][prePlayAction[0]].weight = anims[0][prePlayAction[0]].weight - Time.deltaTime * 5;
			anims[0][nowPlayAction[0]].weight = anims[0][nowPlayAction[0]].weight + Time.deltaTime * 5;		
		}
		if (prePlayAction[1].Length > 0)
		{
			anims[1][prePlayAction[1]].weight = anims[1][prePlayAction[1]].weight - Time.deltaTime * 5;		
			anims[1][nowPlayAction[1]].weight = anims[1][nowPlayAction[1]].weight + Time.deltaTime * 5;		
			if (anims[1][prePlayAction[1]].weight <= 0)
			{
				anims[1][prePlayAction[1]].weight = 0;
				prePlayAction[1] = string.Empty;  
				anims[1][nowPlayAction[1]].weight = 1;
			}
		}
	}
	
	void LateUpdate()
	{

	}
		
	public List<MyClipSpeed> GetClipList(Animation anim)
	{
		List<MyClipSpeed> actionArray = new List<MyClipSpeed>();
		
		foreach (AnimationState stat in anim)
		{
			MyClipSpeed cs = new MyClipSpeed();
			cs.statename = stat.name;
			actionArray.Add(cs);
		}
		return actionArray;
	}	
	
	void OnGUI()
	{
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(100), GUILayout.Height(300));
		
		crossfade[1] = GUILayout.Toggle(crossfade[1], "CrossFade");
		GUILayout.Label("上半身: ");
		for (int i = 0 ; i < Top_ActionSpeed.Count ; i++)
		{
			if (GUILayout.Button(Top_ActionSpeed[i].statename))
				PlayAnimation(1, Top_ActionSpeed[i].statename, Top_ActionSpeed[i].speed);
		}
		crossfade[0] = GUILayout.Toggle(crossfade[0], "CrossFade");
		GUILayout.Label("下半身: ");
		for (int i = 0 ; i < Bottom_ActionSpeed.Count ; i++)
		{
			if (GUILayout.Button(Bottom_ActionSpeed[i].statename))
				PlayAnimation(0, Bottom_ActionSpeed[i].statename, Bottom_ActionSpeed[i].speed);
		}

		GUILayout.EndScrollView();
	}
			
	public void PlayAnimation(int index, string clip_name, float speed)
	{
		if (crossfade[index])
			anims[index].CrossFade(clip_name);
		else
			anims[index].Play(clip_name);
				
		// The speed is set through the AnimationState indexer after starting the clip, so
		// clip_name must name a state on that Animation.
		anims[index][clip_name].speed = speed;
		nowPlayAction[index] = clip_name;
	}
}
