using UnityEngine;

// Holds its object's world position on the axes chosen in bForce (x, y, z) at force_pos, whatever its
// parent does (a shadow stays on the ground).
[System.Serializable]
public class ForcePos : MonoBehaviour
{
	public Vector3 force_pos = Vector3.zero;
	public bool[] bForce = new bool[3];

	public virtual void LateUpdate()
	{
		Vector3 pos = transform.position;
		for(int i=0; i<3; i++)
			if(bForce[i]) pos[i] = force_pos[i];
		transform.position = pos;
	}
}
