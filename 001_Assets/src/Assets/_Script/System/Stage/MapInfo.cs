using UnityEngine;

// The ground of a stage's map that roles and loot may stand on: between a bottom and a top edge, and between
// a left and a right edge that may draw in from the bottom to the top (as the tilted camera sees the ground).
[System.Serializable]
public class MapInfo : MonoBehaviour
{
	[System.NonSerialized]
	public static MapInfo self;

	public Vector3 MapBound_LeftBottom = new Vector3(-13, 0, -18);
	public Vector3 MapBound_RightBottom = new Vector3(13, 0, -18);
	public Vector3 MapBound_LeftTop = new Vector3(-13, 0, 14);
	public Vector3 MapBound_RightTop = new Vector3(13, 0, 14);

	public virtual void Awake()
	{
		self = this;
	}

	public virtual void OnDestroy()
	{
		if(self == this) self = null;
	}

	public virtual float Get_Rate(float z)
	{
		float height = MapBound_RightTop.z - MapBound_RightBottom.z;
		return (height != 0) ? Mathf.Clamp01((z - MapBound_RightBottom.z) / height) : 0f;
	}

	public virtual float Get_LeftBoundX(float z)
	{
		return Mathf.Lerp(MapBound_LeftBottom.x, MapBound_LeftTop.x, Get_Rate(z));
	}

	public virtual float Get_RightBoundX(float z)
	{
		return Mathf.Lerp(MapBound_RightBottom.x, MapBound_RightTop.x, Get_Rate(z));
	}

	// pos moved onto the ground, at least border inside its edges.
	public virtual Vector3 CorrectPosInMap(Vector3 pos, float border)
	{
		pos.z = Mathf.Clamp(pos.z, MapBound_RightBottom.z + border, MapBound_RightTop.z - border);
		pos.x = Mathf.Clamp(pos.x, Get_LeftBoundX(pos.z) + border, Get_RightBoundX(pos.z) - border);
		return pos;
	}

	public virtual Vector3 Get_RandomPos()
	{
		float z = Random.Range(MapBound_RightBottom.z, MapBound_RightTop.z);
		return new Vector3(Random.Range(Get_LeftBoundX(z), Get_RightBoundX(z)), 0, z);
	}

	// A point on one of the four edges, at random: where the enemies come in.
	public virtual Vector3 Get_RandomEdgePos()
	{
		float z;
		switch(Random.Range(0, 4))
		{
			case 0: return new Vector3(Random.Range(MapBound_LeftBottom.x, MapBound_RightBottom.x), 0, MapBound_RightBottom.z);
			case 1: return new Vector3(Random.Range(MapBound_LeftTop.x, MapBound_RightTop.x), 0, MapBound_RightTop.z);
			case 2:
				z = Random.Range(MapBound_RightBottom.z, MapBound_RightTop.z);
				return new Vector3(Get_LeftBoundX(z), 0, z);
		}
		z = Random.Range(MapBound_RightBottom.z, MapBound_RightTop.z);
		return new Vector3(Get_RightBoundX(z), 0, z);
	}
}
