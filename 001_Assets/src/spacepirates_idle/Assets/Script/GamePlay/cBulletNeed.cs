using UnityEngine;

// What a bullet takes from its shooter: the shooter, the weapon's power and its rate, the skill's power,
// whether this shot is critical (and by how much) and whether it is fired twice.
[System.Serializable]
public class cBulletNeed
{
	public BaseAI shooter;
	public int atk_power;
	public float wpn_power_plus = 1f;
	public int skillPower;
	public bool isCritical;
	public float critical_damage_scale = 1f;
	public bool isCopy;

	public virtual cBulletNeed Clone()
	{
		return (cBulletNeed)MemberwiseClone();
	}
}
