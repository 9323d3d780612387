/*
 * Holds one AI action entry: its action, probability and cd value.
 */
using System;

[Serializable]
public class AIACTIONINFO
{
	public int action;
	public int probability;
	public float cd;
}
