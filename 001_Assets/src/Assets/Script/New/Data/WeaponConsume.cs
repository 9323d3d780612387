/*
 * Queues weapon crafts and upgrades recorded by MemberProfile and turns them into Hashtable
 * payloads keyed by names such as weapon_f_id. craft, craftType and craft_require_wpn are parallel
 * by index, as are upgrade, lv and upgradeType. The payload getters remove what they return,
 * though GetCraftData leaves craft_require_wpn in place.
 */
using System.Collections.Generic;
using System.Collections;
using Boo.Lang.Runtime;
using System;

[Serializable]
public class WeaponConsume
{
	[NonSerialized]
	public static List<int> craft = new List<int>();
	[NonSerialized]
	public static List<int> craftType = new List<int>();
	[NonSerialized]
	public static List<int[]> craft_require_wpn = new List<int[]>();
	[NonSerialized]
	public static List<int> upgrade = new List<int>();
	[NonSerialized]
	public static List<int> lv = new List<int>();
	/// <summary>
	/// Holds one list of type codes per queued upgrade, so repeated upgrades of a weapon keep each
	/// type in order.
	/// </summary>
	[NonSerialized]
	public static List<List<int>> upgradeType = new List<List<int>>();

	// craft
	public static void Craft ( int id, int type, int[] require_wpn )
	{
        // A weapon already queued for craft is logged and ignored, which keeps the three craft
        // lists in step.
        for(int i = 0; i<craft.Count; i = ( i + 1 )){
            if( craft[i] == id ){
				UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition("*WeaponConsume craft warning - weapon [ ", id), " ]  already in the list"));
				return;
			}
        }
		craft.Add(id);
		craftType.Add(type);
		craft_require_wpn.Add(require_wpn);
	}

	public static List<int> GetCraftQuality ()
	{
		List<int> quality = new List<int>();
        for(int i = 0; i<craft.Count; i = ( i + 1 )){
			int q = WEAPONINFO.GetData(craft[i]).rank;
            if(quality.Contains(q)){
				continue;
			}
            quality.Add(q);
        }
		return quality;
	}

	/// <summary>
	/// Returns null when the queue is empty or the lists are out of step; arrays are copied before
	/// each list is cleared.
	/// </summary>
	public static Hashtable GetCraftData ()
	{
		if( craft.Count == 0 || craft.Count != craftType.Count ){
			return null;
		}
		Hashtable data = new Hashtable();
		data.Add("weapon_f_id", craft.ToArray());
		craft.Clear();
		data.Add("make_mode", craftType.ToArray());
		craftType.Clear();
		return data;
	}

	public static bool HaveNewCraft ()
	{
		bool have = craft.Count > 0;
		if( have ){
			have = craft.Count == craftType.Count;
		}
		return have;
	}

	public static void ClearCraft ()
	{
		craft.Clear();
		craftType.Clear();
		craft_require_wpn.Clear();
	}

	// upgrade
	public static void Upgrade ( int id , int type )
	{
		// Reads MemberProfile.weapon[id], so this must follow the lv increase. A repeat upgrade
		// appends its type and refreshes the stored lv, so two gem upgrades give types [2, 2].
		int index = -1;
        for(int i = 0; i<upgrade.Count; i = ( i + 1 )){
            if( upgrade[i] == id ){
				index = i;
				break;
			}
        }
		if( index >= 0 ) {
			upgradeType[index].Add(type);
			lv[index] = MemberProfile.weapon[id];
		}
		else {
			upgrade.Add(id);
			lv.Add(MemberProfile.weapon[id]);
			List<int> l = new List<int>();
			l.Add(type);
			upgradeType.Add(l);
		}
	}

	/// <summary>
	/// Pulls out queued upgrades for the nonzero ids in require_wpn; j stays put after RemoveAt so
	/// the element that shifts in is still checked. Returns null when none match.
	/// </summary>
	public static Hashtable GetUpgrade(int[] require_wpn)
	{
		List<int> ids = new List<int>();
		List<int> lvs = new List<int>();
		List<int[]> types = new List<int[]>();
        for(int i = 0; i<require_wpn.Length; i = ( i + 1 )){
			if( require_wpn[i] == 0 ){
				continue;
			}
            int j = 0;
            while( j<upgrade.Count ){
                if( require_wpn[i] == upgrade[j] ){
					ids.Add(upgrade[j]);
					lvs.Add(lv[j]);
					types.Add(upgradeType[j].ToArray());
					upgrade.RemoveAt(j);
					lv.RemoveAt(j);
					upgradeType.RemoveAt(j);
				}
				else {
					j++;
				}
            }
        }
		if( ids.Count == 0 ){
			return null;
		}
		Hashtable data = new Hashtable();
		data.Add("weapon_f_id", ids.ToArray());
		data.Add("weapon_level", lvs.ToArray());
		data.Add("upgrade_mode", types.ToArray());
		return data;
	}

	public static Hashtable GetUpgradeData ()
	{
		if( upgrade.Count == 0 || upgrade.Count != upgradeType.Count ){
			return null;
		}
		Hashtable data = new Hashtable();
		data.Add("weapon_f_id", upgrade.ToArray());
        // This local lv hides the static list, hence WeaponConsume.lv below; levels are read fresh
        // from MemberProfile.weapon.
        List<int> lv = new List<int>();
        List<int[]> type = new List<int[]>();
        for (int i = 0; i < upgrade.Count; i++)
        {
            UnityEngine.Debug.Log("upgrade id = "+upgrade[i]);
            lv.Add(MemberProfile.weapon[upgrade[i]]);
            type.Add(upgradeType[i].ToArray());
        }
		data.Add("upgrade_mode", type.ToArray());
		data.Add("weapon_level", lv.ToArray());
		upgrade.Clear();
		upgradeType.Clear();
		WeaponConsume.lv.Clear();
		return data;
	}
}
