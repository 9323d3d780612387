// Stand-in of the game's server (Fantashooting): one handler a command. A handler reads the request's data,
// changes the state and returns the answer's data (null: an empty object), or refuses with a code.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
	// The commands that need a member's token, by the path the game posts to.
	Dictionary<string, Func<Account, JObject, object>> Commands()
	{
		return new Dictionary<string, Func<Account, JObject, object>>
		{
			{ "ResetPw", ResetPw }, { "EventUpdate", EventUpdate },
			{ "MemberProfile", MemberProfile }, { "CharacterInfo", CharacterInfo }, { "PropInfo", PropInfo },
			{ "StageStar", StageStar }, { "AwardDaily", AwardDaily }, { "StageRank", StageRank },
			{ "FriendMessage", FriendMessage }, { "AwardList", AwardList }, { "FriendList", FriendList },
			{ "Announcement", AnnouncementList }, { "TaskList", TaskList }, { "IapList", IapList },
			{ "DailyAwardTable", DailyAwardTable }, { "AwardTable", AwardTable }, { "GameConst", GameConst },
			{ "FSActivity", FSActivity },
			{ "PurchaseCharacter", PurchaseCharacter }, { "PurchaseProps", PurchaseProps }, { "EquipProps", EquipProps },
			{ "StageChallenge", StageChallenge }, { "StageSettle", StageSettle }, { "TaskChallenge", TaskChallenge },
			{ "TroopsList", TroopsList }, { "TaskSettle", TaskSettle }, { "GameTime", GameTime },
			{ "TraitLearn", TraitLearn }, { "TraitGridPurchase", TraitGridPurchase }, { "TraitReset", TraitReset },
			{ "SkillUp", SkillUp }, { "Teach", Teach },
			{ "WeaponUpgrade", WeaponUpgrade }, { "WeaponCraft", WeaponCraft }, { "WeaponEquip", WeaponEquip },
			{ "BuyStrength", BuyStrength }, { "RoleRevive", RoleRevive }, { "PurchaseShield", PurchaseShield },
			{ "VIPPurchase", VIPPurchase },
			{ "AskFriend", AskFriend }, { "AgreeFriend", AgreeFriend }, { "DoTask", DoTask }, { "SearchFriend", SearchFriend },
			{ "Redeem", Redeem }, { "GetAward", GetAward }, { "IapBuyAndroid", IapBuyAndroid },
		};
	}

	// ---------------------------------------------------------------- account and session

	object Register(JObject d)
	{
		string login = (string)d["login_name"], password = (string)d["passwd"], nick = (string)d["nick_name"] ?? string.Empty;
		if (login == null || !login.Contains("@"))
			throw new Refusal("1004");
		if (password == null || password.Length < 6 || password.Length > 12)
			throw new Refusal("1003");
		if (accounts.Exists(a => a.login == login))
			throw new Refusal("1001");
		if (accounts.Exists(a => a.nick == nick))
			throw new Refusal("1002");
		NewAccount(login, password, nick);
		return null;
	}

	object Login(JObject d)
	{
		Account a = accounts.Find(x => x.login == (string)d["login_name"]);
		if (a == null || a.password != (string)d["passwd"])
			throw new Refusal("1005");
		NewToken(a);
		StartSession(a);
		return new { token = a.token };
	}

	object CheckToken(string token)
	{
		Account a = MemberOfToken(token);
		if (a == null || a.tokenExpires <= DateTime.UtcNow)
			throw new Refusal("1007");
		StartSession(a);
		return null;
	}

	// A new token for the member's token, expired or not.
	object ChangeToken(string token)
	{
		Account a = MemberOfToken(token);
		if (a == null)
			throw new Refusal("1059");
		NewToken(a);
		return new { token = a.token };
	}

	// A login: the first of a server day counts a login day and gives its daily award; the client has every
	// list still to fetch.
	void StartSession(Account a)
	{
		DateTime now = Now8;
		if (a.lastLogin.Date != now.Date && dailyAwards.Count > 0)
		{
			bool nextDay = a.lastLogin.Date == now.Date.AddDays(-1) && a.loginDays < dailyAwards.Count;
			a.loginDays = nextDay ? a.loginDays + 1 : 1;
			Give(a, dailyAwards[a.loginDays - 1], 1);
		}
		a.lastLogin = now;
		a.events.UnionWith(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 10 });
		FriendsChanged(a);
	}

	object ResetPw(Account a, JObject d)
	{
		string password = (string)d["new_passwd"];
		if (a.password != (string)d["old_passwd"])
			throw new Refusal("1005");
		if (password == null || password.Length < 6 || password.Length > 12)
			throw new Refusal("1003");
		a.password = password;
		return null;
	}

	// The events whose data changed since the member last asked (an array, as the client reads it).
	object EventUpdate(Account a, JObject d)
	{
		List<int> changed = a.events.ToList();
		a.events.Clear();
		return changed;
	}

	// ---------------------------------------------------------------- the player's data, fetched after login

	object MemberProfile(Account a, JObject d)
	{
		Recover(a);
		return new
		{
			nick_name = a.nick, power = a.power, master_level = a.masterLevel, master_exp = a.masterExp,
			stage_f_id = a.stage, total_kill = a.totalKill, boss_kill = a.bossKill,
			challenge_time = a.powerTime.HasValue ? Date(a.powerTime.Value) : "0", invite_code = "FS" + a.id,
			money = a.money, diamond = a.diamond, role_f_id = a.hero,
			weapon_f_id = a.weapons.Keys, weapon_level = a.weapons.Values, teaching_id = a.tutorial,
			source_f_id = a.materials.Keys, source_amount = a.materials.Values,
			vip = a.vip, vip_diamond = a.vipDiamondTime, vip_spiderweb = a.vipSpiderwebTime, is_buyed_iap = a.boughtIap ? 1 : 0,
		};
	}

	// The heroes, and beside them by role_id their equipped weapons and common trait slots.
	object CharacterInfo(Account a, JObject d)
	{
		Table t = new Table("role_id", "role_f_id", "role_level", "role_exp", "special_skills", "arcane_shield");
		foreach (Hero h in a.heroes)
		{
			t.Row(h.rowId, h.id, h.level, h.exp, h.skill, h.shield ? 1 : 0);
			t[h.rowId.ToString()] = new { weapon_f_id = h.weapons, grid_level = h.gridLevel, skill_f_id = h.gridSkill };
		}
		return t;
	}

	object PropInfo(Account a, JObject d)
	{
		Table t = new Table("id", "business_id", "amount", "equip");
		foreach (Prop p in a.props)
			t.Row(p.rowId, p.id, p.amount, p.equip ? 1 : 0);
		return t;
	}

	object StageStar(Account a, JObject d)
	{
		Table t = new Table("stage_f_id", "award_star");
		foreach (KeyValuePair<int, int> s in a.stars)
			t.Row(s.Key, s.Value);
		return t;
	}

	object AwardDaily(Account a, JObject d)
	{
		return new { day = a.loginDays };
	}

	// A stage's best scores, of all or of the member and the friends (friend 1), with each one's card (hero level,
	// stage, kills, last login), and the member's own.
	object StageRank(Account a, JObject d)
	{
		int stage = Int(d, "stage_f_id");
		bool friends = d["friend"] != null && Int(d, "friend") == 1;
		List<Score> rows = scores.Where(s => s.stage == stage && (!friends || s.member == a.id || a.friends.Contains(s.member)))
			.OrderByDescending(s => s.score).ToList();
		Table t = new Table("m_id", "nick_name", "role_f_id", "score", "rank", "master_level", "vip", "role_level", "stage", "boss_kill", "total_kill", "last_login");
		for (int i = 0; i < rows.Count && i < rankRows; i++)
		{
			Account m = Find(rows[i].member);
			t.Row(m.id, m.nick, m.hero, rows[i].score, i + 1, m.masterLevel, m.vip, HeroLevel(m), m.stage, m.bossKill, m.totalKill, LastLogin(m));
		}
		int mine = rows.FindIndex(s => s.member == a.id);
		t["my_score"] = mine < 0 ? 0 : rows[mine].score;
		t["my_rank"] = mine + 1;
		return t;
	}

	// ---------------------------------------------------------------- lobby lists

	object FriendMessage(Account a, JObject d)
	{
		Table t = new Table("id", "mess_type", "f_id", "nick_name", "result");
		foreach (Message m in messages.Where(m => m.to == a.id))
			t.Row(m.id, m.type, m.from, Find(m.from).nick, m.result);
		return t;
	}

	// The inbox; an empty one has no columns (the reward panel then shows its "no award" note).
	object AwardList(Account a, JObject d)
	{
		List<MemberAward> mine = inbox.Where(w => w.member == a.id).ToList();
		if (mine.Count == 0)
			return null;
		Table t = new Table("id", "award_f_id", "type");
		foreach (MemberAward w in mine)
			t.Row(w.id, w.award, w.type);
		return t;
	}

	object FriendList(Account a, JObject d)
	{
		Table t = new Table("id", "nick_name", "master_level", "stage", "boss_kill", "total_kill", "last_login", "current_role", "role_level", "vip");
		foreach (Account f in accounts.Where(x => a.friends.Contains(x.id)))
			t.Row(f.id, f.nick, f.masterLevel, f.stage, f.bossKill, f.totalKill, LastLogin(f), f.hero, HeroLevel(f), f.vip);
		return t;
	}

	object AnnouncementList(Account a, JObject d)
	{
		Table t = new Table("id", "subject", "content");
		foreach (Announcement n in announcements)
			t.Row(n.id, n.subject, n.content);
		return t;
	}

	// The missions not over, with beside them by id the member's challenges today and points, and their awards.
	object TaskList(Account a, JObject d)
	{
		Table t = new Table("task_f_id", "end_time", "challenge_time", "costs", "integral_unit", "bg_photo_id", "task_music",
			"available_time", "addition_blood", "level_limit", "subject", "description", "beginning_lines", "end_lines");
		Table award = new Table("task_f_id", "integral", "award_f_id");
		foreach (Mission m in missions.Where(m => m.end > Now8))
		{
			t.Row(m.id, Date(m.end), m.challengeTimes, m.costs, m.integralUnit, m.map, m.music, m.time, Float(m.bloodBonus),
				m.levelLimit, m.subject, m.description, m.linesStart, m.linesEnd);
			MissionProgress p = Progress(a, m.id);
			t[m.id.ToString()] = new { today_rows = p.rows, sum = p.sum };
			foreach (int[] w in m.awards)
				award.Row(m.id, w[0], w[1]);
		}
		t["award"] = award;
		return t;
	}

	object IapList(Account a, JObject d)
	{
		Table t = new Table("id", "f_id", "c1", "c2", "c3", "resource", "fee");
		foreach (IapItem i in iap)
			t.Row(i.id, i.fId, 3000 + i.type, i.atlas, i.sprite, i.quantity, Float(i.fee));
		return t;
	}

	object DailyAwardTable(Account a, JObject d)
	{
		return new { award_f_id = dailyAwards };
	}

	object AwardTable(Account a, JObject d)
	{
		Table t = new Table("id", "award_f_id", "tool_f_id", "icon_id", "photo_id", "amount", "type");
		foreach (Award w in awards)
			t.Row(w.id, w.award, w.item, w.atlas, w.sprite, w.amount, w.type);
		return t;
	}

	object GameConst(Account a, JObject d)
	{
		return gameConst;
	}

	// The activities going on now.
	object FSActivity(Account a, JObject d)
	{
		List<JObject> list = new List<JObject>();
		foreach (Activity x in Running)
		{
			JObject o = (JObject)x.effects.DeepClone();
			o["id"] = x.id;
			o["description"] = x.description;
			o["start_date"] = Date(x.start);
			o["end_date"] = Date(x.end);
			list.Add(o);
		}
		return new { activity = list };
	}

	IEnumerable<Activity> Running { get { return activities.Where(x => x.start <= Now8 && Now8 < x.end); } }

	// The value at that path of the first running activity that has it, as the client reads it.
	JToken Effect(string path, int none)
	{
		return Running.Select(x => x.effects.SelectToken(path)).FirstOrDefault(t => t != null) ?? none;
	}

	// ---------------------------------------------------------------- shops

	object PurchaseCharacter(Account a, JObject d)
	{
		int heroId = Int(d, "r_id");
		HeroRule rule;
		if (!rules.heroes.TryGetValue(heroId, out rule))
			throw new Refusal(NoSuchThing);
		if (a.heroes.Exists(h => h.id == heroId))
			return null;
		int percent = (int)Effect("bargains.role_available." + heroId, 100);
		Pay(a, rule.gold * percent / 100, rule.gems * percent / 100);
		AddHero(a, heroId);
		return null;
	}

	// id[], type[] (the commodity type: 1 bought with gold, 2 with gems) and count[] (times bought).
	object PurchaseProps(Account a, JObject d)
	{
		int[] ids = Ints(d["id"]), types = Ints(d["type"]), counts = Ints(d["count"]);
		Price[] prices = new Price[ids.Length];
		for (int i = 0; i < ids.Length; i++)
			if (!rules.props.TryGetValue(ids[i] + "/" + types[i], out prices[i]))
				throw new Refusal(NoSuchThing);
		int[] percent = Enumerable.Range(0, ids.Length).Select(i => (int)Effect("bargains.buy_props." + ids[i] + "[" + (types[i] - 1) + "]", 100)).ToArray();
		Pay(a, Enumerable.Range(0, ids.Length).Sum(i => prices[i].gold * percent[i] / 100 * counts[i]), Enumerable.Range(0, ids.Length).Sum(i => prices[i].gems * percent[i] / 100 * counts[i]));
		for (int i = 0; i < ids.Length; i++)
			AddProp(a, ids[i], prices[i].amount * counts[i]);
		return null;
	}

	// business_id[] with type 1 are the props equipped; type 2 equips none.
	object EquipProps(Account a, JObject d)
	{
		int[] equipped = Int(d, "type") == 1 ? Ints(d["business_id"]) : new int[0];
		foreach (Prop p in a.props)
			p.equip = equipped.Contains(p.id);
		return null;
	}

	object BuyStrength(Account a, JObject d)
	{
		Pay(a, 0, gameConst.power_restore_diamond);
		AddPower(a, gameConst.power_restore_quantity);
		return null;
	}

	// A Fight VIP of level 4 or more revives once a stage for free.
	object RoleRevive(Account a, JObject d)
	{
		if (a.vip[2] >= '4' && a.challenge != null && !a.challenge.freeRevive)
			a.challenge.freeRevive = true;
		else
			Pay(a, 0, gameConst.revive_diamond);
		return null;
	}

	object PurchaseShield(Account a, JObject d)
	{
		Hero h = HeroOf(a, Int(d, "role_f_id"));
		if (!h.shield)
			Pay(a, 0, gameConst.diamond_arcane_shield);
		h.shield = true;
		return null;
	}

	// vip_target "TDF": each level bought up to it costs vip_diamond[type][level − 1].
	object VIPPurchase(Account a, JObject d)
	{
		string target = (string)d["vip_target"];
		int[] level = a.vip.Select(c => c - '0').ToArray();
		int cost = 0;
		for (int type = 0; type < 3; type++)
			for (; level[type] < target[type] - '0'; level[type]++)
				cost += gameConst.vip_diamond[type][level[type]];
		Pay(a, 0, cost);
		a.vip = string.Concat(level);
		FriendsChanged(a);
		return null;
	}

	object IapBuyAndroid(Account a, JObject d)
	{
		string product = (string)JObject.Parse((string)d["signed_data"])["productId"];
		IapItem item = iap.Find(x => x.product == product);
		if (item == null)
			throw new Refusal(NoSuchThing);
		string kind = item.type == 0 ? "money." : "diamond.";
		int bonus = (a.boughtIap ? 0 : (int)Effect("iap_bonus.first_time." + kind + item.fId, 0)) + (int)Effect("iap_bonus.normal." + kind + item.fId, 0);
		if (item.type == 0)
			a.money += item.quantity + bonus;
		else
			a.diamond += item.quantity + bonus;
		a.boughtIap = true;
		return null;
	}

	// ---------------------------------------------------------------- stages and missions

	// Takes the stamina (twice for a master stage) and answers the loot the stage drops.
	object StageChallenge(Account a, JObject d)
	{
		StageRule s = Stage(Int(d, "stage_f_id"));
		bool master = d["master"] != null && Int(d, "master") == 1;
		Hero h = HeroOf(a, Int(d, "role_f_id"));
		SpendPower(a, master ? s.power * 2 : s.power);
		a.hero = h.id;
		if (d["weapon_f_id"] != null)
			h.weapons = Ints(d["weapon_f_id"]).ToList();
		a.challenge = new Challenge { stage = s.id, master = master };
		return new { minion_loot = s.loot, elite_loot = new JObject(), boss_loot = new JObject(), money = s.money, role_exp = s.roleExp, diamond = s.diamond };
	}

	// pass 1: the gains reported, the stage reached, new stars (one gem each) or master exp, the score;
	// pass 1 or 2: the props used are gone.
	object StageSettle(Account a, JObject d)
	{
		UseProps(a, d);
		if (Int(d, "pass") == 1)
		{
			StageRule s = Stage(Int(d, "stage_f_id"));
			Hero h = HeroOf(a, Int(d, "role_f_id"));
			int score = Int(d, "score"), money = Int(d, "money"), diamond = Int(d, "diamond"), exp = Int(d, "role_exp");
			a.money += money;
			a.diamond += diamond;
			a.totalKill += Int(d, "total_kill");
			a.bossKill += Int(d, "boss_kill");
			GainExp(h, exp);
			if (d["material_f_id"] != null)
			{
				int[] ids = Ints(d["material_f_id"]), counts = Ints(d["material_count"]);
				for (int i = 0; i < ids.Length; i++)
					AddMaterial(a, ids[i], counts[i]);
			}
			a.stage = Math.Max(a.stage, s.id);
			if (a.challenge != null && a.challenge.master)
				MasterExp(a, s, score);
			else
				Stars(a, s, score);
			Score best = scores.Find(x => x.member == a.id && x.stage == s.id);
			if (best == null)
				scores.Add(best = new Score { member = a.id, stage = s.id });
			best.score = Math.Max(best.score, score);
			FriendsChanged(a);
		}
		a.challenge = null;
		return null;
	}

	void UseProps(Account a, JObject d)
	{
		if (d["props_f_id"] == null)
			return;
		int[] ids = Ints(d["props_f_id"]), counts = Ints(d["props_count"]);
		for (int i = 0; i < ids.Length; i++)
		{
			Prop p = a.props.Find(x => x.id == ids[i]);
			if (p != null)
				p.amount = Math.Max(0, p.amount - counts[i]);
		}
	}

	void GainExp(Hero h, int exp)
	{
		h.exp += exp;
		while (h.level < gameConst.role_level_limit && h.exp >= h.level * rules.roleExpPerLevel)
		{
			h.exp -= h.level * rules.roleExpPerLevel;
			h.level++;
		}
	}

	void Stars(Account a, StageRule s, int score)
	{
		int stars = s.stars.Count(x => score >= x), had;
		a.stars.TryGetValue(s.id, out had);
		if (stars <= had)
			return;
		a.diamond += stars - had;
		a.stars[s.id] = stars;
	}

	// A master stage's score is master exp while the master level is that stage's place in the table.
	void MasterExp(Account a, StageRule s, int score)
	{
		if (a.masterLevel != rules.stages.IndexOf(s))
			return;
		a.masterExp += score;
		if (a.masterExp < s.masterExp)
			return;
		a.masterLevel++;
		a.masterExp = 0;
	}

	// One more challenge today; past the day's challenges each costs the mission's gems.
	object TaskChallenge(Account a, JObject d)
	{
		Mission m = OpenMission(Int(d, "task_f_id"));
		if (m.levelLimit > a.masterLevel + 1)
			throw new Refusal(NotNow);
		Hero h = HeroOf(a, Int(d, "role_f_id"));
		MissionProgress p = Progress(a, m.id);
		if (p.rows >= m.challengeTimes)
			Pay(a, 0, m.costs);
		p.rows++;
		a.hero = h.id;
		a.challenge = new Challenge { mission = m.id };
		return null;
	}

	// The mission's waves, column-wise, as EnemyList.SetDataFromServer reads them.
	object TroopsList(Account a, JObject d)
	{
		Mission m = OpenMission(Int(d, "task_id"));
		Table t = new Table("frequently", "weather");
		string[] prefixes = { "mix_", "very_", "king_" }, groups = { "mix_one", "very_one", "king" };
		string[] speeds = { "mix_moving_speed", "very_moving_speed", "king__moving_speed" };
		foreach (Wave w in m.troops)
		{
			t.Row(w.frequently, w.weather);
			Troop[] troops = { w.mix, w.very, w.king };
			for (int k = 0; k < 3; k++)
			{
				Troop x = troops[k];
				string p = prefixes[k];
				Column(t, speeds[k], Float(x.speed));
				Column(t, p + "blood", Float(x.blood));
				Column(t, p + "type", x.type);
				Column(t, p + "max", x.max);
				Column(t, groups[k], x.group);
				Column(t, p + "first_send_frequently", Float(x.firstSend));
				Column(t, p + "send_frequently", Float(x.send));
				Column(t, p + "first_send_amount", x.firstAmount);
				Column(t, p + "field_max", x.fieldMax);
				Column(t, p + "turn_total", x.turnTotal);
			}
		}
		return t;
	}

	static void Column(Table t, string name, object value)
	{
		if (!t.ContainsKey(name))
			t[name] = new List<object>();
		((List<object>)t[name]).Add(value);
	}

	// pass 1: the points count to the mission's total, and each award whose points are reached goes to the
	// inbox; pass 1 or 2: the props used are gone.
	object TaskSettle(Account a, JObject d)
	{
		UseProps(a, d);
		if (Int(d, "pass") == 1)
		{
			Mission m = missions.Find(x => x.id == Int(d, "task_f_id"));
			if (m == null)
				throw new Refusal(NoSuchThing);
			MissionProgress p = Progress(a, m.id);
			int before = p.sum;
			p.sum += Int(d, "score");
			a.totalKill += Int(d, "total_kill");
			a.bossKill += Int(d, "boss_kill");
			foreach (int[] w in m.awards.Where(w => before < w[0] && p.sum >= w[0]))
				Give(a, w[1], 2);
			FriendsChanged(a);
		}
		a.challenge = null;
		return null;
	}

	object GameTime(Account a, JObject d)
	{
		a.gameTimes[Int(d, "ccb_id")] = Int(d, "play_time");
		return null;
	}

	// A tutorial step done, with its reward the first time.
	object Teach(Account a, JObject d)
	{
		int step = Int(d, "teaching_id");
		if (a.tutorial.Contains(step))
			return null;
		a.tutorial.Add(step);
		Price reward;
		if (rules.tutorial.TryGetValue(step, out reward))
		{
			a.money += reward.gold;
			a.diamond += reward.gems;
		}
		return null;
	}

	// ---------------------------------------------------------------- heroes: traits, skill, weapons

	// The common trait slot of grid (1…), as an index.
	static int Slot(JObject d)
	{
		int slot = Int(d, "grid");
		if (slot < 1 || slot > Rules.TraitSlots)
			throw new Refusal(NoSuchThing);
		return slot - 1;
	}

	object TraitLearn(Account a, JObject d)
	{
		Hero h = HeroOf(a, Int(d, "role_f_id"));
		h.gridSkill[Slot(d)] = Int(d, "skill_f_id");
		return null;
	}

	// grid (the slot) bought up to grid_level, at that level's price.
	object TraitGridPurchase(Account a, JObject d)
	{
		Hero h = HeroOf(a, Int(d, "role_f_id"));
		int slot = Slot(d), level = Int(d, "grid_level");
		Price price;
		if (!rules.traitSlots.TryGetValue((slot + 1) + "/" + (level - 1), out price))
			throw new Refusal(NoSuchThing);
		Pay(a, price.gold, price.gems);
		h.gridLevel[slot] = level;
		return null;
	}

	// The learned traits are forgotten; the slots stay.
	object TraitReset(Account a, JObject d)
	{
		Hero h = HeroOf(a, Int(d, "role_f_id"));
		Pay(a, 0, gameConst.skill_reset_diamond);
		Array.Clear(h.gridSkill, 0, h.gridSkill.Length);
		return null;
	}

	object SkillUp(Account a, JObject d)
	{
		Hero h = HeroOf(a, Int(d, "role_f_id"));
		Pay(a, rules.skillUp[Math.Min(h.skill - 1, rules.skillUp.Count - 1)], 0);
		h.skill++;
		return null;
	}

	// weapon_f_id[] each upgraded once for each of its upgrade_mode[i] (1 materials and gold, 2 gems).
	object WeaponUpgrade(Account a, JObject d)
	{
		int[] ids = Ints(d["weapon_f_id"]);
		JArray modes = (JArray)d["upgrade_mode"];
		for (int i = 0; i < ids.Length; i++)
			foreach (int mode in Ints(modes[i]))
			{
				int level, rank;
				if (!a.weapons.TryGetValue(ids[i], out level) || !rules.weaponRank.TryGetValue(ids[i], out rank))
					throw new Refusal(NoSuchThing);
				if (rank == 0 && level >= gameConst.exweapon_level_limit)
					throw new Refusal(NotNow);
				Recipe cost;
				if (rank == 0)
					cost = Rules.OwnWeaponUpgrade(level);
				else if (!rules.upgrades.TryGetValue(rank + "/" + (level + 1), out cost))
					throw new Refusal(NoSuchThing);
				PayRecipe(a, cost, mode);
				a.weapons[ids[i]] = level + 1;
			}
		return null;
	}

	object WeaponCraft(Account a, JObject d)
	{
		int weapon = Int(d, "weapon_f_id");
		Recipe cost;
		if (!rules.crafts.TryGetValue(weapon, out cost))
			throw new Refusal(NoSuchThing);
		if (a.weapons.ContainsKey(weapon))
			throw new Refusal(NotNow);
		PayRecipe(a, cost, Int(d, "make_mode"));
		a.weapons[weapon] = 0;
		return null;
	}

	// make or upgrade mode 2 pays gems; mode 1 pays gold and materials and uses up the weapons needed (a hero
	// that had one equipped takes up its own weapon).
	void PayRecipe(Account a, Recipe cost, int mode)
	{
		if (mode == 2)
		{
			Pay(a, 0, cost.gems);
			return;
		}
		int had;
		foreach (KeyValuePair<int, int> s in cost.stuff)
			if (!a.materials.TryGetValue(s.Key, out had) || had < s.Value)
				throw new Refusal(ShortOfFunds);
		Pay(a, cost.gold, 0);
		foreach (KeyValuePair<int, int> s in cost.stuff)
			a.materials[s.Key] -= s.Value;
		foreach (int weapon in cost.weapons)
		{
			a.weapons.Remove(weapon);
			foreach (Hero h in a.heroes)
				if (h.weapons.Remove(weapon) && !h.weapons.Contains(rules.heroes[h.id].weapon))
					h.weapons.Insert(0, rules.heroes[h.id].weapon);
		}
	}

	object WeaponEquip(Account a, JObject d)
	{
		HeroOf(a, Int(d, "role_f_id")).weapons = Ints(d["weapon_f_id"]).ToList();
		return null;
	}

	// ---------------------------------------------------------------- friends

	// mess_type 1 invite, 2 delete the friendship, 3 send stamina, 4 ask for stamina (3 and 4 once a day a friend).
	object AskFriend(Account a, JObject d)
	{
		int type = Int(d, "mess_type");
		List<Account> to = Ints(d["friend_id"]).Select(Find).ToList();
		switch (type)
		{
			case 1:
				foreach (Account f in to)
				{
					if (f == a)
						throw new Refusal(NoSuchThing);
					if (a.friends.Contains(f.id) || messages.Exists(m => m.type == 1 && m.from == a.id && m.to == f.id && m.result == 0))
						throw new Refusal("1039");
					SendMessage(a, f, 1, 0);
				}
				break;
			case 2:
				foreach (Account f in to)
				{
					a.friends.Remove(f.id);
					f.friends.Remove(a.id);
					a.events.Add(3);
					f.events.Add(3);
				}
				break;
			case 3:
			case 4:
				DateTime today = Now8.Date, day;
				List<Account> fresh = to.Where(f => a.friends.Contains(f.id) && !(a.sentToday.TryGetValue(type + "/" + f.id, out day) && day == today)).ToList();
				if (fresh.Count == 0)
					throw new Refusal(NotNow);
				foreach (Account f in fresh)
				{
					SendMessage(a, f, type, 0);
					a.sentToday[type + "/" + f.id] = today;
				}
				break;
			default:
				throw new Refusal(BadRequest);
		}
		return null;
	}

	// An open invite (mess_type 1) accepted (result 1) or refused (2); an ask for stamina (4) granted, which
	// sends the asker the stamina.
	object AgreeFriend(Account a, JObject d)
	{
		Message m = OpenMessage(a, Int(d, "message_id"));
		if (m.type == 1)
		{
			bool yes = Int(d, "result") == 1;
			m.result = yes ? 3 : 2;
			if (yes)
				Befriend(a, Find(m.from));
		}
		else if (m.type == 4 && m.result == 0)
		{
			m.result = 3;
			SendMessage(a, Find(m.from), 4, 1);
		}
		else
			throw new Refusal(NoSuchThing);
		return null;
	}

	// Stamina collected: a friend's gift (3) or an ask granted (4, result 1): 5 points, more with Team VIP
	// (the giver's for a gift, the member's own for an ask, as the client counts).
	object DoTask(Account a, JObject d)
	{
		Message m = OpenMessage(a, Int(d, "message_id"));
		string vip;
		if (m.type == 3 && m.result == 0)
			vip = Find(m.from).vip;
		else if (m.type == 4 && m.result == 1)
			vip = a.vip;
		else
			throw new Refusal(NoSuchThing);
		m.result = 3;
		int team = vip[0] - '0';
		AddPower(a, 5 + (team >= 4 ? 6 : team == 3 ? 3 : team >= 1 ? 1 : 0));
		a.money += team >= 5 ? 1000 : 0;
		return null;
	}

	Message OpenMessage(Account a, int messageId)
	{
		Message m = messages.Find(x => x.id == messageId && x.to == a.id && x.result < 2);
		if (m == null)
			throw new Refusal(NoSuchThing);
		return m;
	}

	// Friends both ways; an invite still open the other way is done too.
	void Befriend(Account a, Account f)
	{
		if (!a.friends.Contains(f.id))
			a.friends.Add(f.id);
		if (!f.friends.Contains(a.id))
			f.friends.Add(a.id);
		foreach (Message m in messages.Where(m => m.type == 1 && m.result == 0 && m.from == a.id && m.to == f.id))
			m.result = 3;
		a.events.Add(3);
		f.events.Add(3);
	}

	object SearchFriend(Account a, JObject d)
	{
		string nick = (string)d["nick_name"];
		Account f = accounts.Find(x => x.nick == nick);
		if (f == null)
			throw new Refusal(NoSuchThing);
		return new
		{
			m_id = f.id, nick_name = f.nick, master_level = f.masterLevel, last_login = LastLogin(f), role_f_id = f.hero,
			boss_kill = f.bossKill, total_kill = f.totalKill, current_role_level = HeroLevel(f), stage_f_id = f.stage, vip = f.vip,
		};
	}

	// ---------------------------------------------------------------- awards

	// A gift code's award into the inbox: unknown 1006, already redeemed 1067, too soon after the last 1068.
	object Redeem(Account a, JObject d)
	{
		string code = ((string)d["giftcode"] ?? string.Empty).Trim();
		GiftCode g = giftCodes.Find(x => string.Equals(x.code, code, StringComparison.OrdinalIgnoreCase));
		if (g == null)
			throw new Refusal("1006");
		if (a.redeemed.Contains(g.code))
			throw new Refusal("1067");
		if ((DateTime.UtcNow - a.lastRedeem).TotalSeconds < redeemCooldownSeconds)
			throw new Refusal("1068");
		a.redeemed.Add(g.code);
		a.lastRedeem = DateTime.UtcNow;
		Give(a, g.award, 6);
		return null;
	}

	// An award taken out of the inbox and added to the player.
	object GetAward(Account a, JObject d)
	{
		int id = Int(d, "member_award_id");
		MemberAward w = inbox.Find(x => x.id == id && x.member == a.id);
		Award award = w == null ? null : awards.Find(x => x.award == w.award);
		if (award == null)
			throw new Refusal(NoSuchThing);
		inbox.Remove(w);
		switch (award.type)
		{
			case 1: AddProp(a, award.item, award.amount); break;
			case 2: a.money += award.amount; break;
			case 3: a.diamond += award.amount; break;
			case 6: AddMaterial(a, award.item, award.amount); break;
			case 7: AddPower(a, award.amount); break;
		}
		return null;
	}
}
