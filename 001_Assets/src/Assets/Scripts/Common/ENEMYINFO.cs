/*
 * Serializable enemy id and level; Assign copies both from another instance.
 */
using UnityEngine;
using System;

[Serializable]
public class ENEMYINFO{
	public int    id = 0;
	public int    lv = 0;
	 


	public virtual void  Assign ( ENEMYINFO src   ){
		id = src.id;
		lv = src.lv;
	}
}
