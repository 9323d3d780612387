using UnityEngine;


/// <summary>
/// 遙控器的index表
/// </summary>
public enum KEYDEFINE
{
	// 搖桿用
	LTOP	= 4 ,
	LRIGHT	= 3 ,	
	LBOTTOM	= 2 ,	
	LLEFT   = 1 ,	

	// 測試用
	MTOP1    = 5 ,	
	MTOP2    = 8 ,	
	MBOTTOM1   = 6 ,	
	MBOTTOM2  = 7 ,	

	// 控制players的用
	RTOP   = 10 ,	
	RRIGHT = 13 ,	
	RBOTTOM= 12 ,	
	RLEFT   = 11 ,

    // 裝置
    TLEFT = 0,
    TRIGHT = 9,
};
