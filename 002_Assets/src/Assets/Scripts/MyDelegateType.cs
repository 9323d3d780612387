/// <summary>
/// Callback signatures: one with no arguments, one taking an int.
/// </summary>
public class MyDelegateType
{
	public delegate void EventTypeNullArgs();
	public delegate void EventType_Int(int value);
}

public enum ADTYPE
{
	google,
	adwo
}
