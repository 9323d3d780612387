/*
 * Holds game-wide limits, starting amounts and gem prices as static fields that are not readonly,
 * so any code can read them and also overwrite them at runtime.
 */
using System;

public static class GameConst
{
	// const
	[NonSerialized]
	public static int maxStage = 102020;
	[NonSerialized]
	public static int maxUniqueWeaponLv = 41;
	[NonSerialized]
	public static int maxCharacterLv = 60;
	[NonSerialized]
	public static int initStg = 20;
	[NonSerialized]
	public static int initFriend = 10;
	[NonSerialized]
	public static int initRoleBonusExp = 10;
	[NonSerialized]
	public static bool isSet = false;
	[NonSerialized]
	public static bool open_redeem = false;

	// 道具价格
	[NonSerialized]
	public static int recoverTimeForStg = 125;
	[NonSerialized]
	public static int gemForRevive = 5;
	[NonSerialized]
	public static int gemForStgRestore = 10;
	[NonSerialized]
	public static int gemForResetTrait = 20;
	[NonSerialized]
	public static int[,] gemForVIP = new int[3,5];
	[NonSerialized]
	public static int amountForStgRestore = 50;
	[NonSerialized]
	public static int priceForShield = 450;
}
