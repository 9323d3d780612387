using UnityEngine;

// One part of a role that can be hit (ROLEINFO.list_areainfo[index]): bullets test their distance to it,
// and the role's hp is kept per part.
[System.Serializable]
public class RoleArea : MonoBehaviour
{
	public int index;
	public BaseAI baseAI;

	public virtual void Init(BaseAI baseAI, int index)
	{
		this.baseAI = baseAI;
		this.index = index;
	}

	public virtual bool IsBroken()
	{
		return baseAI.info_now.list_areainfo[index].hp <= 0;
	}

	// Whether a point comes within range of this part (on the ground: height does not count).
	public virtual bool IsHit(Vector3 pos, float range)
	{
		Vector3 d = transform.position - pos;
		d.y = 0;
		float r = range + baseAI.Get_Radius();
		return d.sqrMagnitude <= r * r;
	}
}
