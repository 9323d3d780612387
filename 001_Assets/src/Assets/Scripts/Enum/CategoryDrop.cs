/// <summary>
/// Kinds of drop numbered 0 to 2: Coin, ExpGrowth and ExpHero.
/// </summary>
public enum CategoryDrop
{
	Coin = 0,
	ExpGrowth = 1,
	ExpHero = 2
}
