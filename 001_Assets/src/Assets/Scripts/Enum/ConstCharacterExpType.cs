/// <summary>
/// Experience types, with character, 0, as the only value.
/// </summary>
public enum ConstCharacterExpType
{
	character = 0
}
