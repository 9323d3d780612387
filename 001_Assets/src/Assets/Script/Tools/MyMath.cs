using System.Collections.Generic;
using UnityEngine;

public class MyMath
{
	// Puts the value into a list kept from the biggest down, keeping the list's length.
	public static void Insert_Big(List<int> list, int value)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (value > list[i])
			{
				list.Insert(i, value);
				list.RemoveAt(list.Count - 1);
				return;
			}
		}
	}

	// The point at t (0 to 1) on the curve from cp[0] to cp[2] drawn towards cp[1].
	public static Vector3 PointOnCubic2(Vector3[] cp, float t)
	{
		float u = 1f - t;
		return cp[0] * (u * u) + cp[1] * (2f * u * t) + cp[2] * (t * t);
	}
}
