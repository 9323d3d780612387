using UnityEngine;

// One wave of a stage (a line of the Stage<id>a table): the pause before it, its weather and how it sends
// its soldiers, sergeants and king.
[System.Serializable]
public class C_WAVEINFO
{
	public float blank_wave;
	public int weather;
	public C_ENEMYSENDINFO solider = new C_ENEMYSENDINFO();
	public C_ENEMYSENDINFO sergeant = new C_ENEMYSENDINFO();
	public C_ENEMYSENDINFO king = new C_ENEMYSENDINFO();

	public virtual C_ENEMYSENDINFO Get_SendInfo(int type)
	{
		switch(type)
		{
			case EnemyList.Sergeant: return sergeant;
			case EnemyList.King: return king;
		}
		return solider;
	}
}
