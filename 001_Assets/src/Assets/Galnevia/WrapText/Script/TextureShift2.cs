/*
 * Scrolls the main texture of one material by adding ScoreSpeed per second to an offset, wrapping
 * it between 0 and 1, or, with ShiftOnce, clamping at the end and stopping.
 */
using UnityEngine;
using System;

[Serializable]
public class TextureShift2 : MonoBehaviour {
	
	public int ShiftIndex;
	public float ScoreSpeed;
	public bool ShiftOnce;
	public int ShiftDir;
	
	public float offset;
	
	bool bfinish;
	
	public TextureShift2()
	{
		ScoreSpeed = 0.02f;
		ShiftDir = 1;
	}
	
	public virtual void Update () {
		if(bfinish)return;
		offset += ScoreSpeed*Time.deltaTime;
		
		if(offset > 1)
		{
			if(ShiftOnce)
			{
				offset = 1f;
				bfinish = true;
			}
			else
				offset = 0;
		}
		else if(offset < 0)
		{
			if(ShiftOnce)
			{
				offset = 0;
				bfinish = true;
			}
			else
				offset = 1f;
		}
		// Nonzero ShiftDir scrolls along V, zero along U.
		if(ShiftDir!=0)
			renderer.materials[ShiftIndex].SetTextureOffset("_MainTex",new Vector2(0,offset));
		else
			renderer.materials[ShiftIndex].SetTextureOffset("_MainTex",new Vector2(offset,0));
	}
	
	public virtual void Main (){}
}
