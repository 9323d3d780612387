// Stand-in for the UnityScript compiler's output: the container of callable (delegate) types, and the adapter
// between them, that the compiler emits into the game's own assembly for the decompiled UnityScript files.
// Compiled into Game.csproj.
public sealed class CompilerGenerated
{
	public delegate void ag(CalculateCountDown ccd);
	public delegate void ReceiveCallback(string data);

	public static class ReceiveCallbackAdapter
	{
		public static ServerCommunicate.OnReceive Adapt(ReceiveCallback callback)
		{
			return callback == null ? null : new ServerCommunicate.OnReceive(callback.Invoke);
		}
	}
}
