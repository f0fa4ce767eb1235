// The village's power-ups, level-ups, hero book, guardians, missions, pop-ups and settings, through the host's commands.
using System.Linq;
using UnityEngine;
using Xunit;

public class VillagePanelTests
{
	/// <summary>
	/// Set by Village and read by the helpers; xUnit makes a new class instance for each test, so
	/// no test sees another's game.
	/// </summary>
	GameRun game;

	/// <summary>
	/// Writes the save only when pairs are given, then runs 0.5 s; returns the game so the test can
	/// dispose it with using.
	/// </summary>
	GameRun Village(params (string, int)[] prefs)
	{
		game = new GameRun("Village");
		if (prefs.Length > 0) game.Save(prefs);
		Run("wait 0.5");
		return game;
	}

	string Run(string command) { return game.Run(command); }

	string Pref(string key) { return game.Run("pref " + key); }

	void Nav(string method) { game.Run("click NavigationManager " + method); }

	/// <summary>
	/// Keeps the show text before " tag=" and checks that it ends in " active"; the leading space
	/// stops "inactive" from matching.
	/// </summary>
	bool On(string obj) { return game.Run("show " + obj).Split(" tag=")[0].EndsWith(" active"); }

	void Has(string obj, string text) { Assert.Contains(text, game.Run("show " + obj)); }

	[Fact]
	public void BuyingTheWeaponTakesGoldAndRaisesHeroAttack()
	{
		// Two buys take 200 gold: 1000 → 800.
		using var run = Village(("SavedGold", 1000));
		Nav("PowerUpPopOpen");
		Run("click PowerUp_weapon PurchseItem");
		Run("click PowerUp_weapon PurchseItem");
		Assert.Equal("2", Pref("powerup_weapon"));
		Assert.Equal("800", Pref("SavedGold"));
		// Weapon level 2 shows 10 and costs 140 next, and LevelUp1's attack reads 12.
		Has("PowerUp_weapon/nowNumLabel", "\"10\"");
		Has("PowerUp_weapon/upgradeCostLabel", "\"140\"");
		Nav("LevelupPopOpen");
		Has("LevelUp1/statAttackLabel", "\"12\"");
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RubyCostIsLinearMaximumHidesTheButtonNoMoneyNoBuy()
	{
		using var run = Village(("powerup_gold", 3), ("powerup_armor", 3), ("powerup_boot", 15), ("SavedRuby", 1000));
		Nav("PowerUpPopOpen");
		// At level 3 the gold power-up costs 140 and the armor 220.
		Has("PowerUp_gold/upgradeCostLabel", "\"140\"");
		Has("PowerUp_armor/upgradeCostLabel", "\"220\"");
		// The gold power-up is paid in rubies: 1000 − 140 = 860, and its power now reads 40.
		Run("click PowerUp_gold PurchseItem");
		Assert.Equal("860", Pref("SavedRuby"));
		Assert.Equal(40, HeroInfoManager.Instance.powerUpNowNum_Gold);
		// Boots at 15 are at the maximum: the max info shows and the buy button hides.
		Assert.True(On("PowerUp_boot/maxLevelInfo"));
		Assert.False(On("PowerUp_boot/purchaseBtObject"));
		// SavedGold is set to 219 in the save and CoinManager.Reset runs before the next buy.
		StatController.instance.SetPrefs("SavedGold", 219);
		CoinManager.Instance.Reset();
		// Armor's 220 is one more than 219 gold, so nothing is bought.
		Run("click PowerUp_armor PurchseItem");
		Assert.Equal("3", Pref("powerup_armor"));
		Assert.Equal("219", Pref("SavedGold"));
	}

	[Fact]
	public void LevelUpTakesTheGoldPriceAndUnownedHeroesShowBlank()
	{
		using var run = Village(("SavedGold", 1000));
		Nav("LevelupPopOpen");
		// The first level-up costs 50 gold; after it the hero is level 2, gold is 950 and the next
		// price is 54.
		Has("LevelUp1/pointForPurchaseLabel", "\"50\"");
		Run("click LevelUp1 LevelUpAction");
		Assert.Equal("2", Pref("UpgradeLevelHero1"));
		Assert.Equal("950", Pref("SavedGold"));
		Has("LevelUp1/pointForPurchaseLabel", "\"54\"");
		// Hero 2 isn't owned: blank sprite and no level-up button.
		Has("LevelUp2/heroSprite", "\"hero_blank\"");
		Assert.False(On("LevelUp2/btLevelUp"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FromLevel150RubiesByIdBandAt200NoButton()
	{
		// Hero 1 at 200, hero 11 at 150, hero 12 at 149, types up to 12 reached, and plenty of
		// both coins.
		using var run = Village(("ClearHeroLevel", 12), ("UpgradeLevelHero1", 200), ("UpgradeLevelHero11", 150), ("UpgradeLevelHero12", 149),
			("SavedRuby", 1000), ("SavedGold", 1000000));
		Nav("LevelupPopOpen");
		Assert.False(On("LevelUp1/btLevelUp"));
		// At 150 the price is in rubies: 1000 − 17 = 983, and hero 11 goes to 151.
		Has("LevelUp11/pointSprite", "\"icon_small_ruby\"");
		Run("click LevelUp11 LevelUpAction");
		Assert.Equal("151", Pref("UpgradeLevelHero11"));
		Assert.Equal("983", Pref("SavedRuby"));
		// At 149 the price is still gold: 580 + 148 × 23 × 149 = 507,776, leaving 492,224. At 150
		// hero 12 then shows 17 as well.
		Run("click LevelUp12 LevelUpAction");
		Assert.Equal("150", Pref("UpgradeLevelHero12"));
		Assert.Equal(1000000 - (580 + 148 * 23 * 149), (int)CoinManager.Instance.Coins);
		Has("LevelUp12/pointForPurchaseLabel", "\"17\"");
	}

	[Fact]
	public void HeroBookDetailEvolutionSwitchRemoveAndClose()
	{
		using var run = Village();
		Nav("HeroBookPopOpen");
		// Hero 2 isn't owned, so its card opens no detail.
		Run("tap HeroBook2");
		Assert.False(On("HeroDetailView"));
		Run("tap HeroBook1");
		// Hero 1 at level 1 shows attack 11, energy 55 and speed 0.995.
		Has("HeroDetailView/heroAttackLabel", "\"11\"");
		Has("HeroDetailView/heroEnergyLabel", "\"55\"");
		Has("HeroDetailView/heroSpeedLabel", "\"0.995\"");
		Has("HeroDetailView/heroLevelLabel", "\"1\"");
		// DontEvoHeroOn saves DontEvoHero1 as 1 and shows dontEvoBt; DontEvoHeroOff brings back
		// doEvoBt.
		Run("click HeroDetailView DontEvoHeroOn");
		Assert.Equal("1", Pref("DontEvoHero1"));
		Assert.True(On("dontEvoBt"));
		Run("click HeroDetailView DontEvoHeroOff");
		Assert.True(On("doEvoBt"));
		// Two removes leave one hero1, both in town and in LevelHero1, out of the default two.
		Run("click HeroDetailView RemoveHeroAction");
		Run("click HeroDetailView RemoveHeroAction");
		Assert.Equal("1", Run("count hero1"));
		Assert.Equal("1", Pref("LevelHero1"));
		// The background effect exists while the detail is open; CloseDetail removes it and shows
		// the thumbnail list again.
		Assert.Equal("1", Run("count CallBgEffect"));
		Run("click Pop_HeroBook CloseDetail");
		Assert.True(On("heroThumbList"));
		Assert.False(On("HeroDetailView"));
		Assert.Equal("0", Run("count CallBgEffect"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RemoveTakesTheViewedTypeAndHidesItsButtonAtNone()
	{
		using var run = Village(("ClearHeroLevel", 2), ("LevelHero1", 1), ("LevelHero2", 1), ("UpgradeLevelHero2", 1));
		Nav("HeroBookPopOpen");
		Run("tap HeroBook2");
		// Viewing hero 2, remove takes its only hero: LevelHero2 becomes 0, no hero2 is left,
		// hero1 is untouched and the remove button hides.
		Run("click HeroDetailView RemoveHeroAction");
		Assert.Equal("0", Pref("LevelHero2"));
		Assert.Equal("0", Run("count hero2"));
		Assert.Equal("1", Run("count hero1"));
		Assert.False(On("removeHeroBt"));
	}

	[Fact]
	public void GuardianCallTakes200RubiesRaisesOneAndShowsItBig()
	{
		using var run = Village(("SavedRuby", 1000));
		Nav("GuardianPopOpen");
		// The confirmation opens first; ClickCallButton closes it and makes the call.
		Run("click Pop_Guardian PurchaseCheckPopupOpen");
		Assert.True(On("messageGuardian"));
		Run("click Pop_Guardian ClickCallButton");
		Assert.False(On("messageGuardian"));
		// Exactly one of guardians 1–5 must now be at level 1, since Single throws otherwise.
		int n = Enumerable.Range(1, 5).Single(i => Pref("guardian_" + i) == "1");
		// The call costs 200 rubies: 1000 → 800.
		Assert.Equal("800", Pref("SavedRuby"));
		Assert.Equal("1", Run("count CallBgEffect"));
		Has("detailGuardianName", "guardianName" + n);
		// 0.8 s later the big guardian shows. Closing the detail removes it, tapping the
		// guardian's card brings it back, and closing the pop-up removes it again.
		Run("wait 0.8");
		Assert.Equal("1", Run("count big_guardian"));
		Has("Guardian" + n + "/guardianSprite", "\"guardian_img" + n + "\"");
		Run("click Pop_Guardian DetailPopUpClose");
		Assert.Equal("0", Run("count big_guardian"));
		Run("tap Guardian" + n);
		Assert.Equal("1", Run("count big_guardian"));
		Nav("GuardianPopClose");
		Assert.Equal("0", Run("count big_guardian"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OnlyGuardiansBelowMaxRiseNoneWithoutRubiesOrRoom()
	{
		using var run = Village(("guardian_1", 10), ("guardian_2", 10), ("guardian_3", 9), ("guardian_4", 10), ("guardian_5", 10), ("SavedRuby", 1000));
		Nav("GuardianPopOpen");
		// Guardian 3, the only one below 10, rises from 9 to 10 in the save and in
		// HeroInfoManager.
		Run("click Pop_Guardian ClickCallButton");
		Assert.Equal("10", Pref("guardian_3"));
		Assert.Equal(10, HeroInfoManager.Instance.guardianNowNum_3);
		// With all at 10 the confirmation won't open and a call spends nothing.
		Run("click Pop_Guardian PurchaseCheckPopupOpen");
		Assert.False(On("messageGuardian"));
		Run("click Pop_Guardian ClickCallButton");
		Assert.Equal("800", Pref("SavedRuby"));
		// Guardian 1 has room again after the refresh, but 199 rubies is one short of 200, so the
		// confirmation stays shut.
		StatController.instance.SetPrefs("guardian_1", 1);
		GameObject.Find("GuardianManager").GetComponent<GuardianManager>().RefreshGuardianData();
		StatController.instance.SetPrefs("SavedRuby", 199);
		CoinManager.Instance.Reset();
		Run("click Pop_Guardian PurchaseCheckPopupOpen");
		Assert.False(On("messageGuardian"));
	}

	[Fact]
	public void MissionRewardShowsAtMaxPaysAndRaisesIt()
	{
		using var run = Village(("bossKillNowAchiv", 1));
		Nav("MissionPopOpen");
		// One summon shows 1 / 50 and the slider reads 1/50 = 0.02.
		Run("click HeroSpawnManager HeroSpawnAction");
		Has("Mission_spawn/missionCounter", "\"1 / 50\"");
		Has("Mission_spawn/missionSlider", "value=0.02");
		Assert.True(On("Mission_bossKill/bt_rewardOn"));
		Assert.False(On("Mission_bossKill/bt_rewardOff"));
		// The reward pays 20 rubies and raises the goal to 51, so the counter shows 1 / 51 and the
		// button goes off.
		Run("click Mission_bossKill GetAchiveReward");
		Assert.Equal("20", Pref("SavedRuby"));
		Assert.Equal("51", Pref("bossKillMaxAchiv"));
		Has("Mission_bossKill/missionCounter", "\"1 / 51\"");
		Assert.False(On("Mission_bossKill/bt_rewardOn"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PackageTapOpensEscapeClosesAllThenAsksToExit()
	{
		using var run = Village();
		// The package pop-up shows at once, and its list 0.4 s later.
		Run("tap PackageLauncher");
		Assert.True(On("popUpPackage"));
		Run("wait 0.4");
		Assert.True(On("listPackage"));
		// The first escape closes the pop-up and frees hero touch; the second opens the exit
		// prompt, and while that is open a package tap does nothing.
		Run("key escape");
		Assert.False(On("popUpPackage"));
		Assert.False(HeroInfoManager.Instance.dontTouchHeroes);
		Run("key escape");
		Assert.True(On("ClosePopup"));
		Run("tap PackageLauncher");
		Assert.False(On("popUpPackage"));
		// The review and both banner calls log three OpenURL calls to Google Play; the last two
		// log the leaderboard and achievements UI calls.
		foreach (var go in new[] { "GoReview", "GoBanner1", "GoBanner2", "OpenGPGSLeaderBoard", "OpenGPGSAchievement" }) Nav(go);
		Assert.Equal(3, game.Log.Count(l => l.StartsWith("OpenURL https://play.google.com/")));
		Assert.True(game.Log.Contains("ShowLeaderBoardsUI") && game.Log.Contains("ShowAchievementsUI"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EachPopUpSetsAndClearsItsFlagsAndPointBar()
	{
		using var run = Village();
		var nav = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		// Each entry opens and closes a pop-up by name; the point bar shows for all but the hero
		// book and the package.
		foreach (var (name, pop, bar) in new[] { ("Levelup", "popUpLevelUp", true), ("PowerUp", "popUpPowerUp", true), ("Guardian", "Pop_Guardian", true),
			("HeroBook", "Pop_HeroBook", false), ("Mission", "popUpMission", true), ("Setting", "popUpSetting", true), ("Package", "popUpPackage", false) })
		{
			Nav(name + "PopOpen");
			Assert.True(On(pop) && nav.checkPopupOpened && nav.PointViewTop.activeSelf == bar, name);
			Nav(name + "PopClose");
			Assert.False(On(pop) || nav.checkPopupOpened || HeroInfoManager.Instance.dontTouchHeroes || nav.PointViewTop.activeSelf, name);
		}
		// The guardian detail opens and closes inside the guardian pop-up, and the open flag stays
		// set.
		Nav("GuardianPopOpen");
		Nav("DetailGuardianPopOpen");
		Nav("DetailGuardianPopClose");
		Assert.True(nav.checkPopupOpened && !nav.detailGuardian.activeSelf);
	}

	[Fact]
	public void TutorialStepsEndItAndAdClearMovesTheBottomOnce()
	{
		using var run = Village();
		// At 2.1 s the tutorial shows; step 1 brings the second image, and step 2 ends it and
		// saves TutorialVillage as 1.
		Run("wait 1.6");
		Nav("TutorialStep1");
		Assert.True(On("tuto2Img"));
		Nav("TutorialStep2");
		Assert.False(On("tutorialObject"));
		Assert.Equal("1", Pref("TutorialVillage"));
		// Pressed twice, it sets AdmobCheck to off, hides the banner and puts the bottom UI at
		// −65.
		Nav("PurchaseItemForAdmobClear");
		Nav("PurchaseItemForAdmobClear");
		Run("wait 1");
		Assert.Equal("off", Pref("AdmobCheck"));
		Assert.Contains("UM_AdManager.HideBanner", game.Log);
		Assert.Equal(-65f, GameObject.Find("bottomUiObject").transform.localPosition.y, 2);
		// The log is cleared so only the restart's calls count: no tutorial, no ShowBanner, and
		// the bottom UI still at −65.
		game.Log.Clear();
		game.Restart("Village");
		Run("wait 2.1");
		Assert.False(On("tutorialObject"));
		Assert.DoesNotContain("UM_AdManager.ShowBanner", game.Log);
		Assert.Equal(-65f, GameObject.Find("bottomUiObject").transform.localPosition.y, 2);
	}

	[Fact]
	public void PackageForcedAtCountFiveReviewOnceWithSixTypes()
	{
		using var run = Village(("PackageOpenCount", 5), ("ClearHeroLevel", 6));
		// The saved 5 reads 7 once the scene has started.
		Assert.Equal("7", Pref("PackageOpenCount"));
		// At this count the package pop-up opens by itself within 4.5 s.
		Run("wait 4.5");
		Assert.True(On("popUpPackage"));
		// With time sped up the review pop-up appears, since six hero types are reached, and
		// reviewRequestCheck is saved as 1.
		Time.timeScale = 100;
		Run("wait 5");
		Assert.True(On("reviewPopObject"));
		Assert.Equal("1", Pref("reviewRequestCheck"));
		Nav("GoReview");
		Assert.False(On("reviewPopObject"));
		// After a restart neither pop-up comes back.
		game.Restart("Village");
		Time.timeScale = 100;
		Run("wait 5.1");
		Assert.False(On("popUpPackage"));
		Assert.False(On("reviewPopObject"));
	}

	[Fact]
	public void SettingsMuteUnmuteAndReplayTheTutorial()
	{
		using var run = Village();
		Nav("SettingPopOpen");
		Assert.True(On("popUpSetting"));
		var source = GameObject.Find("SoundManager").GetComponent<AudioSource>();
		Has("soundMuteLabel", "\"ON\"");
		Assert.False(source.mute);
		// Muting saves MutePreference 1 and SoundToggle 0, shows OFF with the grey button and
		// mutes the source; a second tap undoes all of it.
		Run("tap SoundMuteButton");
		Assert.Equal("1", Pref("MutePreference"));
		Assert.Equal("0", Pref("SoundToggle"));
		Has("soundMuteLabel", "\"OFF\"");
		Has("soundMuteButtion", "\"bt_gray_small2\"");
		Assert.True(source.mute);
		Run("tap SoundMuteButton");
		Assert.Equal("0", Pref("MutePreference"));
		Has("soundMuteLabel", "\"ON\"");
		Assert.False(source.mute);
		// Replaying the tutorial closes the settings and shows the tutorial.
		Nav("TutorialPlaySetting");
		Assert.False(On("popUpSetting"));
		Assert.True(On("tutorialObject"));
		Assert.Empty(Engine.Errors);
	}
}
