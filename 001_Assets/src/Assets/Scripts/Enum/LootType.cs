/// <summary>
/// 掉落物種類
/// </summary>
public enum LootType
{
	stoneAtk = 0,	//	武器材料
	mat = 1,		//	素材
	gold = 2,		//	遊戲貨幣
	gem = 3,		//	儲值貨幣
}
