/*
 * Plays a sprite-sheet animation by shifting the mesh's UVs one cell at a time, with ImageUnitX
 * cells per row, through ImageNum frames starting at FirstImageIndex. Awake and OnEnable place the
 * UVs on the first frame. Update then adds a relative step to the current UVs every AnimationTime
 * seconds, and one tick after the last frame it steps back to the first.
 */
using UnityEngine;
using System;

[Serializable]
public class UVAnimation : MonoBehaviour {
	
	public	int 	ImageUnitX;
	public	float	AnimationTime;
	public	float	AnimationOffsetX;
	public	float	AnimationOffsetY;
	
	public int FirstImageIndex;
	public int ImageNum;
	
	int [] AnimationIndexs;
	
	float TimeCount;
	
	Mesh mesh;
	Vector2[] uvs;
	Vector2[] uvsOrg;
	
	int  CurIndex;
	
	float OffsetYCount;
	int CurXuvIndex;
	
	int CurYuvIndex;//換行
	
	bool bPlayFinish;
	
	public UVAnimation()
	{
	}
	
	public virtual void Awake ()
	{
		TimeCount = Time.time;
		
		mesh = (GetComponent(typeof(MeshFilter)) as MeshFilter).mesh;
		uvs = new Vector2[mesh.uv.Length];
		uvsOrg = mesh.uv;
		AnimationIndexs = new int[ImageNum];
		
		for(int i = 0 ; i < AnimationIndexs.Length ; i ++)
			AnimationIndexs[i] = FirstImageIndex + i;

		// A frame index maps to column index % ImageUnitX and row index / ImageUnitX; each later
		// row moves the UVs down by AnimationOffsetY.
		CurXuvIndex = AnimationIndexs[0] % ImageUnitX;
		CurYuvIndex = AnimationIndexs[0] / ImageUnitX;
		
		float offsetX = AnimationOffsetX * (AnimationIndexs[0] % ImageUnitX);
		float offsetY = AnimationOffsetY * (AnimationIndexs[0] / ImageUnitX);
		
		for(int i = 0 ; i < uvs.Length ; i ++)
		{
			uvs[i] = mesh.uv[i];
			uvs[i].x += offsetX;
			uvs[i].y -= offsetY;
		}
		
		mesh.uv = uvs;
		CurIndex ++;
		CurXuvIndex++;
	}

	public virtual void Start (){}
	
	public virtual void Update ()
	{
		bool loop = true;//是否一直撥放
		
		if(Time.time - TimeCount >= AnimationTime)
		{
			bool  bYChange = false;
			
			int funTmp = AnimationIndexs[CurIndex] / ImageUnitX;
			if(funTmp > CurYuvIndex)
			{
				CurYuvIndex = funTmp;
				OffsetYCount+=1;
				bYChange = true;
			}
			
			float offsetX = default(float);
			float offsetY = default(float);
			
			if(bPlayFinish == true) //播放完成
			{	
				// The rewind undoes the accumulated steps. For example, with ImageUnitX 4 and
				// frames 0 to 5, play ends at column 1 row 1, so x shifts back one cell and y
				// moves up by OffsetYCount, which is 1.
				offsetX = AnimationOffsetX * ((AnimationIndexs[0]%ImageUnitX)-(AnimationIndexs[AnimationIndexs.Length-1]%ImageUnitX));
    			offsetY = AnimationOffsetY * OffsetYCount;
			}
			else
			{
				if(CurXuvIndex>= ImageUnitX)
				{
					// Passing the end of a row jumps back ImageUnitX-1 cells to column 0, and the
					// one-row drop below is applied on the same tick.
					offsetX = -AnimationOffsetX * (ImageUnitX-1);
				}
				else
				{
					offsetX = AnimationOffsetX;
				}
				if(bYChange == true)
				{
					offsetY = -AnimationOffsetY;
				}
				else
				{
					offsetY = 0;
				}
			}
			

			
			// Steps are added to the current UVs rather than the originals, so each tick builds on
			// all the previous ones.
			for(int i = 0 ; i < uvs.Length ; i ++)
			{
				uvs[i] = mesh.uv[i];
				uvs[i].x += offsetX;
				uvs[i].y += offsetY;
			}
			
			mesh.uv = uvs;
			TimeCount = Time.time;
			
			if(bPlayFinish == true)
			{
				OffsetYCount = 0;
				CurXuvIndex = AnimationIndexs[0] % ImageUnitX;
				CurYuvIndex = AnimationIndexs[0] / ImageUnitX;
				bPlayFinish = false;
			}
			else
			{
				if(CurXuvIndex>= ImageUnitX)
					CurXuvIndex =0;
			}
			
			CurIndex ++;
			
			if(CurIndex >= AnimationIndexs.Length)
			{
				bPlayFinish = true;
			}
			
			if(bPlayFinish == true)
			{
				// loop is always true here, so play restarts from the first frame.
				if(loop == true)
				{
					CurIndex = 0;
					CurXuvIndex = AnimationIndexs[0] % ImageUnitX;
				}
					
			}
			else
			{
				CurXuvIndex++;
			}
		}
	}
	
	/// <summary>
	/// Rebuilds the UVs from the saved originals, so re-enabling restarts from the first frame even
	/// after partial play.
	/// </summary>
	public virtual void OnEnable ()
	{
		CurXuvIndex = AnimationIndexs[0] % ImageUnitX;
		CurYuvIndex = AnimationIndexs[0] / ImageUnitX;
		
		float offsetX = AnimationOffsetX * (AnimationIndexs[0] % ImageUnitX);
		float offsetY = AnimationOffsetY * (AnimationIndexs[0] / ImageUnitX);
		
		for(int i = 0 ; i < uvs.Length ; i ++)
		{
			uvs[i] = uvsOrg[i];
			uvs[i].x += offsetX;
			uvs[i].y -= offsetY;
		}
		
		mesh.uv = uvs;
		OffsetYCount = 0;
		bPlayFinish = false;
		CurIndex = 1;
		CurXuvIndex++;
		TimeCount = Time.time;
	}
	
	public virtual void Main (){}
}
