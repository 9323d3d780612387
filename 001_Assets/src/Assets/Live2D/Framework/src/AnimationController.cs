/*
 * Drives a legacy Animation component from keyboard and mouse input, with an optional on-screen
 * help panel. Each frame Update picks one action: a top-row digit key plays the matching prefixed
 * clip; otherwise a held left mouse button turns the object and walks it toward the point under
 * the cursor; otherwise the idle clip plays. Every clip change goes through PlayAnimation, which
 * sets the clip's speed and then either cross-fades or switches to it.
 */
using UnityEngine;

[System.Serializable]
public class AnimationController : MonoBehaviour 
{
	/// <summary>
	/// Object whose clips are played and whose transform is moved; while it is null, Update does
	/// nothing.
	/// </summary>
	public Animation animationObject = null;
	public bool showTips = false;
	public bool crossFade = true;
	public float moveSpeed = 1.0f;
	public string walkAnimationName = "walk";
	public string idleAnimationName = "idle";
	/// <summary>
	/// Digit clips are named by appending 0 to 9 to this prefix, so "anime" gives "anime0" to
	/// "anime9".
	/// </summary>
	public string animationPreName = "anime";
	public float walkAnimeSpeed = 1.0f;
	public float idleAnimeSpeed = 1.0f;
	public float animeSpeed0 = 1.0f;
	public float animeSpeed1 = 1.0f;
	public float animeSpeed2 = 1.0f;
	public float animeSpeed3 = 1.0f;
	public float animeSpeed4 = 1.0f;
	public float animeSpeed5 = 1.0f;
	public float animeSpeed6 = 1.0f;
	public float animeSpeed7 = 1.0f;
	public float animeSpeed8 = 1.0f;
	public float animeSpeed9 = 1.0f;
	string[] alphaAnimationNames = null;

	void OnGUI()
	{
		if(showTips) GUILayout.TextField
		(
			"[簡要說明]"
			+ "\n1. 使用拖拉方式設定要查看的物體"
			+ "\n   或從參數設定右方的小圈圈來選擇物體"
			+ "\n2. Cross Fade: 勾選是否淡入/淡出動畫"
			+ "\n3. Move Speed: 調整移動速度"
			+ "\n4. Walk Animation Name: 設定 walk 動畫名稱"
			+ "\n5. Idle Animation Name: 設定 idle 動畫名稱"
			+ "\n6. Animation Pre-Name: 設定 0 ~ 9 動畫前置名稱"
			+ "\n7. Walk Animation Speed: 設定 walk 動畫速度"
			+ "\n8. Idle Animation Speed: 設定 idle 動畫速度"
			+ "\n9. Anime Speed 0 ~ 9: 設定 0 ~ 9 動畫速度"
			+ "\n\n*以下須點擊 (Focus) Game 視窗後才能控制*"
			+ "\n1. 使用滑鼠左鍵方式移動物體與"
			+ "\n   播放 walk 動畫, 停止時播放 idle 動畫"
			+ "\n2. 使用鍵盤 0 ~ 9 (非數字鍵) 播放 anime0"
			+ "\n   ~ anime9 動畫"
			+ "\nps. 同時間只播放一個動畫"
			, GUILayout.MaxWidth(300)
		);

		// (tips) 文字說明
		GUILayout.BeginHorizontal();
		showTips = GUILayout.Toggle(showTips, "(tips)", GUILayout.MaxWidth(50));
		GUILayout.EndHorizontal();
	}

	/// <summary>
	/// Returns true if any of the ten prefixed digit clips is playing, checking 0 to 9 and stopping
	/// at the first hit.
	/// </summary>
	bool PlayingAlphaAnimation()
	{
		bool rtn = animationObject.IsPlaying(animationPreName + "0");
		if(!rtn) rtn = animationObject.IsPlaying(animationPreName + "1");
		if(!rtn) rtn = animationObject.IsPlaying(animationPreName + "2");
		if(!rtn) rtn = animationObject.IsPlaying(animationPreName + "3");
		if(!rtn) rtn = animationObject.IsPlaying(animationPreName + "4");
		if(!rtn) rtn = animationObject.IsPlaying(animationPreName + "5");
		if(!rtn) rtn = animationObject.IsPlaying(animationPreName + "6");
		if(!rtn) rtn = animationObject.IsPlaying(animationPreName + "7");
		if(!rtn) rtn = animationObject.IsPlaying(animationPreName + "8");
		if(!rtn) rtn = animationObject.IsPlaying(animationPreName + "9");
		return rtn;
	}

	void Update() 
	{
		if (null == animationObject) return;

		// Keys are tested from 0 up to 9, so if several go down in the same frame only the lowest
		// digit plays.
		if (Input.GetKeyDown(KeyCode.Alpha0)) 
		{
			PlayAnimation(animationPreName + "0", animeSpeed0);
		} 
		else 
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			PlayAnimation(animationPreName + "1", animeSpeed1);
		} 
		else
		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			PlayAnimation(animationPreName + "2", animeSpeed2);
		} 
		else
		if (Input.GetKeyDown(KeyCode.Alpha3)) 
		{
			PlayAnimation(animationPreName + "3", animeSpeed3);
		}
		else
		if (Input.GetKeyDown(KeyCode.Alpha4))
		{
			PlayAnimation(animationPreName + "4", animeSpeed4);
		} 
		else
		if (Input.GetKeyDown(KeyCode.Alpha5)) 
		{
			PlayAnimation(animationPreName + "5", animeSpeed5);
		} 
		else
		if (Input.GetKeyDown(KeyCode.Alpha6))
		{
			PlayAnimation(animationPreName + "6", animeSpeed6);
		} 
		else
		if (Input.GetKeyDown(KeyCode.Alpha7)) 
		{
			PlayAnimation(animationPreName + "7", animeSpeed7);
		} 
		else
		if (Input.GetKeyDown(KeyCode.Alpha8))
		{
			PlayAnimation(animationPreName + "8", animeSpeed8);
		} 
		else
		if (Input.GetKeyDown(KeyCode.Alpha9))
		{
			PlayAnimation(animationPreName + "9", animeSpeed9);
		}
		else
		if(!PlayingAlphaAnimation()) // 沒有播放 AlphaAnimation 時才接受滑鼠攻擊
		if (Input.GetMouseButton(0))
		{
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			// Intersects the mouse ray with the horizontal plane at the object's height: with
			// origin y 10, object y 0 and direction y -0.5, the scale is 20 and the point's y is
			// 10 - 20 * -0.5 = 0.
			Vector3 distPoint = ray.origin - (ray.origin.y - animationObject.transform.position.y) / ray.direction.y * ray.direction;
			animationObject.transform.LookAt (distPoint);
			Vector3 walkVec = distPoint - animationObject.transform.position;
			// Walks only while the target is more than 1 unit away, since the squared length is
			// compared to 1; closer than that, the object idles.
			if (walkVec.sqrMagnitude > 1) 
			{
				animationObject.transform.Translate(walkVec.normalized * moveSpeed * Time.deltaTime, Space.World);
				PlayAnimation(walkAnimationName, walkAnimeSpeed);
			} 
			else 
			{
				PlayAnimation(idleAnimationName, idleAnimeSpeed);
			}
		} 
		else 
		{
			PlayAnimation(idleAnimationName, idleAnimeSpeed);
		}
	}
	
	public void PlayAnimation(string animationName, float animationSpeed)
	{
		// Returning early stops a running clip from being restarted or faded again on each frame
		// that Update asks for it.
		if (animationObject.IsPlaying(animationName))
			return;
		foreach (AnimationState state in animationObject) 
		{
			if (state.name == animationName) 
			{
				state.speed = animationSpeed;
				if (crossFade)
					animationObject.CrossFade(state.name);
				else
					animationObject.Play(state.name);
				return;
			}
		}
		// Because Update asks for idle on most frames, a wrong idle name logs this warning over
		// and over.
		Debug.LogWarning("* can't find animation name: " + animationName);
	}
}
