using UnityEngine;

[System.Serializable]
public class cAnimationName
{
	public string wait;//站立
	public string move;//走
	public string run;//跑
	public string atk;//攻擊 $可縮減循環
	public string die;//死亡

	public cAnimationName()
	{
		wait="wait";
		move="move";
		run="run";
		atk="atk01";
		die="die";
	}
}
