using UnityEngine;

// Throws its object from one point to another along a curve that rises height above the middle, at speed
// (units a second along the straight line), then takes itself off.
[System.Serializable]
public class BulletMove_Curve : MonoBehaviour
{
	public Vector3[] cp = new Vector3[3];
	public float speed;
	public float total_movedis;
	public float now_movedis;

	public virtual void Init(Vector3 from, Vector3 to, int speed, int height)
	{
		cp[0] = from;
		cp[2] = to;
		cp[1] = (from + to) / 2;
		cp[1].y = cp[1].y + height;
		this.speed = speed;
		total_movedis = (to - from).magnitude;
		now_movedis = 0;
		transform.position = from;
	}

	public virtual void Update()
	{
		now_movedis += speed * Time.deltaTime;
		if(total_movedis <= 0 || now_movedis >= total_movedis)
		{
			transform.position = cp[2];
			Destroy(this);
			return;
		}
		transform.position = MyMath.PointOnCubic2(cp, now_movedis / total_movedis);
	}
}
