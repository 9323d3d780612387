/*
 * Social screen tests: each logs the seeded tester in against the in-process game server (LogIn's
 * seed edits that account or the server's lists first), then drives the lobby with TestGame.Do
 * commands. Checks read the screen through Label, Shown and Alert, and the server through
 * TestGame.server's accounts, messages and inbox. Resumes are imitated by pausing, moving
 * ManagerLobby.self.pauseTime back, and resuming. Befriend and AcceptAlice are two ways to a
 * friendship: seeded on the server before login, or accepted through the friends panel.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby's social screens against the server stand-in: the refresh on entry and resume, the
// announcement, rewards, gift codes, friends, profile, rankings, missions and tutorials.
public class SocialTests
{
	// The seeded tester logs in (the server's state first set by seed) and the lobby opens.
	static GameServer.Account LogIn(Action<GameServer.Account> seed = null)
	{
		TestGame.Fresh(true);
		GameServer.Account tester = TestGame.server.accounts.Find(a => a.id == 1);
		if (seed != null) seed(tester);
		// The same login as ShopTests, but with three seconds of waiting so the lobby's fetches
		// have answered.
		TestGame.Do("click bmLogin", "type Login/inputAccount tester@fanta.test", "type Login/inputPassword tester1", "click Login/LoginButton", "wait 3");
		return tester;
	}

	static string Label(string path)
	{
		// Unlike ShopTests' Label, there is no null or enabled check: the label is expected to be
		// there.
		return TestGame.Find<UILabel>(path).text;
	}

	static bool Shown(string path)
	{
		return Player.Find(path) != null;
	}

	static string Alert()
	{
		return TestGame.Find<PopPanelAlertMessage>("PopPanelAlertMessage").labelContent.text;
	}

	// Alice (friend of the tester) with her invitation accepted in the friends panel's request tab.
	static void AcceptAlice()
	{
		// Friends button, request tab, accept, back to the list tab.
		TestGame.Do("click buttonEventListeners#0", "click cbs#1", "click buttonYes", "wait 1", "click cbs#0");
	}

	[Fact]
	public void EnteringTheLobbyFetchesTheListsMarksWhatIsNewAndShowsTheBanners()
	{
		// No login yet, so the notes below are queued before the lobby opens.
		TestGame.Fresh(true);
		// the notes a stage result leaves for the lobby
		CacheData.lobbyNotification.Add(NotificationInfo.Create("Stage 2 unlocked!", string.Empty));
		CacheData.lobbyNotification.Add(NotificationInfo.Create("Level up!", "lvUp"));
		TestGame.Do("click bmLogin", "type Login/inputAccount tester@fanta.test", "type Login/inputPassword tester1", "click Login/LoginButton", "wait 1");

		// After login the first note shows; the second waits its turn.
		Assert.Equal("Stage 2 unlocked!", Label("nodeNotification/UILobbyNotification(Clone)/label"));
		foreach (string mark in new[] { "goFriend", "goMission", "goAnnouncement", "goAward" }) Assert.True(Shown(mark), mark);
		// Preparation gets no new-mark, unlike the four social buttons.
		Assert.False(Shown("goPrepare"));
		Assert.Equal(2, MissionData.listMissionData.Count);
		Assert.Equal(5, TableReward.list.Count);
		Assert.Equal(7, TableDailyAward.list.Count);
		Assert.True(ReceiveData.messageList.isReceived && ReceiveData.rewardList.isReceived);
		TestGame.Do("wait 3");
		// Three seconds later the second note replaces the first; four more and none is left.
		Assert.Equal("Level up!", Label("nodeNotification/UILobbyNotification(Clone)/label"));
		TestGame.Do("wait 4");
		Assert.False(Shown("UILobbyNotification"));
	}

	[Fact]
	public void ResumingAfterHalfAnHourFetchesWhatChanged()
	{
		LogIn();
		TestGame.Do("click buttonEventListeners#4", "click PopPanelAnnouncement OnClose");
		// Reading the announcement clears its new-mark.
		Assert.False(Shown("goAnnouncement"));
		TestGame.server.announcements.Add(new GameServer.Announcement { id = 2, subject = "Ogre Week", content = "Double loot." });
		TestGame.server.Notify(4);
		Engine.Pause(true);
		ManagerLobby.self.pauseTime = DateTime.Now.AddMinutes(-31);
		// pauseTime is moved back 31 minutes between pause and resume, so the resume counts as
		// more than half an hour away.
		Engine.Pause(false);
		TestGame.Do("wait 2");
		// The fetched announcement is kept as subject, newline, content.
		Assert.Contains("Ogre Week\nDouble loot.", CacheData.announcement);
		Assert.True(Shown("goAnnouncement"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ANewVersionOrANewDayRestartsTheGame(bool newVersion)
	{
		LogIn();
		ManagerLobby lobby = ManagerLobby.self;
		if (newVersion) TestGame.server.Notify(9);
		else CacheData.dailyAwardGetTime = DateTime.Now.AddDays(-1).ToString("yyyy/MM/dd");
		Engine.Pause(true);
		ManagerLobby.self.pauseTime = DateTime.Now.AddHours(-1);
		Engine.Pause(false);
		TestGame.Do("wait 2");
		// The alert differs by cause: tip 10004 for a new version, 7036 for a new day.
		Assert.Equal(MyTips.GetTip(newVersion ? 10004 : 7036), Alert());
		TestGame.Do("click PopPanelAlertMessage OnClick1", "wait 6");
		Assert.Equal("Scene_NewLobby", Engine.Scene);
		// The restart reloads the lobby scene: a new ManagerLobby, not the one from before.
		Assert.NotSame(lobby, ManagerLobby.self);
		Assert.True(ManagerLobby.self.gameObject.activeInHierarchy);  // logged in again with the saved token
	}

	[Fact]
	public void TheAnnouncementShowsTheServersNews()
	{
		LogIn();
		TestGame.Do("click buttonEventListeners#4");
		Assert.Equal("Welcome to Fantashooting\nClear the Forest Gate to begin. New missions every week!\n", Label("PopPanelAnnouncement(Clone)/labelContent"));
		Assert.False(Shown("goAnnouncement"));
	}

	[Fact]
	public void ClaimingTheInboxAddsGoldGemsAndItems()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click buttonEventListeners#5");
		Assert.Equal(new[] { "Gems 10", "Decoy Sign 3", "Gold 1000" }, ComponentRewardInfo.list.Select(r => r.labelDescription.text));
		// The count before claiming, to compare after.
		int item = ((TransferItem)MemberProfile.item[1000]).count;
		// Copied with ToArray so the loop keeps every row even if a claim changes the list.
		foreach (ComponentRewardInfo row in ComponentRewardInfo.list.ToArray())
			TestGame.Do("click " + row.name + "/btnGet");
		TestGame.Do("wait 1");
		// 5000 + 1000 gold and 50 + 10 gems, and the inbox holds nothing for member 1 any more.
		Assert.Equal("6000", Label("labelGold"));
		Assert.Equal("60", Label("labelGem"));
		Assert.Equal(item + 3, ((TransferItem)MemberProfile.item[1000]).count);
		Assert.True(TestGame.Find<PopPanelReward>("PopPanelReward").labelNotice.enabled);
		Assert.DoesNotContain(TestGame.server.inbox, w => w.member == 1);
		Assert.Equal(new[] { 6000, 60 }, new[] { tester.money, tester.diamond });
	}

	[Fact]
	public void TheDailyRewardMarksTheDaysLoggedIn()
	{
		LogIn();
		TestGame.Do("click buttonEventListeners#5", "click btnDaily2");
		ComReward[] days = Player.Find("PopPanelDailyReward").GetComponentsInChildren<ComReward>();
		Assert.Equal(7, days.Length);
		// Of the seven days the first three are checked and the fourth is not.
		Assert.Equal(new[] { true, true, true, false }, days.Take(4).Select(d => d.spriteCheck.enabled));
		Assert.Equal("20 Stamina", days[1].labelContent.text);
		Assert.Equal("Gold 1000", Label("PopPanelDailyReward(Clone)/labelGet"));
		// The day effect follows the third day's cell.
		Assert.Equal(days[2].transform, TestGame.Find<FollowArea>("tfDayEffect").follow);
	}

	[Fact]
	public void AGiftCodeSendsItsAwardToTheInbox()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click buttonEventListeners#5", "click btnRedeem", "type inputRedeem STAMINA", "click btnSend", "wait 1");
		// Tip 40 means accepted; the award goes to the inbox, not straight to the wallet.
		Assert.Equal(MyTips.GetTip(40), Alert());
		ComponentRewardInfo row = ComponentRewardInfo.list.Single(r => r.labelDescription.text == "20 Stamina");
		TestGame.Do("click PopPanelAlertMessage OnClick1", "click " + row.name + "/btnGet", "wait 1");
		// Claiming it adds 20: stamina 80 → 100.
		Assert.Equal("100/100", Label("labelStrength"));
		Assert.Equal(100, tester.power);
	}

	[Fact]
	public void AGiftCodeIsRefusedWhenUnknownTooSoonOrAlreadyUsed()
	{
		LogIn();
		TestGame.Do("click buttonEventListeners#5", "click btnRedeem");
		string[] codes = { "NOSUCH", "FANTA2013", "GOLDRUSH", "FANTA2013" };
		// Each code pairs with its tip: 41 unknown, 40 accepted, 42 too soon, 39 already used.
		int[] tips = { 41, 40, 42, 39 };
		for (int i = 0; i < codes.Length; i++)
		{
			TestGame.Do("type inputRedeem " + codes[i], "click btnSend", "wait 1");
			Assert.Equal(MyTips.GetTip(tips[i]), Alert());
			TestGame.Do("click PopPanelAlertMessage OnClick1");
		}
		// Only the accepted code is recorded, once, despite the second try.
		Assert.Equal(new[] { "FANTA2013" }, TestGame.server.accounts.Find(a => a.id == 1).redeemed);
	}

	static void Befriend(GameServer.Account tester)
	{
		tester.friends.Add(2);
		// Both sides get the friendship before login, so the server lists each as the other's
		// friend.
		TestGame.server.accounts.Find(a => a.id == 2).friends.Add(1);
	}

	[Fact]
	public void FriendsAcceptAnInvitationThenSendAndAskStamina()
	{
		GameServer.Account tester = LogIn();
		AcceptAlice();
		Assert.Equal("1/10", Label("labelFriendCount"));
		Assert.Equal("Alice", Label("FriendInfo#00000002/labelName"));
		TestGame.Do("click biSend", "wait 1");
		Assert.Equal(MyTips.GetTip(3039), Alert());
		TestGame.Do("click PopPanelAlertMessage OnClick1", "click biRequire", "wait 1");
		Assert.Equal(MyTips.GetTip(3040), Alert());
		Assert.Contains(2, tester.friends);
		// The server records send, then ask, in that order, as types 3 and 4.
		Assert.Equal(new[] { 3, 4 }, TestGame.server.messages.Where(m => m.from == 1 && m.to == 2).Select(m => m.type));
	}

	[Fact]
	public void StaminaIsSentAndAskedOnlyOnceADay()
	{
		LogIn(Befriend);
		TestGame.Do("click buttonEventListeners#0", "click biSend", "wait 1", "click PopPanelAlertMessage OnClick1", "click biRequire", "wait 1",
			"click PopPanelAlertMessage OnClick1", "click PopPanelFriend OnClose", "click buttonEventListeners#0");
		// Do's reply reports that the buttons no longer take touches on the reopened panel.
		Assert.Contains("does not take touches", TestGame.Do("click biSend"));
		Assert.Contains("does not take touches", TestGame.Do("click biRequire"));
		// Only the two first messages reach the server.
		Assert.Equal(2, TestGame.server.messages.Count(m => m.from == 1));
	}

	[Fact]
	public void MessagesRefuseAnInvitationAndCollectAFriendsStamina()
	{
		GameServer.Account tester = LogIn(t =>
		{
			Befriend(t);
			// The seeded friendship's messages are cleared, then Carol's invitation (900) and
			// Alice's message (901) are added, in that order.
			TestGame.server.messages.Clear();
			TestGame.server.accounts.Add(new GameServer.Account { id = 3, login = "carol@fanta.test", nick = "Carol" });
			TestGame.server.messages.Add(new GameServer.Message { id = 900, from = 3, to = 1, type = 1 });
			TestGame.server.messages.Add(new GameServer.Message { id = 901, from = 2, to = 1, type = 3 });
		});
		// Carol's invitation is refused on the request tab, then the messages tab is opened.
		TestGame.Do("click buttonEventListeners#0", "click cbs#1", "click buttonNo", "wait 1", "click cbs#2");
		Assert.Equal("Alice", TestGame.Find<ComponentFriendMessage>("tableMail/ComponentFriendMessage(Clone)").labelMessageInfo.text.Split(' ')[0]);
		TestGame.Do("click buttonYes", "wait 1");
		// Collecting Alice's stamina adds 6: 80 → 86.
		Assert.Equal("86/100", Label("labelStrength"));
		Assert.Equal(86, tester.power);
		// The results follow the list order: 2 for the refused invitation, 3 for the collected
		// stamina.
		Assert.Equal(new[] { 2, 3 }, TestGame.server.messages.Select(m => m.result));
		Assert.DoesNotContain(3, tester.friends);
	}

	[Fact]
	public void AddingAFriendFindsTheirCardAndInvitesThem()
	{
		LogIn();
		TestGame.Do("click buttonEventListeners#0", "click btnAdd", "type input Alice", "click bfi_search", "wait 1");
		Assert.Equal("Alice", Label("label_member_name"));
		Assert.Equal("Lv 12", Label("label_role_lv"));
		TestGame.Do("click bfi_invite", "wait 1");
		Assert.Equal(MyTips.GetTip(3027), Alert());
		Assert.Contains(TestGame.server.messages, m => m.from == 1 && m.to == 2 && m.type == 1);
		// After the invitation the found card is hidden.
		Assert.False(Shown("go_card"));
	}

	[Fact]
	public void TheProfileCardDeletesAFriendAndBindsTheAccount()
	{
		GameServer.Account tester = LogIn(Befriend);
		TestGame.Do("click buttonEventListeners#0", "click btnDetail");
		Assert.Equal("Alice", Label("labelNickName"));
		TestGame.Do("click bfiBtn", "click PopPanelAlertMessage OnClick1", "wait 1");
		// The delete needs the alert's OK; then both the count and the server's list are empty.
		Assert.Equal("0/10", Label("labelFriendCount"));
		Assert.Empty(tester.friends);
		TestGame.Do("click PopPanelFriend OnClose", "click Member", "click bfiBtn");
		// The own profile's same button first shows tip 4037.
		Assert.Equal(MyTips.GetTip(4037), Label("labelNotice"));  // still a guest to bind
		DaldarioPlugin.answerType = "DALDARIO";
		TestGame.Do("click bfiBtn");
		// Once the plugin has answered, the second tap binds, and the button takes no more
		// touches.
		Assert.Contains("does not take touches", TestGame.Do("click bfiBtn"));
		Assert.False(MemberProfile.needBind);
	}

	[Fact]
	public void FriendsStandOnTheirStageOfTheMap()
	{
		LogIn();
		AcceptAlice();
		TestGame.Do("click PopPanelFriend OnClose", "wait 1");
		// After accepting Alice, her name stands on stage 102020 of the map.
		Assert.Equal("Alice", Label("Stage102020/playericon/ComponentStageFriends(Clone)/labelName#0"));
	}

	[Fact]
	public void TheStagePanelRanksTheWorldAndTheFriendsAndInvitesFromTheRanking()
	{
		LogIn();
		TestGame.Do("click Stage101001", "click Stage101001", "click cbWT", "wait 1");
		Assert.Equal(new[] { "Alice 28000", "Tester 18000" }, Player.Find("uiGrid").GetComponentsInChildren<ComponentRankInfo>().Select(r => r.labelName.text + " " + r.labelScore.text));
		// In the world ranking the tester stands second, behind Alice's 28000.
		Assert.Equal("2", TestGame.Find<UITop>("uiTop").comPlayer.labelRank.text);
		TestGame.Do("click cbFT", "wait 1");
		// The friend tab lists only the tester here, since no friend was accepted in this test.
		Assert.Equal(new[] { "Tester" }, Player.Find("uiGrid").GetComponentsInChildren<ComponentRankInfo>().Select(r => r.labelName.text));
		TestGame.Do("click cbWT", "click uiGrid/Rank#00000001", "click bfiBtn", "wait 1");
		// The invitation from a ranking row reports tip 3027 and reaches the server as a type 1
		// message to Alice.
		Assert.Equal(MyTips.GetTip(3027), Label("labelNotice"));
		Assert.Contains(TestGame.server.messages, m => m.from == 1 && m.to == 2 && m.type == 1);
	}

	[Fact]
	public void MissionsListTheirTriesAndAChallengeLoadsTheMissionsTroops()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click buttonEventListeners#1", "wait 1");
		Assert.Equal("Slime Swarm", Label("labelMissionSub"));
		// Three tries remain, and the remaining time reads as hours : minutes : seconds.
		Assert.Equal(ColdText.Combine(MyTips.GetTip(2003), new int[] { 3 }), Label("labelRemainCount"));
		Assert.Matches(@"\d+ : \d\d : \d\d$", Label("labelRemainTime"));
		TestGame.Do("click Com#01");
		Assert.Equal("Ogre Hunt", Label("labelMissionSub"));
		TestGame.Do("click Com#00", "click bfiChallenge", "wait 2");
		Assert.Equal("Scene_Loading", Engine.Scene);
		// The challenge loads the mission's troops and the server counts one try for mission
		// 500001.
		Assert.Equal(2, ReceiveData.jsonMissionTroop["data"]["frequently"].Count);
		Assert.Equal(1, tester.missions[500001].rows);
	}

	[Fact]
	public void AMissionWithoutTriesLeftSellsOneForGems()
	{
		// Three tries already used today, the day taken in UTC plus eight hours.
		GameServer.Account tester = LogIn(t => t.missions[500001] = new GameServer.MissionProgress { day = DateTime.UtcNow.AddHours(8).Date, rows = 3 });
		TestGame.Do("click buttonEventListeners#1", "wait 1");
		Assert.Equal(ColdText.Combine(MyTips.GetTip(2003), new int[] { 0 }), Label("labelRemainCount"));
		TestGame.Do("click bfiChallenge");
		// With no try left, the challenge offers one for 5 gems (tip 4028), paid on OK: 50 → 45.
		Assert.Equal(ColdText.Combine(MyTips.GetTip(4028), new int[] { 5 }), Alert());
		TestGame.Do("click PopPanelAlertMessage OnClick1", "wait 2");
		Assert.Equal("Scene_Loading", Engine.Scene);
		Assert.Equal(45, MemberProfile.gem);
		Assert.Equal(45, tester.diamond);
	}

	[Fact]
	public void ATutorialSectionGuidesToItsPanelAndRewardsOnce()
	{
		GameServer.Account tester = LogIn(t =>
		{
			t.masterLevel = 1;
			t.stage = 102001;
			// The seed puts the tester where section 6 is the next tutorial.
			t.tutorial.AddRange(new[] { 7, 10, 11, 13, 14 });
		});
		Assert.Equal(MyTips.GetTip(1003), Label("UITutorialSection6(Clone)/goBtn/labelBtn0"));
		TestGame.Do("click goBtn", "wait 1");
		Assert.True(PopPanelMission.self.gameObject.activeInHierarchy);
		Assert.Equal("Missions", Label("PopPanelTutorial(Clone)/labelTitle"));
		// The section's reward, 5 gems (50 → 55), is paid on the screen and on the server alike.
		Assert.Equal("55", Label("labelGem"));
		Assert.Equal(55, tester.diamond);
		ManagerReceive.OnConfirmRestartGame(0);  // the game started again: logs in with the saved token
		TestGame.Do("wait 6");
		Assert.True(ManagerLobby.self.gameObject.activeInHierarchy);
		Assert.False(Shown("UITutorialSection6"));
		Assert.Equal(55, MemberProfile.gem);
		// After the restart the section is not shown again, the gems stay at 55, and the server
		// keeps tutorial 16 just once.
		Assert.Equal(1, tester.tutorial.Count(t => t == 16));
	}
}
