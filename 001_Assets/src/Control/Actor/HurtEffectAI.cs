/*
 * Holds one hit effect as a static instance, hidden in Awake. Open puts local z back to its
 * starting value and shows it, and Update then moves it back along local z by speed per second and
 * hides it once z drops below end_z.
 */
using UnityEngine;

[System.Serializable()]
//--------------------------
[AddComponentMenu("Effect/HurtEffectAI")]
public class HurtEffectAI : MonoBehaviour {

	[System.NonSerialized]
	public static HurtEffectAI self;
	
	public float speed = 0.1f;
	public float end_z = 1.5f;
	float org_z;
	
	public virtual void Awake () {
		self = this;
		org_z = this.transform.localPosition.z;
		this.gameObject.SetActive(false);
	}
	
	public virtual void Open () {
		Vector3 pos = this.transform.localPosition;
		pos.z = org_z;
		this.transform.localPosition = pos;
		this.gameObject.SetActive(true);
	}
	
	public virtual void Update () {
		Vector3 pos = this.transform.localPosition;
		pos.z = this.transform.localPosition.z - speed*Time.deltaTime;
		this.transform.localPosition = pos;
		if(this.transform.localPosition.z < end_z) {
			this.gameObject.SetActive(false);
		}
	}
}
