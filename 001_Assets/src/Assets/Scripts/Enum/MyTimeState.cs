/// <summary>
/// 計時器的運作狀態
/// </summary>
public enum MyTimeState
{
    Run = 0,	// 跑 
    NoEnd = Run,
    End = 1,		// 結束
    NoStart = 2,	// 沒開始
    NoLoop = 3,	// 不循環
}
