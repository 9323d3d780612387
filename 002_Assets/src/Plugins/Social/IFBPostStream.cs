/// <summary>
/// Public interface with no members, so implementing it requires nothing.
/// </summary>
public interface IFBPostStream
{
}
