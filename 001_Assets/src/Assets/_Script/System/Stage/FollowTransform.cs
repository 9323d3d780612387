using UnityEngine;

// Keeps the stage camera over its target (the hero) as it was placed over the map's middle, but no farther
// than Horizontal (x: right, y: left) and Vertical (x: top, y: bottom) let it go.
[System.Serializable]
public class FollowTransform : MonoBehaviour
{
	public Transform targetTransform;
	public Vector2 Horizontal = new Vector2(13.3f, -13.3f);
	public Vector2 Vertical = new Vector2(14.42f, -18f);

	private Vector3 offset;

	public virtual void Awake()
	{
		offset = transform.position;
	}

	public virtual void LateUpdate()
	{
		if(!targetTransform) return;
		Vector3 pos = offset + targetTransform.position;
		pos.x = Mathf.Clamp(pos.x, Horizontal.y, Horizontal.x);
		pos.y = offset.y;
		pos.z = Mathf.Clamp(pos.z, Vertical.y, Vertical.x);
		transform.position = pos;
	}
}
