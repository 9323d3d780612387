/*
 * Defines integer ids for unique traits as compile-time constants, running consecutively from 7020
 * to 7041. The class is static, so the ids are read through the class name and no instance exists.
 */
using System;

public static class UniqueTrait
{
	/// <summary>
	/// Because these are const, each value is copied into calling code at compile time, so
	/// renumbering one needs its callers rebuilt.
	/// </summary>
	[System.NonSerialized]
	public const int IncreasePickUp = 7020;
	[System.NonSerialized]
	public const int OneHeartPowerful = 7021;
	[System.NonSerialized]
	public const int RunAvoid = 7022;
	[System.NonSerialized]
	public const int HSRecoverStrength = 7023;
	[System.NonSerialized]
	public const int RangeDamage = 7024;
	[System.NonSerialized]
	public const int SummonSprite = 7025;
	[System.NonSerialized]
	public const int IncreaseDetectRange = 7026;
	[System.NonSerialized]
	public const int SummonSkull = 7027;
	[System.NonSerialized]
	public const int CopyBullet = 7028;
	[System.NonSerialized]
	public const int FinishSkillCD = 7029;
	[System.NonSerialized]
	public const int AvoidChange = 7030;
	[System.NonSerialized]
	public const int SkyPumpkin = 7031;
	[System.NonSerialized]
	public const int IncreaseInvincibleTime = 7032;
	[System.NonSerialized]
	public const int InvincibleCritical = 7033;
	[System.NonSerialized]
	public const int ReduceConfusedTime = 7034;
	[System.NonSerialized]
	public const int SummonAncient = 7035;
	[System.NonSerialized]
	public const int BunnyBomb = 7036;
	[System.NonSerialized]
	public const int IncreaseGold = 7037;
	[System.NonSerialized]
	public const int IncreaseCriticalRate = 7038;
	[System.NonSerialized]
	public const int ThrowLandMine = 7039;
	[System.NonSerialized]
	public const int AvoidDamage = 7040;
	/// <summary>
	/// This is the last id, and each entry is one greater than the one before, so the list holds
	/// twenty-two ids.
	/// </summary>
	[System.NonSerialized]
	public const int SlowMotion = 7041;
}
