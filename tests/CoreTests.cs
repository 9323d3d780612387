using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// The game's core classes: the text tables, the save file and its checks, the asset bundles.
public class CoreTests
{
	// Every table GameInitial.ReadTxt reads loads from the shipped data, a row with its columns in place, also on
	// a device that writes its decimals with a comma.
	[Fact]
	public void EveryTableTheStartReadsLoadsWithItsColumnsInPlace()
	{
		TestGame.Reset();
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		MyGameSetting.Init();
		new GameObject("GameInitial").AddComponent<GameInitial>().ReadTxt();

		Assert.NotEqual(string.Empty, MyTips.GetTip(27));
		WEAPONINFO wpn = WEAPONINFO.GetData(3030151);
		Assert.Equal("wpb", wpn.atlasName);
		Assert.Equal(1, wpn.profession);
		Assert.Equal(1, TableCharacterStoryLine.datas[0].listLine[0]);
		Assert.Equal(200, TableCharacterUp.GetData(2));
		Assert.Equal(14, MemberUpTable.GetData(2).friend);
		TableCharacter jenny = TableCharacter.GetData(6030001);
		Assert.Equal(3030151, jenny.idWeapon);
		Assert.Equal(1.5f, jenny.criticalDamage);
		Assert.Equal(101001, jenny.openStage);
		TableCommodity props = TableCommodity.GetData(1000);
		Assert.Equal(new[] { 300, 10 }, new[] { props.price[0], props.price[1] });
		Assert.Equal(10.0f, TableItem.GetData(1000).cd);
		TableStageSetting stage = TableStageSetting.GetData(101002);
		Assert.Equal(new[] { 320, 220, 120 }, new[] { stage.needScores[2], stage.needScores[1], stage.needScores[0] });
		Assert.Equal(150, stage.masterExp);
		Assert.Equal("Forest Path", TableStageDescription.GetData(101002).strSub);
		Assert.Equal("Jenny", TableCharacterDescription.GetData(6030001).characterName);
		Assert.Equal("Grenade", TableCommodityDescription.GetData(1002).name);
		Assert.Equal(500, TableWeaponCraft.GetData(3030201).gold);
		Assert.Equal(400, TableWeaponUpgrade.GetData(1, 2).gold);
		Assert.Equal("Sam's Blaster", TableWeaponTranslate.GetData(3030101).name);
		Assert.Equal("Iron Ore", TableMaterialTranslate.GetData(10100));
		Assert.Equal(5, TableTraitOpen.GetData(6040001).openLv[1]);
		Assert.Equal(new[] { 10f, 20f }, TableTraitDetail.GetData(7001).value);
		Assert.Equal("Vigor", TableTraitTranslate.GetData(7001).name);
		Assert.Equal(new[] { 1, 2 }, TableTraitPrice.GetData(1).purchaseType);
		Assert.Equal(101002, TableTutorial.GetData(7).triggerStage);
		Assert.Equal("Pouch of Gold", TableIapTranslate.GetData(0).sub);
		Assert.Equal(5.0f, ROLEINFO.GetData(6040001).speed_move);
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
	}

	// Gold, gems, heroes, traits and materials come back from a save; a copy changed by hand is refused: the coded pair of
	// gold no longer matches, the traits' MD5 check no longer matches.
	[Fact]
	public void TheSaveKeepsWhatWasSavedAndRefusesATamperedCopy()
	{
		TestGame.Reset();
		SaveLoad.Init();
		MemberProfile.gold = 1234;
		MemberProfile.gem = 56;
		MyCharacterInfo.Add(6030001, 2, new int[] { 7, 0, 0 }, new int[] { 30, 0, 0 }, new int[] { 3030151, 0 });
		PlayerTrait.Restore(6030001, TraitType.common, 1, 7004, 0);
		MemberProfile.AddMaterial(10100, 3);
		GameSaveLoad.SaveGold();
		GameSaveLoad.SaveGem();
		GameSaveLoad.SaveCharacterInfo();
		GameSaveLoad.SaveTrait();
		GameSaveLoad.SaveMaterial();
		PlayerPrefs.Save();

		Load();
		Assert.Equal(1234, MemberProfile.gold);
		Assert.Equal(56, MemberProfile.gem);
		Assert.Equal(3030151, MyCharacterInfo.GetData(6030001).equipWeapon[0]);
		Assert.Equal(7004, PlayerTrait.GetTraitUseIndex(6030001, TraitType.common, 1).trait);
		Assert.Equal(3, MemberProfile.GetMaterialQuantity(10100));

		PlayerPrefs.SetInt("2", 999999);
		PlayerPrefs.SetString("60", PlayerPrefs.GetString("60").Replace("7004", "7001"));
		PlayerPrefs.Save();
		Load();
		Assert.Equal(0, MemberProfile.gold);
		Assert.Equal(56, MemberProfile.gem);
		Assert.Null(PlayerTrait.GetList(TraitType.common, 6030001));
	}

	static void Load()
	{
		TestGame.Reset(true);
		SaveLoad.Init();
		GameSaveLoad.LoadGold();
		GameSaveLoad.LoadGem();
		GameSaveLoad.LoadCharacterInfo();
		GameSaveLoad.LoadTrait();
		GameSaveLoad.LoadMaterial();
	}

	// A bundle kept from a pack loads with its dependency, and unloading it lets the dependency go too.
	[Fact]
	public void ABundleLoadsWithItsDependencies()
	{
		TestGame.Reset();
		MyAssetBundle.TransformAssetToByte(Text("ui_Common_popppanelbg", "PopPanelBg"));
		MyAssetBundle.TransformAssetToByte(Text("atlas_menu", "menu"));
		AssetBundle dependency = MyAssetBundle.FetchAB("atlas_menu");

		GameObject prefab = MyAssetBundle.LoadUseBytes<GameObject>("ui_Common_popppanelbg", new[] { "atlas_menu" });
		Assert.Equal("PopPanelBg", prefab.name);
		Assert.NotNull(dependency.Load("menu"));

		MyAssetBundle.UnLoadAsset("ui_Common_popppanelbg", new[] { "atlas_menu" }, true);
		Assert.Null(dependency.Load("menu"));
	}

	static TextAsset Text(string name, string text)
	{
		AssetBundle pack = AssetBundle.CreateFromMemoryImmediate(System.Text.Encoding.UTF8.GetBytes(name + "=" + text));
		return (TextAsset)pack.LoadAll()[0];
	}
}
