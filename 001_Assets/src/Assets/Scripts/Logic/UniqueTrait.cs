using System;

public static class UniqueTrait
{
	[System.NonSerialized]
	public static int IncreasePickUp = 7020;
	[System.NonSerialized]
	public static int OneHeartPowerful = 7021;
	[System.NonSerialized]
	public static int RunAvoid = 7022;
	[System.NonSerialized]
	public static int HSRecoverStrength = 7023;
	[System.NonSerialized]
	public static int RangeDamage = 7024;
	[System.NonSerialized]
	public static int SummonSprite = 7025;
	[System.NonSerialized]
	public static int IncreaseDetectRange = 7026;
	[System.NonSerialized]
	public static int SummonSkull = 7027;
	[System.NonSerialized]
	public static int CopyBullet = 7028;
	[System.NonSerialized]
	public static int FinishSkillCD = 7029;
	[System.NonSerialized]
	public static int AvoidChange = 7030;
	[System.NonSerialized]
	public static int SkyPumpkin = 7031;
	[System.NonSerialized]
	public static int IncreaseInvincibleTime = 7032;
	[System.NonSerialized]
	public static int InvincibleCritical = 7033;
	[System.NonSerialized]
	public static int ReduceConfusedTime = 7034;
	[System.NonSerialized]
	public static int SummonAncient = 7035;
	[System.NonSerialized]
	public static int BunnyBomb = 7036;
	[System.NonSerialized]
	public static int IncreaseGold = 7037;
	[System.NonSerialized]
	public static int IncreaseCriticalRate = 7038;
	[System.NonSerialized]
	public static int ThrowLandMine = 7039;
	[System.NonSerialized]
	public static int AvoidDamage = 7040;
	[System.NonSerialized]
	public static int SlowMotion = 7041;
}
