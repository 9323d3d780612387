/*
 * Registers its baseAI in a static list shared by all instances and points every non-null enemy in
 * EnemyAI.ally2 at it when it starts. When its timer reports End, or the object is destroyed
 * outside a quit or level load, it removes itself from the list. It then retargets those enemies
 * to GetNewDummy's result.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DummyAI : MonoBehaviour
{
	[System.NonSerialized]
	public static List<BaseAI> list = new List<BaseAI>();

	public BaseAI baseAI;

	public MYTIME timeContinue = new MYTIME();
	private bool bAppQuit;
	
	// Use this for initialization
	public virtual void Start ()
	{	
		SetEnemyFocus();
		// SetEnemyFocus runs before the add, so enemies target this baseAI directly rather than
		// through GetNewDummy.
		list.Add(baseAI);

		if(timeContinue.block == 0) timeContinue.Set_Block(-1);
		timeContinue.Start();
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		if( timeContinue.CheckEnd(false) == MyTimeState.End )
		{
			// Removing before ResetEnemyFocus keeps GetNewDummy from returning this same baseAI;
			// disabling stops Update so this runs once.
			list.Remove(baseAI);
			ResetEnemyFocus();
			this.enabled = false;
		}
	}

	public virtual void SetEnemyFocus()
	{
		for(int i=0; i<EnemyAI.ally2.Count; i++) 
			if(EnemyAI.ally2[i]) EnemyAI.ally2[i].Set_Target(baseAI);
	}

	public virtual void ResetEnemyFocus()
	{
		for(int i=0; i<EnemyAI.ally2.Count; i++) 
			if(EnemyAI.ally2[i]) EnemyAI.ally2[i].Set_Target(GetNewDummy());
	}


	public virtual void OnDestroy()
	{
		// Skipped while the application quits or a level loads, so scene teardown does not
		// retarget enemies.
		if(!bAppQuit && !Application.isLoadingLevel)
		{
			list.Remove(baseAI);
			ResetEnemyFocus();
		}
	}
	public virtual void OnApplicationQuit()
	{
		bAppQuit = true;
	}
	
	public static BaseAI GetNewDummy()
	{
		// Most recently added entry wins: with list [A, B], removing B makes enemies retarget to
		// A; an empty list gives null.
		if(list.Count > 0) return list[list.Count-1];
		else return null;
	}
	
}
