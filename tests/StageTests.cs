using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stage: from the lobby's stage node through loading, story, help, battle, pause, revive, defeat,
// victory and result, back to the lobby; then the rules the battle and the result rest on.
public class StageTests
{
	// The game started afresh: offline, or online with the tester logged in or a new player (Bob, who picks Sam);
	// then Do's commands.
	static string Play(string who, params string[] commands)
	{
		TestGame.Fresh(who != "offline");
		if (who == "tester") Do("login");
		if (who == "new")
			TestGame.Do("click bmRegister", "type Register/inputAccount bob@x.com", "type Register/inputPassword secret1", "type Register/inputCheckPassword secret1",
				"type Register/inputName Bob", "click Register/LoginButton", "click PopPanelAlertMessage OnClick1", "wait 2", "click PopPanelSelectFirstHero OnClickSam",
				"click PopPanelAlertMessage OnClick1", "wait 2");
		return Do(commands);
	}

	// The player's commands, each checked to have found its object, and these steps. As the commands proposed for
	// the player would (a click a touch of the screen too, press, touch x y): "tap" touches the screen for a frame
	// (the loading's and the result's "tap to continue"), "hold <button>" presses a button down (a weapon fires
	// while held), "stick x y" puts a finger down on the move stick and moves it that many pixels ("stick" lifts
	// it). Then: "login" logs the tester in, "to <stage>" goes from the lobby's stage node through the loading into
	// the stage's first screen, "fight" skips the story and taps both halves of the help, "win" fires and walks to
	// each loot until the stage is won and all loot taken (buying a revive when the hero falls), "fall" waits until
	// the hero has fallen and is offered a revive (or has risen again), "until <object>" waits until it shows.
	static string Do(params string[] commands)
	{
		string shown = string.Empty;
		foreach (string c in commands)
		{
			string[] w = c.Split(' ');
			if (w[0] == "login")
				TestGame.Do("click bmLogin", "type Login/inputAccount tester@fanta.test", "type Login/inputPassword tester1", "click Login/LoginButton", "wait 2");
			else if (w[0] == "tap") { Engine.Tap(); Engine.Run(0.2f); }
			else if (w[0] == "hold") TestGame.Do("press " + w[1]);
			else if (w[0] == "stick")
				TestGame.Do(w.Length > 1 ? new[] { "touch 100 100", "touch " + (100 + float.Parse(w[1])) + " " + (100 + float.Parse(w[2])) } : new[] { "touch" });
			else if (w[0] == "to")
			{
				for (int i = 0; i < 3 && PopPanelStage.self == null; i++) TestGame.Do("click Stage" + w[1]);
				shown += TestGame.Do("click buttonStart", "wait 3");
				Do("tap");
			}
			else if (w[0] == "win")
			{
				Do("hold Button1_Wpn1");
				for (int i = 0; i < 200 && (NewManagerStage.self.gamePass == null || Engine.Objects.Any(g => g.GetComponent<ComponentLoot>())); i++)
				{
					GameObject loot = Engine.Objects.FirstOrDefault(g => g.GetComponent<ComponentLoot>() != null);
					Vector3 to = loot == null ? Vector3.zero : (loot.transform.position - PlayerAI.self.transform.position) * 10;
					if (Player.Find("PopPanelRevival") != null) Do("click btnBuy", "wait 3", "hold Button1_Wpn1");
					else Do(loot == null ? "wait 0.5" : "stick " + to.x + " " + to.z, "wait 0.5", "stick");
				}
			}
			else if (w[0] == "until")
				for (int i = 0; i < 300 && Player.Find(w[1]) == null; i++) Engine.Run(0.1f);
			else if (w[0] == "fall")
			{
				for (int i = 0; i < 200 && GamePlay.self.GetRemainHp() > 0; i++) Engine.Run(0.5f);
				Engine.Run(0.1f);
				for (int i = 0; i < 50 && Player.Find("PopPanelRevival") == null && !PlayerAI.self.enabled; i++) Engine.Run(0.1f);
			}
			else if (w[0] == "fight") shown += TestGame.Do("click btnSkip", "wait 1", "click coninfo_lefthand", "click coninfo_righthand");
			else shown += TestGame.Do(c);
			Assert.True(!shown.Contains("no object") && !shown.Contains("does not take"), c + " in " + Engine.Scene + ": " + shown + TestGame.Do("show"));
		}
		return shown;
	}

	// The active object whose path, copies' "(Clone)" left out, ends with name; the newest first.
	static T Find<T>(string name) where T : Component
	{
		GameObject go = Engine.Objects.LastOrDefault(g => g.activeInHierarchy && ("/" + Regex.Replace(Engine.PathOf(g), @"\(Clone\)\d*", "")).EndsWith("/" + name));
		return go == null ? null : go.GetComponent<T>();
	}

	static GameServer.Account Tester { get { return TestGame.server.accounts.First(a => a.nick == "Tester"); } }

	// The text a label shows (null when it shows none).
	static string Text(string name) { UILabel l = Find<UILabel>(name); return l == null || !l.enabled ? null : l.text; }

	// ---------------------------------------------------------------- the jobs

	[Fact]
	public void TheStageNodeOpensThePanelAndStartTakesStaminaOnTheServer()
	{
		Play("tester", "click Stage101001");
		Assert.Equal("Forest Gate", Text("PopPanelStage/labelSub"));
		Do("click buttonStart", "wait 1");
		Assert.Equal("Scene_Loading", Engine.Scene);
		Assert.Equal(75, Tester.power);
		Assert.Equal(75, MemberProfile.strength);
	}

	[Fact]
	public void OfflineTheStartTakesTheStaminaHere()
	{
		Play("offline", "click Stage101001", "click Stage101001", "click buttonStart", "wait 1");
		Assert.Equal("Scene_Loading", Engine.Scene);
		Assert.Equal(95, MemberProfile.strength);
	}

	[Fact]
	public void LoadingBuildsTheWavesThenWaitsForATap()
	{
		Play("offline", "click Stage101001", "click Stage101001", "click buttonStart", "wait 5");
		Assert.Equal(1, EnemyList.TotalWave());
		Assert.Equal("Tap to continue", Text("Loading/labelContinue"));
		Assert.Equal("Scene_Loading", Engine.Scene);
		Do("tap", "wait 1");
		Assert.Equal("Scene_Stage", Engine.Scene);
	}

	[Fact]
	public void TheStoryIsTypedTurnedOffAndTappedThroughWithTheDialogueToTheFight()
	{
		Play("offline", "to 101001", "wait 2");
		Assert.Equal("Forest Gate", Text("UIPlayStory/labelTitle"));
		Assert.StartsWith("Slimes ", Text("UIPlayStory/textShow"));
		Do("click UIPlayStory", "click btnSwitch");
		Assert.Equal("Slimes have blocked the road out of the village. Time to clear the way.", Text("UIPlayStory/textShow"));
		Assert.False(GameOption.showStory);
		Do("click UIPlayStory", "wait 2");
		Assert.Null(Player.Find("UIPlayStory"));
		Assert.Equal("Let's go!", Text("UIPlayDialog/dialogTextShow#0"));
		Do("click UIPlayDialog", "wait 2");
		Assert.Equal("Wait for me!", Text("UIPlayDialog/dialogTextShow#1"));
		Do("click UIPlayDialog", "wait 1");
		Assert.NotNull(Player.Find("PanelHelp"));
	}

	[Fact]
	public void TappingBothHalvesOfTheHelpStartsTheFight()
	{
		Play("offline", "to 101001", "click btnSkip", "click coninfo_lefthand", "wait 2");
		Assert.Equal("180", Text("Timer/timenum"));
		Do("click coninfo_righthand", "wait 2");
		Assert.Null(Player.Find("PanelHelp"));
		Assert.True(ManagerEnemyWave.self.enabled);
		Assert.StartsWith("17", Text("Timer/timenum"));
	}

	[Fact]
	public void TheHeldWeaponKillsTheWaveAndTheHudCountsIt()
	{
		Play("offline", "to 101001", "fight", "hold Button1_Wpn1", "wait 15");
		Assert.True(GamePlay.self.totalKill > 0);
		Assert.True(Find<UISlider>("sliderProgress").sliderValue > 0);
		Assert.True(float.Parse(Text("Timer/timenum")) < 166);
		Assert.Equal("wpm_3030101", Find<UISprite>("Button1_Wpn1/Icon").spriteName);
	}

	[Fact]
	public void TheStickMovesTheHero()
	{
		Play("offline", "to 101001", "fight", "stick 0 64", "wait 1", "stick");
		Assert.True(PlayerAI.self.transform.position.z > 3);
		Assert.Equal(0, PlayerAI.self.transform.position.x, 3);
	}

	[Fact]
	public void TheDecoySignDrawsTheEnemiesAndSkillAndRushTakeTheirTurn()
	{
		Play("tester", "to 101001", "fight", "wait 6", "click Button4_UseItem", "click Button3_UseSkill", "click Button2_Flee", "wait 1");
		DummyKanban sign = Engine.Objects.Select(g => g.GetComponent<DummyKanban>()).First(k => k != null);
		Assert.All(EnemyAI.ally2, e => Assert.Same(sign.baseAI, e.target));
		Assert.Equal("2", Text("Button4_UseItem/Label"));
		Assert.False(Find<Collider>("Button3_UseSkill").enabled);
		Assert.True(PlayerAI.self.nowStrength < TableCharacter.GetData(6040001).strength);
	}

	[Fact]
	public void TheResultIsSettledOnTheServerAndKeptInTheLobby()
	{
		Play("tester", "to 101001", "fight", "win", "until UIPlayDialog", "click goBtnSkip", "wait 1", "click btnSkip", "wait 10", "tap", "wait 3");
		Assert.Equal("62.33%", Text("UIPlayResult/labelExpPer"));
		Assert.Equal("5200", Text("UIPlayResult/labelTotalGold"));
		Assert.Equal(3, Engine.Objects.Count(g => g.activeInHierarchy && g.name.StartsWith("goStar#")));
		Assert.Equal(new[] { 5200, 3, 187 }, new[] { Tester.money, Tester.stars[101001], Tester.heroes[0].exp });
		Do("click goBtnBack", "wait 3", "tap", "wait 3");
		Assert.Equal("Scene_NewLobby", Engine.Scene);
		Assert.Equal("5200", Text("Resources/labelGold"));
	}

	[Fact]
	public void WinningTheNewestStageUnlocksTheNextAndAHeroAfterTheClosingDialogue()
	{
		Play("new", "to 101001", "fight", "win");
		Assert.Equal(new[] { "200", "100" }, new[] { Text("Coin Bar/coinnum"), Text("magicstone/stone0q") });
		Assert.Equal("Boss defeated!", Text("UIPlaySuccess/labelSuccess"));
		Assert.Equal(101002, MemberProfile.GetLastStage());
		Assert.Contains(CacheData.lobbyNotification, n => n.text == MyTips.GetTip(7020));
		Do("until UIPlayDialog", "wait 1.5");
		Assert.Equal(new[] { "Sam", "That was easy." }, new[] { Text("UIPlayDialog/labelName#0"), Text("UIPlayDialog/dialogTextShow#0") });
		Do("click goBtnSkip", "wait 1", "click btnSkip");
		Assert.Equal("New hero: Kai", Text("PanelNewStuff/labelContent"));
		Do("wait 3", "tap", "wait 5");
		Assert.Equal("Level Up!", Text("UIPlayResult/labelLvUp"));
	}

	[Fact]
	public void PauseShowsTheStarsAndResumesAfterACountdown()
	{
		Play("offline", "to 101001", "fight", "wait 2");
		float left = GamePlay.self.gameTime.GetRemain(Time.time);
		Do("click Button_Pause", "wait 2");
		Assert.Equal("Score 300 or more: +1 star", Text("goStarHint/labelCondition#2"));
		Assert.Equal(left, GamePlay.self.gameTime.GetRemain(Time.time));
		Do("click btnResume", "wait 1");
		Assert.Equal("2", Text("UIPlayPause/labelCD"));
		Do("wait 3");
		Assert.Equal(1, Time.timeScale);
		Assert.True(GamePlay.self.gameObject.activeInHierarchy);
		Assert.True(GamePlay.self.gameTime.GetRemain(Time.time) < left);
	}

	[Fact]
	public void HomeFromPauseReportsTheFailureAndGoesBackToTheLobby()
	{
		Play("tester", "to 101001", "fight", "click Button_Pause", "click bmHome", "wait 2");
		Assert.Null(Tester.challenge);
		Do("tap", "wait 3");
		Assert.Equal("Scene_NewLobby", Engine.Scene);
	}

	[Fact]
	public void AFallenHeroRevivesForGems()
	{
		Play("tester", "to 101001", "fight", "fall");
		Assert.Equal("5", Text("PopPanelRevival/btnBuy/labelBtnPrice"));
		Do("click btnBuy", "wait 3");
		Assert.Equal(45, Tester.diamond);
		Assert.Equal(45, MemberProfile.gem);
		Assert.True(PlayerAI.self.enabled);
		Assert.Equal(1, GamePlay.self.GetRemainHp());
	}

	[Fact]
	public void AFightVipOfLevelFourRevivesOnceForFree()
	{
		TestGame.Fresh(true);
		Tester.vip = "004";
		Do("login", "to 101001", "fight", "fall", "wait 1");
		Assert.Null(Player.Find("PopPanelRevival"));
		Assert.True(Tester.challenge.freeRevive);
		Assert.Equal(50, Tester.diamond);
		Assert.True(PlayerAI.self.enabled);
	}

	[Fact]
	public void WhenTheTimeIsUpTheStageIsLost()
	{
		Play("offline");
		TableStageSetting.GetData(101001).time = 5;
		Do("to 101001", "fight", "wait 6");
		Assert.Equal(MyTips.GetTip(7004), Text("UIPlayFail/labelDie"));
		Do("wait 4", "tap", "wait 1");
		Assert.Equal("Scene_Loading", Engine.Scene);
	}

	[Fact]
	public void AFallenHeroNotRevivedLosesTheStage()
	{
		Play("tester", "to 101001", "fight", "fall", "click btnClose", "wait 1");
		Assert.Equal(MyTips.GetTip(7003), Text("UIPlayFail/labelDie"));
		Assert.Null(Tester.challenge);
		Assert.True(CacheData.show_shieldshop);
	}

	[Fact]
	public void AMissionIsFoughtWithTheServersTroopsAndItsPointsCount()
	{
		Play("tester", "click buttonEventListeners#1", "wait 2", "click bfiChallenge", "wait 3", "tap", "wait 2", "click coninfo_lefthand", "click coninfo_righthand");
		Assert.Equal(2, EnemyList.TotalWave());
		Do("win", "until UIPlayMissionResult", "wait 5");
		string points = Text("UIPlayMissionResult/labelTP");
		Do("click goBtn", "wait 2");
		Assert.True(Tester.missions[500001].sum > 0);
		Assert.Equal(Tester.missions[500001].sum.ToString(), points);
		Assert.Equal("Scene_Loading", Engine.Scene);
	}

	// ---------------------------------------------------------------- the rules

	// Stage101002a's second row: 12 soldiers of the 70/30 group, 2 sergeants, the row's hp scaled by the stage's.
	[Fact]
	public void AWaveIsBuiltFromItsTableRow()
	{
		Play("offline");
		EnemyList.Read(101002);
		EnemyList.CreateAllWaveEnemyList();
		Assert.Equal(2, EnemyList.TotalWave());
		Assert.Equal(12, EnemyList.enemyCreateLists[EnemyList.Solider][1].Count);
		Assert.All(EnemyList.enemyCreateLists[EnemyList.Solider][1], e => Assert.Contains(e.id, new[] { 6010001, 6010002 }));
		Assert.Equal(new[] { 6010002, 6010002 }, EnemyList.enemyCreateLists[EnemyList.Sergeant][1].Select(e => e.id));
		Assert.Equal(1.1f * 1.1f, EnemyList.enemyCreateLists[EnemyList.Solider][1][0].plus_hp, 4);
		Assert.False(EnemyList.isKingStage);
	}

	// Without a king the sergeants take 60% (rounded up) of the server's gold and the soldiers the rest; each
	// class's share is spread over some of its enemies, none lost; a material goes one by one to soldiers.
	[Fact]
	public void TheServersLootIsSharedOutOverTheEnemies()
	{
		Play("offline");
		StageLoot.SetTotal(StageLoot.GOLD, 201);
		StageLoot.SetSoliderAmount(10100, 3);
		EnemyList.Read(101002);
		EnemyList.CreateAllWaveEnemyList();
		System.Func<int, int, int> sum = (type, id) => EnemyList.enemyCreateLists[type].Values.SelectMany(l => l)
			.Sum(e => e.lootInfo != null && e.lootInfo.loot.ContainsKey(id) ? e.lootInfo.loot[id][0] : 0);
		Assert.Equal(new[] { 121, 80, 3 }, new[] { sum(EnemyList.Sergeant, StageLoot.GOLD), sum(EnemyList.Solider, StageLoot.GOLD), sum(EnemyList.Solider, 10100) });
		Assert.Empty(StageLoot.total);
	}

	// A shot's damage: the weapon's power with a Fight-5 VIP's 20% more, by the hero's critical scale on a critical.
	[Fact]
	public void DamageHasTheVipBonusAndTheCriticalScale()
	{
		TestGame.Fresh(true);
		Tester.vip = "005";
		Do("login", "to 101001", "fight");
		PlayerAI hero = PlayerAI.self;
		Assert.Equal(1.2f, hero.weaponInfo[0].powerPlus, 4);
		int bullet = hero.baseAI.weaponskillinfo.id_bullet;
		hero.characterInfo.criticalRate = 0;
		cBulletNeed plain = hero.Get_BulletNeed();
		hero.characterInfo.criticalRate = 100;
		cBulletNeed critical = hero.Get_BulletNeed();
		Assert.Equal(new[] { false, true }, new[] { plain.isCritical, critical.isCritical });
		float damage = ManagerBullet.Create(bullet, Vector3.zero, plain, hero.transform, null, null).Get_Damage();
		Assert.Equal(plain.atk_power * 1.2f, damage, 3);
		Assert.Equal(damage * 1.5f, ManagerBullet.Create(bullet, Vector3.zero, critical, hero.transform, null, null).Get_Damage(), 3);
	}

	// Each threshold the score reaches is a star; each new star is a gem.
	[Fact]
	public void EachScoreThresholdReachedIsAStarAndEachNewStarAGem()
	{
		Play("offline");
		TableStageSetting.GetData(101001).needScores = new[] { 1, 2, int.MaxValue };
		Do("to 101001", "fight", "win", "until UIPlayDialog", "click goBtnSkip", "wait 1", "click btnSkip", "wait 10");
		Assert.Equal(2, Engine.Objects.Count(g => g.activeInHierarchy && g.name.StartsWith("goStar#")));
		Assert.Equal(2, ((StageData)MemberProfile.stageData[101001]).star);
		Assert.Equal(10000002, MemberProfile.gem);
	}

	// EXP past a level's need is a level up, the rest counting towards the next level's need; at the top level
	// the EXP stays full.
	[Fact]
	public void EnoughExpIsALevelUpAndTheTopLevelStaysFull()
	{
		Play("offline");
		MyCharacterInfo hero = new MyCharacterInfo();
		hero.ExpInit(50, 100);
		Assert.True(hero.AddExp(0, 280));
		Assert.Equal(new[] { 2, 30, 300 }, new[] { hero.lv[0], hero.exp[0], hero.needExps[0] });
		Assert.Equal(0.1f, hero.expPercentage[0], 4);
		hero.lv[0] = GameConst.maxCharacterLv;
		Assert.False(hero.AddExp(0, 1000));
		Assert.Equal(hero.needExps[0], hero.exp[0]);
	}
}
