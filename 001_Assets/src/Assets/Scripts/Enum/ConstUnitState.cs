/// <summary>
/// Unit states: unlock is 1 and purchase is 2; no member is 0.
/// </summary>
public enum ConstUnitState
{
	unlock = 1,
	purchase = 2
}
