/*
 * UI tests of the lobby's own screens, each built from a fresh game that is either Offline (no
 * server, first start's prompts answered) or LogIn (the server's tester account edited by a seed,
 * then logged in through the login form). Every step is a TestGame.Do command string: a click,
 * typed text or a wait. Most tests check twice: the labels on screen, then the server's account
 * record that LogIn returns, so each purchase is seen both as the game draws it and as the server
 * stored it. Label, Shown and Alert are the read side shared by all tests.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The lobby's own screens as the player reaches them: the hub, resource bar, player card, options,
// dialogs, the stage panel and stamina, the preparation panel and its shops, heroes, IAP and VIP.
public class ShopTests
{
	// Offline: the first start's choices made (Sam, the first tutorial closed), the lobby shown.
	static void Offline()
	{
		TestGame.Fresh(false);
		// The three clicks answer the first start's prompts in the order they appear. Offline the
		// wallet starts at 10,000,000 gold and gems, as later numbers show: 9999500 gold after a
		// 500 slot, 9999550 gems after a 450 shield.
		TestGame.Do("click PopPanelSelectFirstHero OnClickSam", "click PopPanelAlertMessage OnClick1", "click PopPanelTutorial OnClose");
	}

	// Online: the seeded tester (the server's state first set by seed) logged in, the lobby shown.
	static GameServer.Account LogIn(Action<GameServer.Account> seed = null)
	{
		TestGame.Fresh(true);
		// The tester is looked up before the login clicks, so that seed edits the record the login
		// will then read.
		GameServer.Account tester = TestGame.server.accounts.Find(a => a.id == 1);
		if (seed != null) seed(tester);
		// Two seconds of game time let the login replies arrive before the lobby is checked.
		TestGame.Do("click bmLogin", "type Login/inputAccount tester@fanta.test", "type Login/inputPassword tester1", "click Login/LoginButton", "wait 2");
		// This is the server's own record, so later asserts see what the server kept, not the
		// game's copy.
		return tester;
	}

	static string Label(string path)
	{
		UILabel label = TestGame.Find<UILabel>(path);
		// A disabled label counts as not shown: Label returns null, and an assert against text
		// fails instead of reading stale text.
		return label == null || !label.enabled ? null : label.text;
	}

	static bool Shown(string path)
	{
		return Player.Find(path) != null;
	}

	static string Alert()
	{
		// Reads the shared alert popup's text; the popup has to be open.
		return TestGame.Find<PopPanelAlertMessage>("PopPanelAlertMessage").labelContent.text;
	}

	// ---------------------------------------------------------------- the lobby and the common screens

	[Fact]
	public void TheLobbyButtonsOpenTheirPanels()
	{
		Offline();
		// The panel order matches the lobby buttons' index: button #i opens panels[i].
		string[] panels = { "PopPanelFriend", "PopPanelMission", "PopPanelPrepare", "PopPanelVIP", "PopPanelAnnouncement", "PopPanelReward", "PopPanelTutorial", "PopPanelOption" };
		for (int i = 0; i < panels.Length; i++)
		{
			TestGame.Do("click buttonEventListeners#" + i);
			Assert.True(Shown(panels[i]), panels[i]);
			// Each panel is closed before the next button is tapped, so only one is open when
			// Shown checks.
			TestGame.Do("click " + panels[i] + " OnClose");
		}
		// The ninth button quits the game instead of opening a panel.
		TestGame.Do("click buttonEventListeners#8");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheResourceBarShowsTheWalletAndOpensItsShops()
	{
		LogIn();
		// The seeded wallet at login: 5000 gold, 50 gems, 80 of 100 stamina; the other online
		// tests count from these numbers.
		Assert.Equal(new[] { "5000", "50", "80/100" }, new[] { Label("labelGold"), Label("labelGem"), Label("labelStrength") });
		TestGame.Do("click goGem");
		Assert.Equal("Handful of Gems", Label("ComIap#5/labelSub"));
		// The gem button opens the IAP shop at its gem rows (#5 on); the gold rows (#0 on) are not
		// there, unlike the gold offer in the last test.
		Assert.False(Shown("ComIap#0"));
		TestGame.Do("click PopPanelIap OnClose", "click goStrength");
		// A stamina purchase costs 10 gems; the stamina test below pays it, 50 → 40.
		Assert.Equal("10", Label("PopPanelStrengthShop(Clone)/bmPurchase/labelBtnPrice"));
	}

	[Fact]
	public void ThePlayerCardOpensTheOwnProfile()
	{
		LogIn();
		TestGame.Do("click Member");
		Assert.Equal("Tester", Label("PopPanelProfile(Clone)/labelNickName"));
		Assert.Equal("Lv 3", Label("PopPanelProfile(Clone)/labelRoleLv"));
		Assert.Equal("FS1", Label("PopPanelProfile(Clone)/labelInviteCode"));
	}

	[Fact]
	public void OptionsChangeThePasswordAndTheStoryToggle()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click buttonEventListeners#7", "type inputOrgPw tester1", "type inputNewPw secret22", "type inputVerifyPw secret22", "click buttonIntegrate", "wait 1");
		// After the correct old password the error label shows tip 4031, and the server keeps the
		// new password.
		Assert.Equal(MyTips.GetTip(4031), Label("labelError"));
		Assert.Equal("secret22", tester.password);
		TestGame.Do("type inputOrgPw wrong99", "click buttonIntegrate", "wait 1");
		// With a wrong old password the label shows tip 4032 instead.
		Assert.Equal(MyTips.GetTip(4032), Label("labelError"));
		TestGame.Do("click btnStory", "click PopPanelOption OnClose");
		Assert.False(GameOption.showStory);
	}

	[Fact]
	public void AnEliteLevelUpShowsThePopupBackInTheLobby()
	{
		Offline();
		// what a stage result leaves when the elite level rose
		CacheData.newMasterStage = 101002;
		MemberProfile.lv = 1;
		// The flags are set before the lobby scene loads, so its start finds them; four seconds
		// let the popup open.
		Application.LoadLevel("Scene_NewLobby");
		Engine.Run(4f);
		Assert.Equal("1", Label("PopPanelMasterLvUp(Clone)/labelMasterLv"));
		Assert.Equal("12", Label("labelNews#2"));
		Assert.Equal(101002, PopPanelStage.newMaster);
	}

	// ---------------------------------------------------------------- the stage panel and stamina

	[Fact]
	public void ASecondTapOnAStageShowsItsInfoAndTheEliteChoice()
	{
		Offline();
		// the current stage counts as tapped once already
		TestGame.Do("click Stage101001", "wait 1.5");
		Assert.Equal("Slimes block the road out of the village.", Label("labelSubStage"));
		Assert.Equal("5", Label("labelBtnStg"));
		Assert.Equal("Loot_1010", TestGame.Find<UISprite>("spriteMat#0").spriteName);
		Assert.False(Shown("goMat#1"));
		TestGame.Do("click colliderBtnMaster");
		// The stage button reads 5 for the normal stage and 10 once the elite choice is taken,
		// which also adds a second loot row.
		Assert.Equal("10", Label("labelBtnStg"));
		Assert.Equal("Loot_1001", TestGame.Find<UISprite>("spriteMat#1").spriteName);
		// the rankings: offline nothing is asked
		TestGame.Do("click cbWT");
		Assert.False(Shown("goStageInfo"));
		// Offline the ranking tab hides the stage info and leaves the grid with no rows.
		Assert.Empty(PopPanelStage.self.uiTop.uiGrid.GetComponentsInChildren<ComponentRankInfo>());
	}

	[Fact]
	public void OnlineTheStageShowsItsStarsEventAndRanking()
	{
		LogIn();
		// Online both taps are given before the panel shows the stage.
		TestGame.Do("click Stage101001", "click Stage101001");
		Assert.Equal(new[] { "star1", "star1", "star0" }, PopPanelStage.self.spriteStar.Select(s => s.spriteName).ToArray());
		Assert.Equal("Bonus loot, Bonus gold, Bonus hero EXP", Label("labelEventContent"));
		TestGame.Do("click cbWT", "wait 1");
		Assert.Equal("Alice", Label("uiGrid/Rank#00000001/labelName"));
		Assert.Equal("28000", Label("uiGrid/Rank#00000001/labelScore"));
	}

	[Fact]
	public void NotEnoughStaminaLeadsToTheStaminaShop()
	{
		GameServer.Account tester = LogIn(a => a.power = 3);
		TestGame.Do("click Stage101001", "click Stage101001", "click buttonStart");
		// Three stamina is too little to start: tip 7040 appears, and its OK leads to the stamina
		// shop.
		Assert.Equal(MyTips.GetTip(7040), Alert());
		TestGame.Do("click PopPanelAlertMessage OnClick1", "click bmPurchase", "wait 1");
		// Stamina 3 + 50 = 53 for 10 gems, 50 → 40, on screen and on the server alike.
		Assert.Equal("53/100", Label("labelStrength"));
		Assert.Equal("40", Label("labelGem"));
		Assert.Equal(53, tester.power);
		Assert.Equal(40, tester.diamond);
	}

	// Stamina comes back one point each recovery time: at login for the time gone by, then as it passes.
	[Fact]
	public void StaminaRegeneratesOverTime()
	{
		// the last point spent 122 s before the 125 s recovery time, and 2 points earlier
		LogIn(a => a.powerTime = DateTime.UtcNow.AddHours(8).AddSeconds(-372));
		// 372 s = 2 × 125 + 122: login credits two points (80 → 82), and the next falls due 3 s
		// later.
		Assert.Equal("82/100", Label("labelStrength"));
		// Polls for up to 50 × 100 ms = 5 s and stops as soon as strength reaches 83.
		for (int i = 0; i < 50 && MemberProfile.strength < 83; i++)
		{
			// The sleep lets wall-clock time pass; Engine.Run then lets the game update.
			System.Threading.Thread.Sleep(100);
			Engine.Run(0.1f);
		}
		Assert.Equal("83/100", Label("labelStrength"));
	}

	// ---------------------------------------------------------------- the preparation panel and its shops

	[Fact]
	public void TheWeaponShopUpgradesCraftsAndEquips()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click buttonEventListeners#2", "click btnWeaponA");
		Assert.Equal("Sam's Blaster", Label("PopPanelWeaponShop(Clone)/labelName"));
		Assert.Equal("+2", Label("PopPanelWeaponShop(Clone)/labelLv"));
		TestGame.Do("click goBtnMat");
		// Upgrading +2 to +3 costs 340 gold: 5000 → 4660.
		Assert.Equal("+3", Label("PopPanelWeaponShop(Clone)/labelLv"));
		Assert.Equal("4660", Label("labelGold"));
		// Switch to slot B, pick weapon 3030201, craft it straight away, equip it, close.
		TestGame.Do("click PopPanelWeaponShop OnClose", "click btnWeaponB", "click ComWeapon#3030201", "click goBtnDirect", "click goBtnEquip", "click PopPanelWeaponShop OnClose", "wait 1");
		// The direct craft costs 5 gems: 50 → 45.
		Assert.Equal("45", Label("labelGem"));
		Assert.Equal("wpm_3030201", TestGame.Find<UISprite>("spriteWeaponIcon#1").spriteName);
		// The server keeps 3 for the upgraded blaster, 0 for the crafted one, and both in the
		// first hero's two weapon slots.
		Assert.Equal(3, tester.weapons[3030101]);
		Assert.Equal(0, tester.weapons[3030201]);
		Assert.Equal(new[] { 3030101, 3030201 }, tester.heroes[0].weapons);
		Assert.Equal(new[] { 4660, 45 }, new[] { tester.money, tester.diamond });
	}

	[Fact]
	public void ThePropShopBuysAndEquipsItems()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click buttonEventListeners#2", "click btnManualItem");
		Assert.Equal("Decoy Sign", Label("PopPanelPropShop(Clone)/labelName"));
		Assert.Equal("3", Label("PopPanelPropShop(Clone)/labelCount"));
		// Purchase #0 buys the first prop with gold; props#01 selects the next one, which purchase
		// #1 buys with gems.
		TestGame.Do("click goBtnPurchase#0", "click props#01", "click goBtnPurchase#1");
		Assert.Equal("5", Label("PopPanelPropShop(Clone)/labelCount"));
		// Gold 5000 − 300 = 4700, the price CoreTests reads for prop 1000; gems 50 − 15 = 35.
		Assert.Equal(new[] { "4700", "35" }, new[] { Label("labelGold"), Label("labelGem") });
		// OnClickBack, not OnClose, returns to the preparation panel.
		TestGame.Do("click PopPanelPropShop OnClickBack", "wait 1");
		Assert.Equal("props_1002", TestGame.Find<UISprite>("spriteManualItemIcon").spriteName);
		Assert.Equal(4, tester.props.Find(p => p.id == 1000).amount);
		Assert.True(tester.props.Find(p => p.id == 1002).equip);
		Assert.Equal(new[] { 4700, 35 }, new[] { tester.money, tester.diamond });
	}

	[Fact]
	public void ATraitSlotIsBoughtLearnedAndTheTraitsReset()
	{
		Offline();
		TestGame.Do("click buttonEventListeners#2", "click comTraitSlot#0");
		// The first slot costs 500 gold: 10,000,000 → 9,999,500.
		Assert.Equal("500", Label("labelBtnPurchasePrice#0"));
		TestGame.Do("click btnPurchase1");
		Assert.Equal("9999500", Label("labelGold"));
		// Learning TraitCommon#01 fills slot 0 with trait 7004, the one CoreTests saves.
		TestGame.Do("click TraitCommon#01/goBtnLearn");
		Assert.Equal("trait_7004", TestGame.Find<UISprite>("comTraitSlot#0/spriteIcon").spriteName);
		Assert.Equal(7004, PlayerTrait.GetTraitUseIndex(6040001, TraitType.common, 1).trait);
		TestGame.Do("click bfiResetTrait");
		Assert.Equal("20", Label("labelBtnPurchasePrice"));
		// The reset costs 20 gems and only happens on the alert's OK: 10,000,000 → 9,999,980.
		TestGame.Do("click PopPanelAlertMessage OnClick1");
		Assert.Equal("9999980", Label("labelGem"));
		Assert.False(PlayerTrait.HaveTrait(PlayerTrait.GetList(TraitType.common, 6040001)));
		// With no trait left, slot 0 shows its add mark again.
		Assert.True(Shown("comTraitSlot#0/goAdd"));
	}

	// A common trait slot takes a touch from the hero's level its table gives (Sam's second slot: level 5).
	[Fact]
	public void ATraitSlotOpensAtItsHerosLevel()
	{
		LogIn();
		TestGame.Do("click buttonEventListeners#2");
		Assert.Equal(5, TableTraitOpen.GetData(6040001).openLv[1]);
		Assert.True(Shown("comTraitSlot#1/goLock"));
		// While locked, the slot shows its lock and its collider is off, so it takes no touch.
		Assert.False(TestGame.Find<BoxCollider>("comTraitSlot#1").enabled);
		MyCharacterInfo.current.lv[0] = 4;
		// The level is changed in place; UpdateTrait redraws the slots from it.
		PopPanelPrepare.self.UpdateTrait();
		Assert.False(Shown("comTraitSlot#1/goLock"));
		// Once open, the slot loses its lock and shows its new mark.
		Assert.True(Shown("comTraitSlot#1/goNew"));
	}

	[Fact]
	public void TheShieldIsBoughtFromThePreparationAndOfferedAfterADefeat()
	{
		Offline();
		TestGame.Do("click buttonEventListeners#2", "click btnShield", "click goBtnPurchase");
		// The shield costs 450 gems: 10,000,000 → 9,999,550.
		Assert.Equal("9999550", Label("labelGem"));
		Assert.Equal("MagicShieldOn", TestGame.Find<UISprite>("spriteShield").spriteName);
		// a defeat with another hero, back in the lobby: the offer for the current hero
		TestGame.Do("click btnHero", "click ComHero#01", "click goBtnPurchaseSelect", "click PopPanelPrepare OnClose");
		// The flag is set as a defeat leaves it, then the lobby is reloaded so its start finds it.
		CacheData.show_shieldshop = true;
		Application.LoadLevel("Scene_NewLobby");
		Engine.Run(4f);
		Assert.Equal(MyTips.GetTip(5043), Label("PopPanelShieldShop2(Clone)/labelDesc"));
		TestGame.Do("click PopPanelShieldShop2(Clone)/btnPurchase");
		// The offer costs another 450 gems, 9,999,550 → 9,999,100, and marks hero 6030001 as
		// shielded.
		Assert.Equal("9999100", Label("labelGem"));
		Assert.True(MyCharacterInfo.GetData(6030001).purchasedShield);
	}

	// ---------------------------------------------------------------- heroes

	[Fact]
	public void TheHeroShopBuysAndEquipsAHero()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click buttonEventListeners#2", "click btnHero", "click ComHero#02");
		Assert.Equal("Mira", Label("PopPanelHeroShop(Clone)/labelName"));
		// Mira costs 3000 gold.
		Assert.Equal("3000", Label("label_btn_gold"));
		TestGame.Do("click goBtnPurchaseSelect");
		Assert.Equal("2000", Label("labelGold"));
		// The first tap bought Mira (5000 → 2000); the second selects her as the current hero.
		TestGame.Do("click goBtnPurchaseSelect", "wait 1");
		Assert.Equal("Mira", Label("PopPanelPrepare(Clone)/labelHeroName"));
		Assert.Equal(6040002, MemberProfile.useCharacter);
		Assert.Contains(tester.heroes, h => h.id == 6040002);
		Assert.Equal(2000, tester.money);
	}

	[Fact]
	public void TheSkillIsUpgradedAndTheUniqueWeaponShown()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click buttonEventListeners#2", "click btnSkill");
		Assert.Equal("Power Shot", Label("PopPanelSkill(Clone)/labelSub"));
		Assert.Equal("100", Label("labelBtnPurchasePrice"));
		TestGame.Do("click bmPurchase");
		Assert.Equal("Lv2", Label("PopPanelSkill(Clone)/labelLv"));
		// The skill's next level costs 100 gold (5000 → 4900), and both the skill popup and the
		// preparation panel show Lv2.
		Assert.Equal("Lv2", Label("PopPanelPrepare(Clone)/labelSkillLv"));
		// The unique weapon and trait popups open from the hero shop's More view.
		TestGame.Do("click PopPanelSkill OnClose", "wait 1", "click btnHero", "click btnMore", "click btnWeapon");
		Assert.Equal("Sam's Blaster", Label("PopPanelUniqueWeapon(Clone)/labelName"));
		Assert.Equal("+2", Label("PopPanelUniqueWeapon(Clone)/labelLv"));
		TestGame.Do("click PopPanelUniqueWeapon OnClose", "click btnTrait1");
		Assert.Equal("Magnet", Label("PopPanelUniqueTrait(Clone)/labelName"));
		Assert.Equal(2, tester.heroes[0].skill);
		Assert.Equal(4900, tester.money);
	}

	// ---------------------------------------------------------------- IAP and VIP

	[Fact]
	public void AnIapPurchaseTheStoreLeavesUnpaidCreditsNothing()
	{
		GameServer.Account tester = LogIn();
		// No store transaction is completed, so gems stay at 50 and the loading circle is closed
		// again.
		TestGame.Do("click goGem", "click ComIap#5", "wait 1");
		Assert.Equal("50", Label("labelGem"));
		Assert.Equal(50, tester.diamond);
		Assert.False(Shown("LoadingCircle"));
	}

	[Fact]
	public void APaidIapIsCheckedByTheServerThenCredited()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click goGem", "click ComIap#6");
		// The test completes the store's transaction: a JSON receipt, then "$" and its signature,
		// for the server to check.
		InAppPurchasePlugin.CompleteTransactionForTest("fs.gem.2", 1, "{\"productId\":\"fs.gem.2\"}$signature");
		Engine.Run(1f);
		// Only after the server's check are the gems credited: 50 + 33 = 83.
		Assert.Equal("83", Label("labelGem"));
		Assert.Equal(83, tester.diamond);
		Assert.True(MemberProfile.purchased && tester.boughtIap);
	}

	[Fact]
	public void AVipTierIsBoughtWithGemsAndItsPerkShows()
	{
		GameServer.Account tester = LogIn();
		// Button #3 opens VIP; the first card on tab #1 costs 30 gems: 50 → 20.
		TestGame.Do("click buttonEventListeners#3", "click cbType#1", "click card#0/goBtnPurchase");
		Assert.Equal("20", Label("labelGem"));
		Assert.Equal(MyTips.GetTip(1060), Label("card#0/labelPurchased"));
		// With the first tier bought, the next card offers its tier for 60 gems.
		Assert.Equal("60", Label("card#1/goBtnPurchase/labelBtnPrice"));
		TestGame.Do("click PopPanelVIP OnClose", "wait 1", "click Member");
		Assert.Equal("10%", Label("labelExpBonus"));
		// The server keeps the VIP tiers as the string "010".
		Assert.Equal("010", tester.vip);
		Assert.Equal(20, tester.diamond);
	}

	// The seeded sale (a timed activity from the server) lowers the price shown and paid, and shows the IAP bonus.
	[Fact]
	public void ASaleLowersThePriceShownAndPaid()
	{
		GameServer.Account tester = LogIn();
		TestGame.Do("click buttonEventListeners#2", "click btnManualItem", "click props#01");
		// The first prop's 500 gold is halved to 250 during the sale.
		Assert.Equal(new[] { "500", "250" }, new[] { Label("label_sale_org_price#0"), Label("label_sale_price#0") });
		TestGame.Do("click goBtnPurchase#0", "click PopPanelPropShop OnClickBack", "click btnHero", "click ComHero#03");
		Assert.Equal("15", Label("label_btn_sale_gold"));
		TestGame.Do("click goBtnPurchaseSelect", "click PopPanelHeroShop OnClose", "click PopPanelPrepare OnClose", "click goGem");
		// Gold 5000 − 250 = 4750 from the prop, gems 50 − 15 = 35 from the hero's sale price.
		Assert.Equal(new[] { "4750", "35" }, new[] { Label("labelGold"), Label("labelGem") });
		Assert.Equal(new[] { 4750, 35 }, new[] { tester.money, tester.diamond });
		// The sale also adds its bonus to the IAP row's content.
		Assert.Equal("320 Gems + 100", Label("ComIap#9/label_content"));
	}

	// Short of gold, a purchase is refused and the IAP shop offered at its gold page.
	[Fact]
	public void NotEnoughGoldIsRefusedAndTheGoldShopOffered()
	{
		// 2999 gold is one short of Mira's 3000.
		LogIn(a => a.money = 2999);
		TestGame.Do("click buttonEventListeners#2", "click btnHero", "click ComHero#02", "click goBtnPurchaseSelect");
		Assert.Equal(MyTips.GetTip(7038), Alert());
		Assert.Equal("2999", Label("labelGold"));
		// The refused purchase leaves her state at 1, as before the tap, and the gold untouched.
		Assert.Equal(1, MyCharacterInfo.GetData(6040002).state);
		TestGame.Do("click PopPanelAlertMessage OnClick1");
		Assert.True(Shown("ComIap#0"));
		// The alert's OK opens the IAP shop at its gold rows instead of the gem rows.
		Assert.False(Shown("ComIap#5"));
	}
}
