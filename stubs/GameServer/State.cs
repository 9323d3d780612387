// Stand-in of the game's server (Fantashooting): its state, in memory, made at start by Seed(), and the
// server's copy of the game's rules and prices (Rules), taken from the game's tables in GameText/common.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
	public List<Account> accounts = new List<Account>();
	public List<Message> messages = new List<Message>();       // friend invites, stamina gifts and asks
	public List<MemberAward> inbox = new List<MemberAward>();  // awards waiting in the members' inboxes
	public List<Award> awards = new List<Award>();             // the award table (AwardTable)
	public List<int> dailyAwards = new List<int>();            // award of login day 1, 2, … (DailyAwardTable)
	public List<Mission> missions = new List<Mission>();
	public List<IapItem> iap = new List<IapItem>();
	public GameConstants gameConst = new GameConstants();
	public List<Activity> activities = new List<Activity>();
	public List<GiftCode> giftCodes = new List<GiftCode>();
	public List<Announcement> announcements = new List<Announcement>();
	public List<Score> scores = new List<Score>();             // best stage score of each member, for StageRank
	public Rules rules = new Rules();
	public int rankRows = 20;
	int lastId = 100;

	public class Account
	{
		public int id;
		public string login, password, nick;
		public string token = string.Empty;
		public DateTime tokenExpires;
		public DateTime lastLogin = DateTime.MinValue;  // server time (UTC+8)
		public int loginDays;
		public int masterLevel, masterExp;
		public int stage;                               // the last stage cleared, 0 for none
		public int totalKill, bossKill, money, diamond;
		public int hero;                                // the current hero
		public int power;                               // stamina
		public DateTime? powerTime;                     // stamina recovers from here while under the limit
		public string vip = "000";                      // Team, Discover, Fight levels
		public string vipDiamondTime = "0", vipSpiderwebTime = "0";
		public bool boughtIap;
		public List<Hero> heroes = new List<Hero>();
		public Dictionary<int, int> weapons = new Dictionary<int, int>();    // weapon → level
		public Dictionary<int, int> materials = new Dictionary<int, int>();  // material → amount
		public List<Prop> props = new List<Prop>();
		public Dictionary<int, int> stars = new Dictionary<int, int>();      // stage → stars
		public List<int> tutorial = new List<int>();                         // teaching ids done
		public List<int> friends = new List<int>();
		public SortedSet<int> events = new SortedSet<int>();                 // event ids for the next EventUpdate
		public Dictionary<int, MissionProgress> missions = new Dictionary<int, MissionProgress>();
		public List<string> redeemed = new List<string>();
		public DateTime lastRedeem = DateTime.MinValue;
		public Dictionary<string, DateTime> sentToday = new Dictionary<string, DateTime>();  // "<mess_type>/<friend>" → day
		public Dictionary<int, int> gameTimes = new Dictionary<int, int>();  // GameTime: ccb id → play time
		public Challenge challenge;                                          // the stage or mission being played
	}

	public class Hero
	{
		public int rowId, id, level = 1, exp, skill = 1;  // skill: special skill level
		public bool shield;
		public List<int> weapons = new List<int>();       // equipped
		public int[] gridLevel = new int[Rules.TraitSlots];  // common trait slots 1…: 0 not bought, 1, 2
		public int[] gridSkill = new int[Rules.TraitSlots];  // the trait learned in the slot, 0 none
	}

	public class Prop { public int rowId, id, amount; public bool equip; }
	public class Message { public int id, from, to, type, result; }  // type 1 invite, 3 stamina gift, 4 stamina ask; result 0 open, 1 ask granted, 2 refused, 3 done
	public class MemberAward { public int id, member, award, type; }
	public class Award { public int id, award, item, amount, type; public string atlas, sprite; }  // type 1 prop, 2 gold, 3 gems, 6 material, 7 stamina
	public class MissionProgress { public DateTime day; public int rows, sum; }
	public class Challenge { public int stage, mission; public bool master, freeRevive; }
	public class Score { public int member, stage, score; }
	public class GiftCode { public string code; public int award; }
	public class Announcement { public int id; public string subject, content; }
	public class IapItem { public int id, fId, type, quantity; public string atlas, sprite, product; public float fee; }  // type 0 gold, 1 gems

	// A timed activity: effects holds the client's blocks as they are sent (bargains, power_reduced, loot_bonus,
	// iap_bonus). The server charges the bargains on heroes and props and credits the IAP bonus; the loot bonus acts
	// on the loot the client reports.
	public class Activity { public int id; public string description; public DateTime start, end; public JObject effects = new JObject(); }

	public class Mission
	{
		public int id, challengeTimes, costs, integralUnit, map, time, levelLimit;
		public string subject, description, music, linesStart = string.Empty, linesEnd = string.Empty;
		public float bloodBonus = 1f;
		public DateTime end;
		public List<int[]> awards = new List<int[]>();  // {points, award}
		public List<Wave> troops = new List<Wave>();
	}

	public class Wave
	{
		public int frequently, weather;
		public Troop mix = new Troop(), very = new Troop(), king = new Troop();  // soldiers, sergeants, kings
	}

	// One kind of enemy of a wave: group is "enemy#level#probability;…".
	public class Troop
	{
		public float speed = 1f, blood = 1f, firstSend, send;
		public int type, max, firstAmount, fieldMax, turnTotal;
		public string group = string.Empty;

		public static Troop Of(string group, float firstSend, float send, int firstAmount, int fieldMax, int turnTotal)
		{
			return new Troop { type = 1, max = 1, group = group, firstSend = firstSend, send = send, firstAmount = firstAmount, fieldMax = fieldMax, turnTotal = turnTotal };
		}
	}

	// The GameConst answer, field names as sent.
	public class GameConstants
	{
		public int stage_available = 102020, exweapon_level_limit = 41, role_level_limit = 60, power_recover_time = 125;
		public int revive_diamond = 5, power_restore_diamond = 10, skill_reset_diamond = 20, power_restore_quantity = 50;
		public int diamond_arcane_shield = 450, giftcode = 1;
		public MasterLevel master_level_0 = new MasterLevel();
		public int[][] vip_diamond = { new[] { 30, 60, 90, 120, 150 }, new[] { 30, 60, 90, 120, 150 }, new[] { 30, 60, 90, 120, 150 } };
	}

	public class MasterLevel { public int power_limit = 100, friend_limit = 10, role_exp_bonus = 10; }

	// The game's rules and prices the server needs, as the game's tables hold them now.
	public class Rules
	{
		public const int TraitSlots = 3;  // SkillCost indices 1-3
		public int roleExpPerLevel = 100; // RoleUpData: level L needs L × 100
		public List<StageRule> stages = new List<StageRule>
		{
			// StageData (strength, needScores, masterExp) in table order; loot from StageDescription
			new StageRule { id = 101001, power = 5, stars = new[] { 100, 200, 300 }, masterExp = 100, loot = new Dictionary<int, int> { { 10100, 3 } }, money = 200, roleExp = 100, diamond = 1 },
			new StageRule { id = 101002, power = 5, stars = new[] { 120, 220, 320 }, masterExp = 150, loot = new Dictionary<int, int> { { 10100, 3 }, { 10200, 1 } }, money = 250, roleExp = 120, diamond = 1 },
			new StageRule { id = 102001, power = 6, stars = new[] { 150, 260, 360 }, masterExp = 200, loot = new Dictionary<int, int> { { 10100, 4 }, { 10200, 2 } }, money = 300, roleExp = 150, diamond = 2 },
			new StageRule { id = 102020, power = 8, stars = new[] { 200, 300, 400 }, masterExp = 300, loot = new Dictionary<int, int> { { 10200, 3 } }, money = 400, roleExp = 200, diamond = 3 },
		};
		// PlayerData: the hero's own weapon and price
		public Dictionary<int, HeroRule> heroes = new Dictionary<int, HeroRule>
		{
			{ 6040001, new HeroRule { weapon = 3030101 } },
			{ 6030001, new HeroRule { weapon = 3030151 } },
			{ 6040002, new HeroRule { weapon = 3030101, gold = 3000 } },
			{ 6030002, new HeroRule { weapon = 3030151, gems = 30 } },
		};
		// ShopItemData: "<prop>/<commodity type>" → price and amount bought
		public Dictionary<string, Price> props = new Dictionary<string, Price>
		{
			{ "1000/1", new Price { gold = 300, amount = 1 } }, { "1000/2", new Price { gems = 10, amount = 5 } },
			{ "1002/1", new Price { gold = 500, amount = 1 } }, { "1002/2", new Price { gems = 15, amount = 5 } },
			{ "2000/1", new Price { gold = 800, amount = 1 } }, { "2000/2", new Price { gems = 20, amount = 5 } },
		};
		// SkillCost: "<slot>/<level bought − 1>" → price
		public Dictionary<string, Price> traitSlots = new Dictionary<string, Price>
		{
			{ "1/0", new Price { gold = 500 } }, { "1/1", new Price { gems = 10 } },
			{ "2/0", new Price { gold = 1500 } }, { "2/1", new Price { gems = 20 } },
			{ "3/0", new Price { gold = 3000 } }, { "3/1", new Price { gems = 40 } },
		};
		public List<int> skillUp = new List<int> { 100, 200, 400, 800 };  // SkillUpCost: gold by special skill level − 1
		public Dictionary<int, int> weaponRank = new Dictionary<int, int> { { 3030101, 0 }, { 3030151, 0 }, { 3030201, 1 }, { 3030251, 1 } };  // WeaponData; rank 0: a hero's own weapon
		// Weapone_craft: weapon → materials, gold (make_mode 1) or gems (2)
		public Dictionary<int, Recipe> crafts = new Dictionary<int, Recipe>
		{
			{ 3030201, new Recipe { stuff = new Dictionary<int, int> { { 10100, 5 }, { 10200, 2 } }, gold = 500, gems = 5 } },
			{ 3030251, new Recipe { stuff = new Dictionary<int, int> { { 10100, 5 }, { 10200, 2 } }, gold = 500, gems = 5 } },
		};
		// Weapone_upgrade: "<rank>/<level reached>" → materials, gold (upgrade_mode 1) or gems (2)
		public Dictionary<string, Recipe> upgrades = new Dictionary<string, Recipe>
		{
			{ "1/1", new Recipe { stuff = new Dictionary<int, int> { { 10100, 2 }, { 10200, 1 } }, gold = 200, gems = 2 } },
			{ "1/2", new Recipe { stuff = new Dictionary<int, int> { { 10100, 4 }, { 10200, 2 } }, gold = 400, gems = 4 } },
			{ "1/3", new Recipe { stuff = new Dictionary<int, int> { { 10100, 6 }, { 10200, 3 } }, gold = 800, gems = 8 } },
		};
		public Dictionary<int, Price> tutorial = new Dictionary<int, Price>  // Tutorial: reward of a step
		{
			{ 8, new Price { gold = 100 } }, { 11, new Price { gold = 100 } }, { 14, new Price { gold = 100 } },
			{ 16, new Price { gems = 5 } }, { 18, new Price { gems = 5 } }, { 24, new Price { gems = 5 } },
		};

		// A hero's own weapon (rank 0) costs by level, as ComWeapon prices it.
		public static Recipe OwnWeaponUpgrade(int level)
		{
			int gold = (int)(90 * (level + 1) * (1 + (level + 1) / 10.0f));
			gold -= gold % 20;
			return new Recipe { gold = gold, gems = gold / 33 };
		}
	}

	public class StageRule { public int id, power, masterExp, money, roleExp, diamond; public int[] stars; public Dictionary<int, int> loot; }
	public class HeroRule { public int weapon, gold, gems; }
	public class Price { public int gold, gems, amount; }
	public class Recipe { public Dictionary<int, int> stuff = new Dictionary<int, int>(); public int gold, gems; public int[] weapons = new int[0]; }

	Account NewAccount(string login, string password, string nick)
	{
		Account a = new Account { id = NewId(), login = login, password = password, nick = nick, money = 1000, diamond = 10 };
		a.power = PowerLimit;
		AddHero(a, 6040001);
		a.hero = 6040001;
		accounts.Add(a);
		return a;
	}

	Hero AddHero(Account a, int heroId)
	{
		int weapon = rules.heroes[heroId].weapon;
		Hero h = new Hero { rowId = NewId(), id = heroId };
		h.weapons.Add(weapon);
		if (!a.weapons.ContainsKey(weapon))
			a.weapons[weapon] = 0;
		a.heroes.Add(h);
		return h;
	}

	void Seed()
	{
		DateTime now = Now8;

		// the award table, the daily awards and the gift codes
		awards.Add(new Award { id = 1, award = 900001, type = 2, amount = 1000, atlas = "icon0", sprite = "Reward_gold" });
		awards.Add(new Award { id = 2, award = 900002, type = 3, amount = 10, atlas = "icon0", sprite = "Reward_gem" });
		awards.Add(new Award { id = 3, award = 900003, type = 1, item = 1000, amount = 3, atlas = "props", sprite = "props_1000" });
		awards.Add(new Award { id = 4, award = 900004, type = 6, item = 10100, amount = 5, atlas = "Loot", sprite = "Loot_1010" });
		awards.Add(new Award { id = 5, award = 900005, type = 7, amount = 20, atlas = "icon0", sprite = "Reward_stamina" });
		dailyAwards.AddRange(new[] { 900001, 900005, 900001, 900003, 900001, 900004, 900002 });
		giftCodes.Add(new GiftCode { code = "FANTA2013", award = 900002 });
		giftCodes.Add(new GiftCode { code = "GOLDRUSH", award = 900001 });
		giftCodes.Add(new GiftCode { code = "STAMINA", award = 900005 });
		announcements.Add(new Announcement { id = 1, subject = "Welcome to Fantashooting", content = "Clear the Forest Gate to begin. New missions every week!" });

		// the IAP list: f_id is the index in the game's product ids (GameSetting.txt iap=…)
		int[] gold = { 1000, 3000, 6000, 13000, 35000 }, gems = { 10, 33, 58, 120, 320 };
		float[] fees = { 0.99f, 2.99f, 4.99f, 9.99f, 24.99f };
		for (int i = 0; i < 5; i++)
		{
			iap.Add(new IapItem { id = i + 1, fId = i, type = 0, quantity = gold[i], fee = fees[i], atlas = "Iap", sprite = "iap_gold_" + (i + 1), product = "fs.gold." + (i + 1) });
			iap.Add(new IapItem { id = i + 6, fId = i + 5, type = 1, quantity = gems[i], fee = fees[i], atlas = "Iap", sprite = "iap_gem_" + (i + 1), product = "fs.gem." + (i + 1) });
		}
		iap.Sort((x, y) => x.fId.CompareTo(y.fId));

		// a timed activity: more loot in the first two stages for a week
		Activity act = new Activity { id = 1, description = "Forest festival: more loot in the first two stages", start = now.AddHours(-1), end = now.AddDays(7) };
		act.effects["loot_bonus"] = JObject.FromObject(new { loot = 20, money = 50, role_exp = 20, stage = new[] { 1, 2 } });
		activities.Add(act);
		// a sale beside it: Kai and the Grenade (for gold) at half price, a first-purchase bonus on the biggest gem pack
		Activity sale = new Activity { id = 2, description = "Winter sale: half price on Kai and the Grenade", start = now.AddHours(-1), end = now.AddDays(7) };
		sale.effects["bargains"] = JObject.Parse("{\"role_available\":{\"6030002\":50},\"buy_props\":{\"1002\":[50,100]}}");
		sale.effects["iap_bonus"] = JObject.Parse("{\"first_time\":{\"diamond\":{\"9\":100}}}");
		activities.Add(sale);

		// missions with their waves (enemies of EnemyData: 6010001 soldier, 6010002 sergeant, 6010003 boss)
		Mission slimes = new Mission { id = 500001, subject = "Slime Swarm", description = "Hold the village gate against the slimes.", end = now.AddDays(7), challengeTimes = 3, costs = 5, integralUnit = 1000, map = 1, music = "stage1", time = 180, bloodBonus = 1.2f, levelLimit = 1 };
		slimes.awards.Add(new[] { 300, 900002 });
		slimes.awards.Add(new[] { 800, 900003 });
		slimes.troops.Add(new Wave { frequently = 3, mix = Troop.Of("6010001#1#100", 1, 3, 3, 6, 12) });
		slimes.troops.Add(new Wave { frequently = 5, mix = Troop.Of("6010001#1#70;6010002#1#30", 1, 3, 3, 6, 12), very = Troop.Of("6010002#1#100", 5, 10, 1, 2, 2) });
		missions.Add(slimes);
		Mission ogre = new Mission { id = 500002, subject = "Ogre Hunt", description = "The Ogre King leads the goblins out of the mine.", end = now.AddDays(7), challengeTimes = 2, costs = 10, integralUnit = 800, map = 2, music = "boss1", time = 240, bloodBonus = 1.5f, levelLimit = 3 };
		ogre.awards.Add(new[] { 500, 900001 });
		ogre.awards.Add(new[] { 1500, 900004 });
		ogre.troops.Add(new Wave { frequently = 3, mix = Troop.Of("6010001#3#70;6010002#3#30", 1, 3, 3, 8, 15) });
		ogre.troops.Add(new Wave { frequently = 5, weather = 1, mix = Troop.Of("6010001#3#100", 1, 4, 2, 6, 8), king = Troop.Of("6010003#3#100", 3, 0, 1, 1, 1) });
		missions.Add(ogre);

		// a player with some progress
		Account tester = new Account { id = 1, login = "tester@fanta.test", password = "tester1", nick = "Tester", masterExp = 40, stage = 101001, totalKill = 48, money = 5000, diamond = 50, hero = 6040001, power = 80, powerTime = now, loginDays = 2, lastLogin = now.AddDays(-1) };
		Hero sam = AddHero(tester, 6040001);
		sam.level = 3;
		sam.exp = 120;
		sam.gridLevel[0] = 1;
		sam.gridSkill[0] = 7001;
		AddHero(tester, 6030001);
		tester.weapons[3030101] = 2;
		tester.materials[10100] = 6;
		tester.materials[10200] = 2;
		tester.props.Add(new Prop { rowId = 1, id = 1000, amount = 3, equip = true });
		tester.props.Add(new Prop { rowId = 2, id = 2000, amount = 1 });
		tester.stars[101001] = 2;
		tester.tutorial.AddRange(new[] { 1, 8 });
		accounts.Add(tester);

		// the other player, to be found, invited and befriended
		Account alice = new Account { id = 2, login = "alice@fanta.test", password = "alice123", nick = "Alice", masterLevel = 2, stage = 102001, totalKill = 340, bossKill = 6, money = 12000, diamond = 80, hero = 6030001, power = 100, vip = "100", loginDays = 1, lastLogin = now.AddHours(-3) };
		AddHero(alice, 6030001).level = 12;
		alice.stars[101001] = 3;
		alice.stars[101002] = 3;
		alice.stars[102001] = 2;
		accounts.Add(alice);

		inbox.Add(new MemberAward { id = NewId(), member = 1, award = 900002, type = 4 });
		inbox.Add(new MemberAward { id = NewId(), member = 1, award = 900003, type = 2 });
		messages.Add(new Message { id = NewId(), from = 2, to = 1, type = 1 });
		scores.Add(new Score { member = 2, stage = 101001, score = 28000 });
		scores.Add(new Score { member = 2, stage = 101002, score = 26000 });
		scores.Add(new Score { member = 2, stage = 102001, score = 21000 });
		scores.Add(new Score { member = 1, stage = 101001, score = 18000 });
	}
}
