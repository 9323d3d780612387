using UnityEngine;

// Shakes the stage camera: its field of view swings about valueorg by amplitude degrees, shocktimepersec
// times a second, dying away by e^(-timeconst·t); then it is valueorg again.
[System.Serializable]
public class CameraShock : MonoBehaviour
{
	public Camera cam;

	private float amplitude;
	private float timeconst;
	private float valueorg;
	private int shocktimepersec;
	private float startTime;

	public virtual void Awake()
	{
		if(cam == null) cam = (Camera)GetComponentInChildren(typeof(Camera));
		enabled = false;
	}

	public virtual void CameraShockEnable(float amplitude, float timeconst, float valueorg, int shocktimepersec)
	{
		this.amplitude = amplitude;
		this.timeconst = timeconst;
		this.valueorg = valueorg;
		this.shocktimepersec = shocktimepersec;
		startTime = Time.time;
		enabled = true;
	}

	public virtual void Update()
	{
		float t = Time.time - startTime;
		float swing = amplitude * Mathf.Exp(-timeconst * t);
		if(swing < 0.01f)
		{
			cam.fieldOfView = valueorg;
			enabled = false;
			return;
		}
		cam.fieldOfView = valueorg + swing * Mathf.Sin(2f * Mathf.PI * shocktimepersec * t);
	}
}
