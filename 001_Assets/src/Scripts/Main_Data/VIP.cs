/*
 * Holds three single-digit VIP tiers and turns them into game effects: starting stages, gold,
 * evasion, experience, gem grants and HUD icons. A three-digit string such as 305 is split into
 * the tiers by TransformData and rebuilt by CombineVIP. The static methods all work on one shared
 * local instance. That instance stays at tier zero until SetVIP runs, and it carries two lazily
 * created claim countdowns.
 */
using System;
using UnityEngine;

[Serializable]
public class VIP
{
	public int Team;			//1-队长VIP 2-军师VIP 3-护卫VIP 4-国师VIP 5-御林军VIP
	public int Discover;		//1-体力VIP 2-复活VIP 3-礼包VIP 4-宝石VIP 5-军资VIP
	public int Fight;			//1-军费VIP 2-临阵脱逃VIP 3-叛爬VIP 4-背水一战VIP 5-全军破敌VIP
	public CalculateCountDown ccdGem;
	public CalculateCountDown ccdSpiderWeb;
	[NonSerialized] public static bool isPurchase;
	
	[NonSerialized] private static VIP local = new VIP();
	
	//是否VIP
	public virtual bool IsVIP()
	{
		bool isVIP = (0 < Team);
		if(!isVIP) { isVIP = (0 < Discover); }
		if(!isVIP) { isVIP = (0 < Fight); }
		return isVIP;
	}
	
	//[本地] 把VIP转为字符串
	public virtual string CombineVIP()
	{
		return string.Format("{0}{1}{2}",Team,Discover,Fight);
	}
	
	//[本地] 拆分VIP字符串
	public virtual void TransformData(string vip)
	{
		// Digits map by place value, so 305 gives Team 3, Discover 0 and Fight 5. A shorter value
		// such as 5 gives Team 0, Discover 0 and Fight 5. int.Parse throws on non-numeric text.
		int tempVIP = int.Parse(vip);
		Team = tempVIP / 100;
		Discover = (tempVIP / 10) % 10;
		Fight = tempVIP % 10;
	}
	
	//[属性] 根据队长VIP属性获取哪类英雄起始关卡，0无限制 1可以从经营地、守护地开始 2可从破势地开始 3可以从奇谋地开始 5围王殿开始
	public virtual int FetchTeamStg()
	{
		int stage = 0;
		// Tiers 1 and 2 give 1, tier 3 gives 3, tiers 4 and 5 give 6, and any other value gives 0.
		switch(Team)
		{
		case 0:
			break;
			
		case 1:
		case 2:
			stage = 1;
			break;
			
		case 3:
			stage = 3;
			break;
			
		case 4:
		case 5:
			stage = 6;
			break;
		}
		return stage;
	}
	
	//[属性] 读取队长VIP金钱佈施
	public virtual int FetchTeamGold()
	{
		return (Team < 5 ? 0 : 1000);
	}
	
	//根据VIP获取避战概率
	public virtual int FetchFightAvoidScale()
	{
		int scale = 0;
		// Fight 0 or 1 gives 0, tier 2 gives 2, and tiers 3 to 5 give 6.
		switch(Fight)
		{
		case 1:
			break;
			
		case 2:
			scale = 2;
			break;
			
		case 3:
		case 4:
		case 5:
			scale = 6;
			break;
		}
		return scale;
	}
	
	public virtual int FetchPlusExp()
	{
		return Discover < 1 ? 0 : 10;
	}
	
	//根据VIP类型 设置HUD显示图标
	public virtual void SetVIPIcon(int type, string prefix, UISprite sprite)
	{
		//VIP类型 0-队长VIP  1-体力VIP  2-军费VIP
		switch(type)
		{
		// Each case fills one sprite slot and passes null for the others, so only that icon
		// changes; any other type does nothing.
		case 0:
			SetVIPIcon(prefix, sprite, null, null);
			break;
			
		case 1:
			SetVIPIcon(prefix, null, sprite, null);
			break;
			
		case 2:
			SetVIPIcon(prefix, null, null, sprite);
			break;
		}
	}
	
	//设置HUD队长VIP、体力VIP、军费VIP显示图标
	public virtual void SetVIPIcon(string prefix, UISprite spriteTeam, UISprite spriteDiscover, UISprite spriteFight)
	{
		// Icon names are the prefix plus a two-digit index: Team 1 to 5 maps to 01 to 05, Discover
		// is offset by 5 and Fight by 10. So Discover 2 gives 07, and tier 0 hides the sprite.
		if(null != spriteTeam)
		{
			if(Team > 0)
			{
				spriteTeam.enabled = true;
				spriteTeam.spriteName = prefix + Team.ToString("00");
			}
			else
			{
				spriteTeam.enabled = false;
			}
		}
		
		if(null != spriteDiscover)
		{
			if(Discover > 0)
			{
				spriteDiscover.enabled = true;
				spriteDiscover.spriteName = prefix + (5 + Discover).ToString("00");
			}
			else
			{
				spriteDiscover.enabled = false;
			}
		}
		
		if(null != spriteFight)
		{
			if(Fight > 0)
			{
				spriteFight.enabled = true;
				spriteFight.spriteName = prefix + (10 + Fight).ToString("00");
			}
			else
			{
				spriteFight.enabled = false;
			}
		}
	}
	
	//获取VIP等级
	public virtual int FetchLv(int type)
	{
		int lv = 0;
		switch(type)
		{
		case 0:
			lv = Team;
			break;
			
		case 1:
			lv = Discover;
			break;
			
		case 2:
			lv = Fight;
			break;
			
		default:
			Debug.Log(string.Format("*VIP FetchLv warning - no type [{0}]", type));
			break;
		}
		return lv;
	}
	
	//是否可领
	public virtual int BonusState(int type)
	{
		int result = 0;
		switch(type)
		{
		case 1:		//0-不可看 1-可领取 2-已领取
			// The countdown is read only when the tier qualifies, so a null countdown is never
			// touched for lower tiers. A qualifying tier returns 2 while its countdown is disabled
			// and 1 while it is enabled.
			result = (Discover <= 2 ? 0 : !ccdGem.enabled ? 2 : 1);
			break;
			
		case 2:		//0-不可看 1-可领取 2-已领取
			result = (Fight <= 0 ? 0 : !ccdSpiderWeb.enabled ? 2 : 1);
			break;
			
		default:
			Debug.Log(string.Format("*VIP CanFetchBonus warning - no type [{0}]", type));
			break;
		}
		return result;
	}
	
	public static void SetVIP(string vip)
	{
		local.TransformData(vip);
	}
	
	//[属性] 获取本地队长VIP可进入的最高关卡
	public static int FetchLocalTeamMaxStg()
	{
		return (local.Team < 2 ? 0 : 20);
	}
	
	//[属性] 获取队长VIP可从哪类英雄开始
	public static int FetchLocalTeamStg()
	{
		return local.FetchTeamStg();
	}
	
	//[属性] 读取队长VIP金钱佈施
	public static int FetchLocalTeamGold()
	{
		return local.FetchTeamGold();
	}
	
	//[倒数] 体力VIP 领取间隔8小时
	public static void CountDownFetchGemTime(string lastTime)
	{
		if(!lastTime.Equals("0"))
		{
			// The string "0" creates the countdown without starting it. Otherwise, elapsed seconds
			// run from lastTime, parsed by Convert.ToDateTime, to UTC shifted by 8 hours, so 3
			// hours elapsed leaves 28800-10800=18000 seconds.
			const int hour8 = 8 * 60 * 60;
			int interval = hour8;
			
			DateTime utcNow = System.DateTime.UtcNow.AddHours(8);
			DateTime oldTime = System.Convert.ToDateTime(lastTime);
			interval = (int)(utcNow - oldTime).TotalSeconds;
			CountDownFetchGemTime(hour8 - interval);
		}
		else
		{
			CountDownFetchGemTime(-1);
		}
	}
	
	//VIP领取间隔8小时
	public static void CountDownFetchGemTime(int firstCD)
	{
		const int hour8 = 8 * 60 * 60;
		// The countdown is created on the first call and reused afterwards. A negative firstCD, as
		// when more than the full interval has passed, starts nothing.
		if(null == local.ccdGem)
		{
			local.ccdGem = CalculateCountDown.Get("VIPFetchGemTime", true, true, true);
			local.ccdGem.SetTiming(1.0f);
		}
		
		if(firstCD >= 0)
		{
			local.ccdGem.StartCountDown(firstCD, hour8);
		}
	}
	
	//[倒数] 军费VIP 领取间隔24小时
	public static void CountDownFetchSpiderWebTime(string lastTime)
	{
		if(!lastTime.Equals("0"))
		{
			const int hour24 = 24 * 60 * 60;
			int interval = hour24;
			
			DateTime utcNow = System.DateTime.UtcNow.AddHours(8);
			DateTime oldTime = System.Convert.ToDateTime(lastTime);
			interval = (int)(utcNow - oldTime).TotalSeconds;
			CountDownFetchSpiderWebTime(hour24 - interval);
		}
		else
		{
			CountDownFetchSpiderWebTime(-1);
		}
	}
	
	//[倒数] 军费VIP 领取间隔24小时 dt为UTC时间
	public static void CountDownFetchSpiderWebTime(System.DateTime dt)
	{
		const int hour24 = 24 * 60 * 60;
		int interval = hour24;
			
		DateTime utcNow = System.DateTime.UtcNow.AddHours(8);
		// dt is measured against UtcNow shifted by 8 hours, the same clock the string overload
		// uses.
		interval = (int)(utcNow - dt).TotalSeconds;
		CountDownFetchSpiderWebTime(hour24 - interval);
	}
	
	public static void CountDownFetchSpiderWebTime(int firstCD)
	{
		const int hour24 = 24 * 60 * 60;
		if(null == local.ccdSpiderWeb)
		{
			local.ccdSpiderWeb = CalculateCountDown.Get("VIPFetchSpiderWebTime", true, true, true);
			local.ccdSpiderWeb.SetTiming(1.0f);
		}
		
		if(firstCD >= 0)
		{
			local.ccdSpiderWeb.StartCountDown(firstCD, hour24);
		}
	}
	
	//获取争霸赛避战概率
	public static int FetchLocalFightAvoidScale()
	{
		return local.FetchFightAvoidScale();
	}
	
	//是否可以复活
	public static bool FetchLocalFightRevival()
	{
		return (local.Fight >= 4);
	}
	
	//返回修正伤害值
	public static float FetchLocalFightDamage()
	{
		return (local.Fight < 5 ? 0 : 0.2f);
	}
	
	public static bool IsLocalVIP()
	{
		return local.IsVIP();
	}
	
	public static int FetchLocalGem()
	{
		// Discover 0 to 2 gives 0, 3 or 4 gives 1, and 5 or more gives 4.
		return (local.Discover < 5 ? (local.Discover < 3 ? 0 : 1) : 4);
	}
	
	public static int FetchLocalPlusExp()
	{
		return local.FetchPlusExp();
	}
	
	/// <summary>
	/// Returns the shared instance itself, so changes made through it show in every static Fetch
	/// method.
	/// </summary>
	public static VIP GetLocal()
	{
		return local;
	}
	
	public static string CombineLocalVIP()
	{
		return local.CombineVIP();
	}
}
