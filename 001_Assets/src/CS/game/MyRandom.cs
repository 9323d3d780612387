using System;
using System.Collections;
using System.Collections.Generic;

// A named, shared pool of random numbers in [min, max), drawn once and read in turn.
public class MyRandom
{
	[NonSerialized]
	private static Hashtable table = new Hashtable();

	private List<int> values = new List<int>();
	private int index;

	public static MyRandom Create(string name, int min, int max, int count)
	{
		MyRandom random = new MyRandom();
		for (int i = 0; i < count; i++)
			random.values.Add(UnityEngine.Random.Range(min, max));
		table[name] = random;
		return random;
	}

	public static MyRandom GetInstance(string name)
	{
		return table[name] as MyRandom;
	}

	public virtual int GetNext()
	{
		int value = values[index];
		index = (index + 1) % values.Count;
		return value;
	}
}
