/*
 * Serializable state of a timed skill effect: remaining and tick times, target value type, amount
 * and effect object.
 */
using UnityEngine;

[System.Serializable]
public class cDurationSkill
{
	public MYTIME durationtime;//剩餘秒數
	public MYTIME intervaltime;//剩餘跳動秒數
	public EM_SKILL_VALUE_TYPE skill_affect_type;//效果目標
	public float affect_value;//技能效果
	public EffectAI effectAI;
	public cDurationSkill()
	{
		durationtime=new MYTIME();
		skill_affect_type = EM_SKILL_VALUE_TYPE.none;
	}
}
