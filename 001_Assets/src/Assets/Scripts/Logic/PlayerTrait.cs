using System;
using System.Collections;
using System.Collections.Generic;

// The traits of each hero: per hero id a list of slots (TraitInfo: index = slot id, lv = slot level, -1 not
// bought, trait = the learned trait id, 0 none), one table for common traits and one for unique traits.
public class PlayerTrait
{
	[NonSerialized]
	public static Hashtable tableRoleCommonTrait = new Hashtable();
	[NonSerialized]
	public static Hashtable tableRoleUniqueTrait = new Hashtable();
	[NonSerialized]
	public static List<TraitInfo> currentCommonList = new List<TraitInfo>();
	[NonSerialized]
	public static List<TraitInfo> currentUniqueList = new List<TraitInfo>();

	private static Hashtable GetTable(TraitType type)
	{
		return type == TraitType.common ? tableRoleCommonTrait : tableRoleUniqueTrait;
	}

	public static List<TraitInfo> GetList(TraitType type, int roleID)
	{
		return GetTable(type)[roleID] as List<TraitInfo>;
	}

	public static void SetCurrent(int roleID)
	{
		currentCommonList = GetList(TraitType.common, roleID) ?? new List<TraitInfo>();
		currentUniqueList = GetList(TraitType.unique, roleID) ?? new List<TraitInfo>();
	}

	public static bool HaveTrait(List<TraitInfo> list)
	{
		if (list == null)
			return false;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].trait > 0)
				return true;
		}
		return false;
	}

	public static TraitInfo GetTrait(int roleID, TraitType type, int trait)
	{
		List<TraitInfo> list = GetList(type, roleID);
		if (list == null)
			return null;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].trait == trait)
				return list[i];
		}
		return null;
	}

	public static TraitInfo GetTraitUseIndex(int roleID, TraitType type, int index)
	{
		List<TraitInfo> list = GetList(type, roleID);
		if (list == null)
			return null;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].index == index)
				return list[i];
		}
		return null;
	}

	// The trait's value at the slot level it stands in.
	public static float GetValue(TraitInfo info)
	{
		return GetValue(info.trait, info.lv);
	}

	public static float GetValue(int trait, int lv)
	{
		TableTraitDetail detail = TableTraitDetail.GetData(trait);
		return detail == null ? 0f : detail.value[lv];
	}

	// The common traits the hero has not learned yet.
	public static List<int> GetNotLearn(int roleID)
	{
		List<int> notLearn = new List<int>();
		for (int i = 0; i < TableTraitDetail.datas.Count; i++)
		{
			TableTraitDetail detail = TableTraitDetail.datas[i];
			if (detail.type == (int)TraitType.common && GetTrait(roleID, TraitType.common, detail.id) == null)
				notLearn.Add(detail.id);
		}
		return notLearn;
	}

	// Puts a slot back as it was saved or sent by the server.
	public static void Restore(int roleID, TraitType type, int index, int trait, int lv)
	{
		Hashtable table = GetTable(type);
		List<TraitInfo> list = table[roleID] as List<TraitInfo>;
		if (list == null)
		{
			list = new List<TraitInfo>();
			table[roleID] = list;
		}
		TraitInfo info = GetTraitUseIndex(roleID, type, index);
		if (info == null)
		{
			info = new TraitInfo();
			info.index = index;
			list.Add(info);
		}
		info.trait = trait;
		info.lv = lv;
	}

	public static void Learn(int roleID, TraitType type, int index, int trait)
	{
		TraitInfo info = GetTraitUseIndex(roleID, type, index);
		Restore(roleID, type, index, trait, info == null ? 0 : info.lv);
		GameSaveLoad.SaveTrait();
	}

	// Buys the current hero's slot up to the level with gold (1) or gems (2); false when the wallet is short.
	public static bool PurchaseSlot(int price, int purchaseType, TraitType type, int index, int lv)
	{
		bool paid = purchaseType == (int)TypePurchase.gold ? MemberProfile.PurchaseWithGold(price) : MemberProfile.PurchaseWithGem(price);
		if (!paid)
			return false;
		TraitInfo info = GetTraitUseIndex(MemberProfile.useCharacter, type, index);
		Restore(MemberProfile.useCharacter, type, index, info == null ? 0 : info.trait, lv);
		GameSaveLoad.SaveTrait();
		return true;
	}

	// Forgets the hero's learned common traits; the bought slots stay.
	public static void ResetTrait(int roleID)
	{
		List<TraitInfo> list = GetList(TraitType.common, roleID);
		if (list == null)
			return;
		for (int i = 0; i < list.Count; i++)
		{
			list[i].trait = 0;
		}
	}
}
