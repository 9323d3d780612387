/// <summary>
/// Offer wall kinds: three values, numbered 0 to 2.
/// </summary>
public enum EM_OFFERWALL_TYPE
{
	umeng,
	dianjin,
	metaps
}
