using UnityEngine;

// While its object (a loot) is out of the camera's view, its small icon stands at the edge of the screen on
// the way to it (border pixels in); in view, the icon is put away. The icon goes with the object.
[System.Serializable]
public class CheckOutCamera : MonoBehaviour
{
	public Camera cam;
	public Transform icon;
	public float border;

	private static readonly Vector3 hidePos = new Vector3(4000, 5000, 0);

	public virtual void Init(Camera cam, Transform icon, float border)
	{
		this.cam = cam;
		this.icon = icon;
		this.border = border;
	}

	public virtual void Update()
	{
		if(!cam || !icon) return;
		Vector3 view = cam.WorldToViewportPoint(transform.position);
		if(view.x >= 0 && view.x <= 1 && view.y >= 0 && view.y <= 1)
		{
			icon.localPosition = hidePos;
			return;
		}
		float halfW = Screen.width / 2f - border;
		float halfH = Screen.height / 2f - border;
		icon.localPosition = new Vector3(Mathf.Clamp((view.x - 0.5f) * Screen.width, -halfW, halfW),
			Mathf.Clamp((view.y - 0.5f) * Screen.height, -halfH, halfH), 0);
	}

	public virtual void OnDestroy()
	{
		if(icon) Destroy(icon.gameObject);
	}
}
