/// <summary>
/// Holds EventVoidHandler, a delegate type with no arguments and no result.
/// </summary>
public class AppEvent
{
	public delegate void EventVoidHandler();
}
