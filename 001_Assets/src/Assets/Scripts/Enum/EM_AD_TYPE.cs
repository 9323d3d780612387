/// <summary>
/// Ad types, with a single value numbered 0.
/// </summary>
public enum EM_AD_TYPE
{
	google
}
