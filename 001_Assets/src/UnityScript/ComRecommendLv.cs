/*
 * Shows recommended attack and skill levels as "Lv N" labels, moves itself to a given parent's
 * position and replays a tween. Awake must run before Set, because it caches the transform that
 * Set moves and stores the static instance.
 */
using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;


[Serializable]
public class ComRecommendLv : MonoBehaviour
{
	public UILabel labelAtk;

	public UILabel labelSkill;

	public GameObject goAtk;

	public GameObject goSkill;

	public UITweener tw;

	private Transform mTran;

	[NonSerialized]
	public static ComRecommendLv self;

	public ComRecommendLv() {}

	public virtual void Awake()
	{
		self = this;
		mTran = transform;
	}

	public virtual void Set(int atkLv, int skillLv, Transform parent)
	{
		labelAtk.text = RuntimeServices.op_Addition("Lv ", atkLv);
		labelSkill.text = RuntimeServices.op_Addition("Lv ", skillLv);
		this.mTran.position = parent.position;
		tw.Reset();
		tw.Play(true);
	}
}
