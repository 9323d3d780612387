using UnityEngine;
using System.Collections.Generic;

// The groups a wave uses this time: a number of different groups drawn at random from all of them.
[System.Serializable]
public class C_GROUPCHOOSE
{
	public List<int> list_now = new List<int>();

	public virtual void Choose(int choose, int total)
	{
		list_now.Clear();
		List<int> pool = new List<int>();
		for(int i=0; i<total; i++) pool.Add(i);
		for(int i=0; i<choose && pool.Count > 0; i++)
		{
			int index = Random.Range(0, pool.Count);
			list_now.Add(pool[index]);
			pool.RemoveAt(index);
		}
	}
}
