/// <summary>
/// emitter發射時機
/// </summary>
public enum EMITTERCREATETIME
{
	none,		// 沒用到
	hit,			// 有射到東西開始發射
	falldown,	// 下降時開始發
	create,  // 剛出來
	die, //死亡立即發射
}
