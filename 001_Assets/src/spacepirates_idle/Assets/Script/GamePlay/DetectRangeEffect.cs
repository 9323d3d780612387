using UnityEngine;

// The ring round the hero that shows how far the radar finds enemies: SetRange makes it that wide.
[System.Serializable]
public class DetectRangeEffect : MonoBehaviour
{
	public int range;

	public virtual void SetRange(int range)
	{
		this.range = range;
		Vector3 scale = transform.localScale;
		scale.x = range * 2;
		scale.z = range * 2;
		transform.localScale = scale;
	}
}
