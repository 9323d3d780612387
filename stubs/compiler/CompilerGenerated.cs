// Stand-in for the UnityScript compiler's output: the container of callable (delegate) types that the compiler
// emits into the game's own assembly for the decompiled UnityScript files. Compiled into Game.csproj.
public sealed class CompilerGenerated
{
	public delegate void ag(CalculateCountDown ccd);
	public delegate void ReceiveCallback(string data);
	public delegate void ButtonCallback(int button);
}
