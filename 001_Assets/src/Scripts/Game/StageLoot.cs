/*
 * Keeps loot counts per unit-type id in four static maps. SetTotal fills the pool,
 * AllocateFromTotal splits each pooled count across the king, sergeant and soldier maps according
 * to which ranks are present, and FetchAmount reads back one rank's share. All state is static and
 * shared, so Release must run between stages: allocation overwrites matching ids but never removes
 * others.
 */
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang;

public static class StageLoot
{
	public const int GOLD = 3000;
	public const int GEM = 3001;
	public const int EXP = 3002;
	
	/// <summary>
	/// Pooled count per id before splitting; AllocateFromTotal reads it but never changes it.
	/// </summary>
	public static Dictionary<int, int> total	= new Dictionary<int, int>();
	public static Dictionary<int, int> king		= new Dictionary<int, int>();
	public static Dictionary<int, int> sergeant	= new Dictionary<int, int>();
	public static Dictionary<int, int> solider	= new Dictionary<int, int>();
	
	public static void Release()
	{
		total.Clear();
		king.Clear();
		sergeant.Clear();
		solider.Clear();
	}
	
	public static void SetTotal(int id, int amount)
	{
		// A zero amount is only logged, so an existing entry keeps its old value, while negative
		// amounts are stored as given; the three rank setters below follow the same rule.
		if(0 == amount)
		{
			Debug.Log("StageLoot - SetTotal id = " + id + ", amount == 0");
		}
		else if(total.ContainsKey(id))
		{
			total[id] = amount;
		}
		else
		{
			total.Add(id, amount);
		}
	}
	
	public static void SetKingAmount(int id, int amount)
	{
		if(0 == amount)
		{
			Debug.Log("StageLoot - SetKingAmount id = " + id + ", amount == 0");
		}
		else if(king.ContainsKey(id))
		{
			king[id] = amount;
		}
		else
		{
			king.Add(id, amount);
		}
	}
	
	public static void SetSergeantAmount(int id, int amount)
	{
		if(0 == amount)
		{
			Debug.Log("StageLoot - SetSergeantAmount id = " + id + ", amount == 0");
		}
		else if(sergeant.ContainsKey(id))
		{
			sergeant[id] = amount;
		}
		else
		{
			sergeant.Add(id, amount);
		}
	}
	
	public static void SetSoliderAmount(int id, int amount)
	{
		if(0 == amount)
		{
			Debug.Log("StageLoot - SetSoliderAmount id = " + id + ", amount == 0");
		}
		else if(solider.ContainsKey(id))
		{
			solider[id] = amount;
		}
		else
		{
			solider.Add(id, amount);
		}
	}
	
	//分配所有逃跑叛逃覆灭后剩余的兵
	public static void AllocateFromTotal(bool haveSolider, bool haveSergeant, bool haveKing)
	{
		// Each pooled id is split on its own, and counts below 1 are skipped. Shares use Ceil with
		// a floor of 1, so the higher rank wins rounding and a small pool can go wholly to it.
		foreach(KeyValuePair<int,int> item in total)
		{
			int deadAmount = item.Value;
			if(deadAmount >= 1)
			{
				int amount = 0;
				
				//3-3
				if(haveSolider && haveKing && haveSergeant)
				{
					// Example: 17 gives the king Ceil(11.9)=12, the sergeant Ceil(3.4)=4 (the cap
					// of the 5 remaining leaves it at 4) and the soldiers 1; 4 gives 3, 1 and no
					// soldier entry; 1 or 2 go wholly to the king.
					int kingAmount = (int)Mathf.Max(1, Mathf.Ceil(deadAmount * 0.7f));		//70% +1
					SetKingAmount(item.Key, kingAmount);
					
					if(0 == deadAmount - kingAmount)	{ continue; }
					
					int sergeantAmount = (int)Mathf.Max(1, Mathf.Ceil(deadAmount * 0.2f));	//20% +1
					// The cap keeps king plus sergeant within the pool, so the soldier remainder
					// is never negative.
					sergeantAmount = Mathf.Min(sergeantAmount, deadAmount - kingAmount);
					SetSergeantAmount(item.Key, sergeantAmount);
					
					int soliderAmount = deadAmount - kingAmount - sergeantAmount;
					if(0 == soliderAmount)	{ continue; }
					
					SetSoliderAmount(item.Key, soliderAmount);								//Rest
				}
				//2-2-L
				else if(haveKing && haveSergeant)
				{
					amount = (int)Mathf.Max(1, Mathf.Ceil(deadAmount * 0.7f));				//70% +1
					SetKingAmount(item.Key, amount);
					
					deadAmount -= amount;
					if(0 == deadAmount)	{ continue; }											//Rest
					
					SetSergeantAmount(item.Key, deadAmount);
				}
				//2-1-C
				else if(haveKing && haveSolider)
				{
					amount = (int)Mathf.Max(1, Mathf.Ceil(deadAmount * 0.7f));				//70% +1
					SetKingAmount(item.Key, amount);
					
					deadAmount -= amount;
					if(0 == deadAmount)	{ continue; }
					
					SetSoliderAmount(item.Key, deadAmount);									//Rest
				}
				//2-1-S
				else if(haveSergeant && haveSolider)
				{
					// Without a king, the sergeant takes the larger 60% share: 4 gives Ceil(2.4)=3
					// sergeants and 1 soldier.
					amount = (int)Mathf.Max(1, Mathf.Ceil(deadAmount * 0.6f));				//60% +1
					SetSergeantAmount(item.Key, amount);
					
					deadAmount -= amount;
					if(0 == deadAmount)	{ continue; }
					
					SetSoliderAmount(item.Key, deadAmount);									//Rest
				}
				//1-0
				else if(haveSolider)
				{
					SetSoliderAmount(item.Key, deadAmount);									//Rest
				}
				//1-0
				else if(haveSergeant)
				{
					SetSergeantAmount(item.Key, deadAmount);								//Rest
				}
				//1-0
				else if(haveKing)
				{
					SetKingAmount(item.Key, deadAmount);									//Rest
				}
			}
		}
	}
	
	//按类型取摔兵数量 group=0-士兵 group=1-小队长 group=2-大队长 id=兵种id
	public static int FetchAmount(int group, int id)
	{
		// Groups other than 0, 1 and 2 leave this null and return 0 silently; a known group
		// lacking the id logs a warning and also returns 0.
		Dictionary<int, int> dic = null;
		switch(group)
		{
		case 0:
			dic = solider;
			break;
			
		case 1:
			dic = sergeant;
			break;
			
		case 2:
			dic = king;
			break;
		}
		
		int amount = 0;
		if(null == dic)
		{
			amount = 0;
		}
		else if(!dic.ContainsKey(id))
		{
			Debug.LogWarning(string.Format("StageLoot - FetchAmount warning : Can't find id [{0}] in group [{1}].", id, group));
			amount = 0;
		}
		else
		{
			amount = dic[id];
		}
		return amount;
	}
}
