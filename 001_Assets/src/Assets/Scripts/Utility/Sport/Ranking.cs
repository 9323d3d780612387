/*
 * One player's ranking entry, holding id, character, score, rank, level, progress, kill counts and
 * last login; the constructor always creates a fresh VIP record.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RankData
{
	public			int		sID				= 0;
	public			int		characterID		= 0;
	public			string	name;
	public			int		score			= 0;
	public			int		rank			= 0;
	public			int		memberLv		= 0;
	public			int		currentRole		= 0;
	public			int		currentRoleLv	= 0;
	public			int		lastStage		= 0;
	public			int		bossKill		= 0;
	public			int		totalKill		= 0;
	public			string	lastLogin		= null;
	public			VIP		vip;
	[System.NonSerialized]
	public static	Hashtable	tableLocal		= new Hashtable();

	public RankData()
	{
		vip			= new VIP();
	}
}
