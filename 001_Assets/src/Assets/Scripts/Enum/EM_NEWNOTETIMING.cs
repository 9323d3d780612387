/// <summary>
/// New note timings numbered 0 to 3, the last being useTime.
/// </summary>
public enum EM_NEWNOTETIMING
{
	fatherTwFinished,
	childTwFinished,
	bothTwFinished,
	useTime
}
