using UnityEngine;

public class GhostWeather : MonoBehaviour
{
	public GameObject child = null;

	// Use this for initialization
	public virtual void Start() {
	}
	
	// Update is called once per frame
	public virtual void Update() {
	}
	
	public virtual void SetEnable(bool enable) {
		if(child != null) child.SetActive(enable);
	}
}
