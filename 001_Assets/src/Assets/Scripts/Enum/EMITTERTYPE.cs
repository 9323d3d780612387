/// <summary>
/// 發射Emitter的種類
/// </summary>
public enum EMITTERTYPE
{
	normal = 1,		// 一般用
	lightning ,   // 閃電(collider 用
	connect , // 連連看(二部份物件射中都會傳遞
	spread ,   // (任意地方發射 但另一個方向不管有無目標都固定不變
	rotate , // 水平轉動到固定的角度
	spray ,
}
