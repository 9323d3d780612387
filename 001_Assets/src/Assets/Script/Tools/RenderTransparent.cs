/*
 * Fades the alpha of the child renderers' materials from one value to another over a set duration,
 * after a delay. Start gives each distinct usable shared material a single instance copy. Update
 * then advances a 0–1 factor each frame, and Sample writes the curved, interpolated alpha into
 * every copy. When the factor passes an end, the component notifies the receiver and may disable
 * itself. Play, Toggle and Reset set the direction or restart the fade.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MaterialInfo
{
	public Material material;
	public Color color;
	public string colorType;
}

[Serializable]
public class RenderTransparent : MonoBehaviour
{
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe[]{new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f)});
	public float delay;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public float from;
	public float to;
	private bool mStarted;
	private float mStartTime;
	private float mDuration;
	private float mAmountPerDelta = 1f;
	private float mFactor;
	public List<MaterialInfo> listMaterialInfo = new List<MaterialInfo>();
	public List<Material> listCheckMat = new List<Material>();

	public virtual float GetAmountPerDelta()
	{
		if(mDuration != this.duration)
		{
			mDuration = this.duration;
			// A non-positive duration uses 1000 per second, so the fade ends in about one frame; a
			// duration of 2 gives 0.5 per second.
			mAmountPerDelta = Mathf.Abs(this.duration <= 0 ? 1000f : 1f / this.duration);
		}
		return mAmountPerDelta;
	}

	public virtual float GetFactor()
	{
		return mFactor;
	}

    public virtual void OnDisable()
    {
		// Cleared so that the next enable restarts the delay timer in Update.
		mStarted = false;		
    }

	public virtual int GetCheckMaterialIndex(Material srcMat)
	{
		
		for(int i = 0; i < listCheckMat.Count; i++)
			if(listCheckMat[i] == srcMat)
				return i;
		return -1;
	}

	public virtual string GetColorName(Material srcMat)
	{
		
		if(srcMat.HasProperty("_TintColor"))
			return "_TintColor";
		else if(srcMat.HasProperty("_Color"))
			return "_Color";
		return string.Empty;
			
	}

	public virtual void Start()
	{
		Renderer[] renderObjs;
	    int checkMatIndex;
		Material checkMat;
		string colorName;
		Color color;
		MaterialInfo info;
		
		renderObjs = gameObject.GetComponentsInChildren<Renderer>();
		for(int i = 0; i < renderObjs.Length; i++)
		{
			// The lookup uses the original shared material, so renderers sharing it reuse one
			// copy. listCheckMat and listMaterialInfo grow together, which is why Count is the new
			// entry's index.
			checkMatIndex = GetCheckMaterialIndex(renderObjs[i].sharedMaterial);
			if(checkMatIndex == -1)
			{
				checkMatIndex = listMaterialInfo.Count;
				colorName = GetColorName(renderObjs[i].sharedMaterial);
				if(string.IsNullOrEmpty(colorName))
				{
					Debug.LogWarning(transform.root.gameObject.name + " the render [ " + renderObjs[i] + " ] can't transparent");
					continue;
				}
				listCheckMat.Add(renderObjs[i].sharedMaterial);
				color = renderObjs[i].sharedMaterial.GetColor(colorName);
				info = new MaterialInfo();
				// Reading material makes a per-renderer instance, so the fade leaves the shared
				// asset unchanged.
				info.material = renderObjs[i].material;
				info.color = color;
				info.colorType = colorName;
				listMaterialInfo.Add(info);
			}
			renderObjs[i].sharedMaterial = listMaterialInfo[checkMatIndex].material;
		}
		if(listMaterialInfo.Count <= 0)
			enabled = false;
		else
			Update();
	}

	public virtual void Update()
	{
		float delta;
		float time;
	    
		delta = Time.deltaTime;
		time = Time.time;
	    
		if(!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
	    
		if(time >= mStartTime)
		{
			mFactor += GetAmountPerDelta() * delta;
			
			// A factor outside 0–1 means the fade has ended; with a duration of 1 and 0.02 s
			// frames, that takes about 50 frames.
			if(mFactor > 1f || mFactor < 0)
			{
				mFactor = Mathf.Clamp01(mFactor);
				Sample(mFactor, true);
				
				if(eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
					eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
				
				// Disables only when the clamped end matches the direction of travel.
				if((mFactor == 1f && mAmountPerDelta > 0) || (mFactor == 0 && mAmountPerDelta < 0))
					enabled = false;
			}
			else
				Sample(mFactor, false);
		}
	}

	public virtual void Sample(float factor, bool isFinished)
	{
        float val;
        
		val = Mathf.Clamp01(factor);
		
		if(!object.ReferenceEquals(animationCurve, null))
			val = animationCurve.Evaluate(val);
		
		for(int i = 0; i < listMaterialInfo.Count; i++)
		{
			// With the default linear curve, a from of 0, a to of 1 and a factor of 0.5 give an
			// alpha of 0.5.
			listMaterialInfo[i].color.a = Mathf.Lerp(from, to, val);
			listMaterialInfo[i].material.SetColor(listMaterialInfo[i].colorType, listMaterialInfo[i].color);
		}
	}

	public virtual void Toggle()
	{
		// Runs backward from a nonzero factor; otherwise runs forward.
		if(mFactor > 0)
			mAmountPerDelta = -GetAmountPerDelta();
		else
			mAmountPerDelta = Mathf.Abs(GetAmountPerDelta());
		enabled = true;
	}

	public virtual void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(GetAmountPerDelta());
		if(!forward)
			mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	public virtual void Reset()
	{
		mStarted = false;
		// Sets the factor to the start of the current direction: 1 when running backward, 0
		// otherwise.
		mFactor = mAmountPerDelta < 0 ? 1f : 0;
		Sample(mFactor, false);
	}
}
