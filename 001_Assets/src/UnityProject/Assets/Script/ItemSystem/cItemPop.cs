/*
 * Pairs one pop table entry with a timer set to its time_blank.
 */
using UnityEngine;

[System.Serializable]
public class cItemPop	// 單一item的pop管理
{
	public MYTIME mytime_blank = new MYTIME();	// 判斷時間
	public ITEMPOPINFO info;					// 道具類型ID表
	
	
	
//***********************************************
// 初始化
	public virtual void Init(ITEMPOPINFO info)
	{
		this.info = info;
		
		mytime_blank.Set_Block(info.time_blank);
	}
	
	public virtual void Start(){ mytime_blank.Start(); }
	




//***********************************************
// 生出一個item
	public virtual ITEMPOPINFO Get_Pop()
	{
		
		// 隨機(時間+機率)一個
		if(mytime_blank.CheckEnd(true) == MyTimeState.End)
		{
			// After the timer ends, rolls 0–99: a proability of 30 passes on 30 of 100 values, 100
			// or more always passes, and 0 never does.
			int rnd_pop = Random.Range(0, 100);
			if(info.proability > rnd_pop) return info;	// success
		}
		return null;									// fail
	}
	
}
