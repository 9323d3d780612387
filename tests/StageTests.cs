using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stage (issue 8): from the lobby's stage node through loading, story, help, battle, pause, revive, defeat,
// victory and result, back to the lobby; then the rules the battle and the result rest on.
public class StageTests
{
	// The game started afresh offline, or online with the tester logged in or a new player (Bob, with Sam), then the
	// player's commands, stage steps among them:
	// "tap" touches the screen for one frame (the loading's and the result's "tap to continue"), "hold <button>"
	// presses a button down (a weapon fires while held), "stick x y" puts a finger on the move stick, a way from
	// where it came down ("stick" alone lifts it), "to <stage>" goes from the lobby through loading into the
	// stage's first screen, "fight" skips the story and taps both halves of the help, "win" holds the first weapon
	// down until the stage is won (buying a revive when the hero falls).
	static string Play(string who, params string[] commands)
	{
		TestGame.Fresh(who != "offline");
		if (who == "tester")
			TestGame.Do("click bmLogin", "type Login/inputAccount tester@fanta.test", "type Login/inputPassword tester1", "click Login/LoginButton", "wait 2");
		if (who == "new")
			TestGame.Do("click bmRegister", "type Register/inputAccount bob@x.com", "type Register/inputPassword secret1", "type Register/inputCheckPassword secret1",
				"type Register/inputName Bob", "click Register/LoginButton", "click PopPanelAlertMessage OnClick1", "wait 2", "click PopPanelSelectFirstHero OnClickSam",
				"click PopPanelAlertMessage OnClick1", "wait 2");
		return Do(commands);
	}

	static string Do(params string[] commands)
	{
		string shown = string.Empty;
		foreach (string c in commands)
		{
			string[] w = c.Split(' ');
			if (w[0] == "tap") { Engine.Touch(true); Engine.Frame(); Engine.Touch(false); Engine.Run(0.2f); }
			else if (w[0] == "hold") Player.Find(w[1]).SendMessage("OnPress", true);
			else if (w[0] == "stick")
			{
				Joystick.fingerDown = w.Length > 1;
				Joystick.fingerPosition = new Vector2(100, 100);
				Engine.Frame();
				if (w.Length > 1) Joystick.fingerPosition += new Vector2(float.Parse(w[1]), float.Parse(w[2]));
			}
			else if (w[0] == "to")
			{
				for (int i = 0; i < 3 && PopPanelStage.self == null; i++) TestGame.Do("click Stage" + w[1]);
				shown += TestGame.Do("click buttonStart", "wait 3");
				Do("tap");
			}
			else if (w[0] == "win")
			{
				Do("hold Button1_Wpn1");
				for (int i = 0; i < 300 && NewManagerStage.self.gamePass == null; i++)
					if (Player.Find("PopPanelRevival") != null) Do("click btnBuy", "wait 3", "hold Button1_Wpn1");
					else Engine.Run(0.5f);
			}
			else if (w[0] == "fight") shown += TestGame.Do("click btnSkip", "wait 1", "click coninfo_lefthand", "click coninfo_righthand");
			else shown += TestGame.Do(c);
		}
		return shown;
	}

	// The active object whose path, copies' "(Clone)" left out, ends with name; the newest first.
	static T Find<T>(string name) where T : Component
	{
		GameObject go = Engine.Objects.LastOrDefault(g => g.activeInHierarchy && ("/" + Regex.Replace(Engine.PathOf(g), @"\(Clone\)\d*", "")).EndsWith("/" + name));
		return go == null ? null : go.GetComponent<T>();
	}

	// The text a label shows (null when it shows none).
	static string Text(string name) { UILabel l = Find<UILabel>(name); return l == null || !l.enabled ? null : l.text; }

	// ---------------------------------------------------------------- the jobs

	[Fact]
	public void TheStageNodeOpensThePanelAndStartTakesStaminaOnTheServer()
	{
		Play("tester", "click Stage101001");
		Assert.Equal("Forest Gate", Text("PopPanelStage/labelSub"));
		TestGame.Do("click buttonStart", "wait 1");
		Assert.Equal("Scene_Loading", Engine.Scene);
		Assert.Equal(75, TestGame.server.accounts.First(a => a.nick == "Tester").power);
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
	public void TheStoryCanBeTurnedOffAndSkipped()
	{
		Play("offline", "to 101001");
		Assert.Equal("Forest Gate", Text("UIPlayStory/labelTitle"));
		TestGame.Do("click UIPlayStory", "click btnSwitch");
		Assert.Equal("Slimes have blocked the road out of the village. Time to clear the way.", Text("UIPlayStory/textShow"));
		Assert.False(GameOption.showStory);
		TestGame.Do("click btnSkip", "wait 1");
		Assert.Null(Player.Find("UIPlayStory"));
		Assert.NotNull(Player.Find("PanelHelp"));
	}

	[Fact]
	public void TappingBothHalvesOfTheHelpStartsTheFight()
	{
		Play("offline", "to 101001", "click btnSkip", "click coninfo_lefthand", "wait 2");
		Assert.Equal("180", Text("Timer/timenum"));
		TestGame.Do("click coninfo_righthand", "wait 2");
		Assert.Null(Player.Find("PanelHelp"));
		Assert.True(ManagerEnemyWave.self.enabled);
		Assert.StartsWith("17", Text("Timer/timenum"));
	}

	[Fact]
	public void TheHeldWeaponKillsTheWaveAndTheHudCountsIt()
	{
		Play("offline", "to 101001", "fight", "hold Button1_Wpn1", "wait 10");
		Assert.True(GamePlay.self.totalKill > 0);
		Assert.True(Find<UISlider>("sliderProgress").sliderValue > 0);
		Assert.StartsWith("16", Text("Timer/timenum"));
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
	public void LootIsPickedUpAndTheResultIsSettledAndKeptInTheLobby()
	{
		Play("tester", "to 101001", "fight", "hold Button1_Wpn1");
		for (int i = 0; i < 60 && EnemyList.onStageEnemyList[0].Count + EnemyList.enemyCreateLists[0][0].Count > 0 || Engine.Objects.Any(g => g.GetComponent<ComponentLoot>()); i++)
		{
			GameObject loot = Engine.Objects.FirstOrDefault(g => g.GetComponent<ComponentLoot>() != null);
			Vector3 to = loot == null ? Vector3.zero : (loot.transform.position - PlayerAI.self.transform.position) * 10;
			Do(loot == null ? "wait 0.5" : "stick " + to.x + " " + to.z, "wait 0.5", "stick");
		}
		Assert.Equal("200", Text("Coin Bar/coinnum"));
		Assert.Equal("100", Text("magicstone/stone0q"));
		Do("wait 20", "click goBtnSkip", "wait 1", "click btnSkip", "wait 10", "tap", "wait 3");
		Assert.Equal("5200", Text("UIPlayResult/labelTotalGold"));
		Assert.Equal(3, Engine.Objects.Count(g => g.activeInHierarchy && g.name.StartsWith("goStar#")));
		GameServer.Account tester = TestGame.server.accounts.First(a => a.nick == "Tester");
		Assert.Equal(5200, tester.money);
		Assert.Equal(3, tester.stars[101001]);
		Do("click goBtnBack", "wait 3", "tap", "wait 3");
		Assert.Equal("Scene_NewLobby", Engine.Scene);
		Assert.Equal("5200", Text("Resources/labelGold"));
	}

	[Fact]
	public void WinningTheNewestStageUnlocksTheNextAndAHeroAndLevelsUp()
	{
		Play("new", "to 101001", "fight", "win");
		Assert.Equal("Boss defeated!", Text("UIPlaySuccess/labelSuccess"));
		Assert.Equal(101002, MemberProfile.GetLastStage());
		Assert.Contains(CacheData.lobbyNotification, n => n.text == MyTips.GetTip(7020));
		Do("wait 15", "click goBtnSkip", "wait 1", "click btnSkip", "wait 1");
		Assert.Equal("New hero: Kai", Text("PanelNewStuff/labelContent"));
		Do("wait 3", "tap", "wait 5");
		Assert.Equal("Level Up!", Text("UIPlayResult/labelLvUp"));
	}
}
