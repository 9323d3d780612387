/// <summary>
/// Ways to pay: gold is 1, gem is 2; PlayerTrait.PurchaseSlot checks against gold.
/// </summary>
public enum TypePurchase
{
	gold = 1,
	gem = 2
}
