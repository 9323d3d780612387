using UnityEngine;

// The light that goes with the hero: Set turns its intensity to a value over some seconds.
[System.Serializable]
public class PointLightChange : MonoBehaviour
{
	public Light pointLight;

	private float from;
	private float to;
	private float startTime;
	private float time;

	public virtual void Awake()
	{
		if(pointLight == null) pointLight = (Light)GetComponentInChildren(typeof(Light));
		if(pointLight == null) pointLight = (Light)gameObject.AddComponent(typeof(Light));
		enabled = false;
	}

	public virtual void Set(float to, float time)
	{
		from = pointLight.intensity;
		this.to = to;
		this.time = time;
		startTime = Time.time;
		enabled = true;
	}

	public virtual void Update()
	{
		float rate = (time > 0) ? (Time.time - startTime) / time : 1f;
		pointLight.intensity = Mathf.Lerp(from, to, rate);
		if(rate >= 1) enabled = false;
	}
}
