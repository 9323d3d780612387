using System.Collections.Generic;
using Xunit;

public class SaveLoadTests
{
	// EnCode picks one of five alphabets at random (its first character); DeCode must undo each of them.
	[Fact]
	public void DeCodeUndoesEnCodeInEveryAlphabet()
	{
		SaveLoad.Init();
		HashSet<char> alphabets = new HashSet<char>();
		int[] values = { 0, 7, 10, 1234567, -98765, int.MaxValue };
		// EnCode picks its alphabet at random, so 600 encodings make it all but certain that all
		// five appear; far fewer rounds could leave the count of five failing by chance.
		for (int n = 0; n < 100; n++)
			foreach (int v in values)
			{
				string code = SaveLoad.EnCode(v);
				alphabets.Add(code[0]);
				Assert.Equal(v, SaveLoad.DeCode(code));
			}
		Assert.Equal(5, alphabets.Count);
	}
}
