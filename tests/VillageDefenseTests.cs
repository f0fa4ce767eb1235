/*
 * Runs the village with chosen save values and checks several features: rare heroes in town and in
 * their pop-up, bosses called with rubies or by the countdown, the rewards and coin events a clear
 * brings, and a guardian that weakens bosses. Village writes the save and then runs the scene
 * briefly, so each test starts from its own values. Bar reads a live boss's energy bar, and the
 * fight tests compare it before and after hits.
 */
using UnityEngine;
using Xunit;

public class VillageDefenseTests
{
	/// <summary>A village game whose save holds the given values.</summary>
	static GameRun Village(params (string, int)[] prefs)
	{
		var game = new GameRun("Village");
		game.Save(prefs);
		game.Run("wait 0.1");
		return game;
	}

	/// <summary>
	/// Reads the tk2dUIProgressBar on the boss object's bossEnergybar child; 1 is full, and lower
	/// values mean energy lost.
	/// </summary>
	static float Bar(string boss) { return GameObject.Find(boss + "/bossEnergybar").GetComponent<tk2dUIProgressBar>().Value; }

	[Fact]
	public void J12_OwnedRareHeroesStandInTownAndShowTheirDetail()
	{
		// Rare heroes 1 and 5 are owned, so two stand in town, at x −3.4 and −1.9 in that order.
		using var game = Village(("LevelRareHero1", 100), ("LevelRareHero5", 3));
		Assert.Equal("2", game.Run("count rarehero_intown"));
		Assert.Equal(new Vector3(-3.4f, 2.2f, 2.2f), GameObject.Find("rareHero1(Clone)").transform.position);
		Assert.Equal(new Vector3(-1.9f, 2.2f, 2.2f), GameObject.Find("rareHero5(Clone)").transform.position);
		var info = HeroInfoManager.Instance;
		// Level 100 gives attack 440 and energy 2200, five times the attack; level 3 gives 104 and
		// 520, again five times.
		Assert.Equal((100, 440, 2200, 0.2f), (info.rareHeroLevelNum[0], info.rareHeroAttackNum[0], info.rareHeroEnergyNum[0], info.rareHeroSpeedNum[0]));
		Assert.Equal((3, 104, 520), (info.rareHeroLevelNum[4], info.rareHeroAttackNum[4], info.rareHeroEnergyNum[4]));
		Assert.Equal(0.67f, info.rareHeroSpeedNum[4], 4);

		game.Run("click NavigationManager RareHeroPopOpen");
		Assert.Contains("text=\"100\"", game.Run("show RareHero1/rareHeroLevelLabel"));
		Assert.Contains("bt_detail_enable active", game.Run("show RareHero5/bt_detail_enable"));
		// Unowned rare hero 2 gets no detail button and shows the nhero2_2 sprite.
		Assert.Contains("bt_detail_enable inactive", game.Run("show RareHero2/bt_detail_enable"));
		Assert.Contains("spriteName=\"nhero2_2\"", game.Run("show RareHero2/rareHeroSprite"));
		// Opening a detail hides the list, and closing the detail brings the list back.
		game.Run("click RareHero5 DetailViewAction");
		Assert.Contains("rareHeroList inactive", game.Run("show rareHeroList"));
		Assert.Contains("spriteName=\"nhero5\"", game.Run("show rareHeroDetail/detailHeroSprite"));
		Assert.Contains("text=\"3\"", game.Run("show rareHeroDetail/detailHeroLevelLabel"));
		game.Run("click RareHeroPopUp DetailViewPopUpClose");
		Assert.Contains("rareHeroList active", game.Run("show rareHeroList"));
		Assert.Contains("rareHeroDetail inactive", game.Run("show rareHeroDetail"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FourOrMoreRareHeroesShowTheThreeSavedPicks()
	{
		// Four are owned, so the town shows only the three saved picks.
		using var game = Village(("LevelRareHero1", 1), ("LevelRareHero2", 1), ("LevelRareHero3", 1), ("LevelRareHero4", 1),
			("RandomRareHero1", 2), ("RandomRareHero2", 4), ("RandomRareHero3", 3));
		Assert.Equal("3", game.Run("count rarehero_intown"));
		// The picks fill slots −3.4, −1.9 and −0.5 with heroes 4, 2 and 3; hero 1 stays out
		// although owned, and rareHeroGetAmount still counts 4.
		Assert.Equal(-3.4f, GameObject.Find("rareHero4(Clone)").transform.position.x);
		Assert.Equal(-1.9f, GameObject.Find("rareHero2(Clone)").transform.position.x);
		Assert.Equal(-0.5f, GameObject.Find("rareHero3(Clone)").transform.position.x);
		Assert.Null(GameObject.Find("rareHero1(Clone)"));
		Assert.Equal(4, HeroInfoManager.Instance.rareHeroGetAmount);
	}

	[Fact]
	public void J13_ABossCalledByRubyIsBeatenByTheHeroesAndPays()
	{
		using var game = Village(("LevelRareHero1", 100), ("SavedRuby", 100), ("SavedStone", 80));
		game.Run("click NavigationManager DefensePopOpen");
		// With this save Boss1 can be called, while Boss2 is greyed out with no call button.
		Assert.Contains("callBtObject active", game.Run("show Boss1/callBtObject"));
		Assert.Contains("callBtObject inactive", game.Run("show Boss2/callBtObject"));
		Assert.Contains("spriteName=\"boss_gray2\"", game.Run("show Boss2/bossSprite"));

		// The call costs 5 rubies, taking 100 to 95; the mob list and countdown label hide and the
		// boss music plays.
		game.Run("click Boss1 RequestBossCallByRuby");
		Assert.Equal("95", game.Run("pref SavedRuby"));
		Assert.Equal("1", game.Run("count boss"));
		Assert.Contains("pupUpBossMobList inactive", game.Run("show pupUpBossMobList"));
		Assert.Contains("bossTimeLabel inactive", game.Run("show bossTimeLabel"));
		Assert.Contains("clip=bossDefenseBgm", game.Run("show SoundManager"));
		game.Run("wait 1");
		// One second in, the heroes have already hurt the boss, so the bar is below 0.99.
		Assert.InRange(Bar("Boss1Mob(Clone)"), -1f, 0.99f);
		game.Run("wait 2");
		// By 3 s the boss is beaten. The clear, kill and reward counters each reach 1, rubies go
		// 95 + 20 = 115, stones go 80 + 1 = 81, and the main theme, the countdown label and
		// non-defense mode come back.
		Assert.Equal("0", game.Run("count boss"));
		Assert.Equal("1", game.Run("pref bossClear"));
		Assert.Equal("1", game.Run("pref bossKill1"));
		Assert.Equal("1", game.Run("pref bossReward1"));
		Assert.Equal("115", game.Run("pref SavedRuby"));
		Assert.Equal("81", game.Run("pref SavedStone"));
		Assert.Contains("clip=mainTheme", game.Run("show SoundManager"));
		Assert.Contains("bossTimeLabel active", game.Run("show bossTimeLabel"));
		Assert.False(HeroInfoManager.Instance.monsterDefenseMode);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheClearsStonesGoToTheStoneListenersAndItsRubiesToTheRubyOnes()
	{
		using var game = Village(("SavedRuby", 100));
		var told = new System.Collections.Generic.List<string>();
		System.Action<CodeStage.AntiCheat.ObscuredTypes.ObscuredInt> rubies = n => told.Add("ruby " + n), stones = n => told.Add("stone " + n);
		CoinManager.RubysUpdated += rubies;
		CoinManager.StonesUpdated += stones;
		game.Run("click NavigationManager DefensePopOpen");
		game.Run("click Boss1 RequestBossCallByRuby");
		// 99999 damage ends the fight at once.
		game.Run("click Boss1Mob(Clone) BossDamage 99999");
		game.Run("wait 1");
		// The events belong to the type, not to this game, so the handlers are removed to keep
		// other tests' coin changes out of this list.
		CoinManager.RubysUpdated -= rubies;
		CoinManager.StonesUpdated -= stones;
		// Order: the call gives 100 − 5 = 95, the clear gives 95 + 20 = 115, then stones go 80 + 1
		// = 81.
		Assert.Equal(new[] { "ruby 95", "ruby 115", "stone 81" }, told);
	}

	[Fact]
	public void TheCountdownSendsABossThatLeavesWithoutRewardAtTheFarSide()
	{
		// Saved at 597, one second later the pref reads 598 and both labels show 00:02, so the
		// boss comes when the count reaches 600.
		using var game = Village(("bossCallTimeNow", 597), ("SavedRuby", 100));
		game.Run("wait 1");
		Assert.Contains("text=\"00:02\"", game.Run("show bossTimeLabel"));
		Assert.Contains("text=\"00:02\"", game.Run("show bossTimeLabel2"));
		Assert.Equal("598", game.Run("pref bossCallTimeNow"));
		game.Run("wait 2");
		// Two seconds later a boss has arrived and defense mode is set.
		Assert.Equal("1", game.Run("count boss"));
		Assert.True(HeroInfoManager.Instance.monsterDefenseMode);
		// Left alone for 25 s, the boss leaves: no clear, no kill, no pay. Rubies stay 100 because
		// a countdown boss costs nothing, and the countdown restarts at some value from 1 to 5.
		game.Run("wait 25");
		Assert.Equal("0", game.Run("count boss"));
		Assert.Equal("0", game.Run("pref bossClear"));
		Assert.Equal("0", game.Run("pref bossKill1"));
		Assert.Equal("100", game.Run("pref SavedRuby"));
		Assert.Contains("clip=mainTheme", game.Run("show SoundManager"));
		Assert.InRange(int.Parse(game.Run("pref bossCallTimeNow")), 1, 5);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABossStruckDownAsItsWalkEndsTakesNoMoreHitsAndPays()
	{
		// Exactly the 5-ruby price, so the call leaves 0.
		using var game = Village(("SavedRuby", 5));
		game.Run("click NavigationManager DefensePopOpen");
		game.Run("click Boss1 RequestBossCallByRuby");
		// 23.75 s takes the boss near the end of the walk on which the countdown test's unbeaten
		// boss leaves.
		game.Run("wait 23.75");
		game.Run("click Boss1Mob(Clone) BossDamage 2000");
		float bar = Bar("Boss1Mob(Clone)");
		// The second hit must leave the bar just as the first one left it.
		game.Run("click Boss1Mob(Clone) BossDamage 2000");
		Assert.Equal(bar, Bar("Boss1Mob(Clone)"));
		game.Run("wait 1");
		// The boss still counts as killed and pays: 0 + 20 = 20 rubies.
		Assert.Equal(("0", "1", "20"), (game.Run("count boss"), game.Run("pref bossKill1"), game.Run("pref SavedRuby")));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void BossRewardsStepUpAtOneFortyAndHundredKillsAndPayGoldBetween()
	{
		// Boss2 at 39 kills with reward step 1; bossClear is 3.
		using var game = Village(("bossClear", 3), ("bossKill2", 39), ("bossReward2", 1), ("SavedRuby", 100), ("SavedGold", 0));
		void Beat()
		{
			game.Run("click NavigationManager DefensePopOpen");
			game.Run("click Boss2 RequestBossCallByRuby");
			game.Run("click Boss2Mob(Clone) BossDamage 99999");
			game.Run("wait 1");
		}
		// 40th kill: step 2, rubies 100 − 5 + 200 = 295.
		Beat();
		Assert.Equal(("2", "40", "295"), (game.Run("pref bossReward2"), game.Run("pref bossKill2"), game.Run("pref SavedRuby")));
		// 41st kill: the step stays 2, rubies go 295 − 5 = 290, and gold goes 0 + 2000.
		Beat();
		Assert.Equal(("2", "290", "2000"), (game.Run("pref bossReward2"), game.Run("pref SavedRuby"), game.Run("pref SavedGold")));
		// Jump to 99 so the next beat is the 100th kill.
		StatController.instance.SetPrefs("bossKill2", 99);
		Beat();
		// 100th kill: step 3 and 290 − 5 + 2000 = 2285 rubies, while bossClear stays at 3.
		Assert.Equal(("3", "2285"), (game.Run("pref bossReward2"), game.Run("pref SavedRuby")));
		Assert.Equal("3", game.Run("pref bossClear"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GuardianTwoCutsBossEnergyAndTooFewRubiesCallNoBoss()
	{
		// Guardian 2 is at level 3, and 4 rubies is one short of a call.
		using var game = Village(("guardian_2", 3), ("SavedRuby", 4));
		var defense = GameObject.Find("DefenseManager").GetComponent<DefenseManager>();
		// With this guardian the first boss has 1700 energy and the tenth 5,950,000.
		Assert.Equal(1700, defense.bossEnergyNum[0]);
		Assert.Equal(5950000, defense.bossEnergyNum[9]);
		game.Run("click NavigationManager DefensePopOpen");
		game.Run("click Boss1 RequestBossCallByRuby");
		// With 4 rubies no boss comes and nothing is spent.
		Assert.Equal(("0", "4"), (game.Run("count boss"), game.Run("pref SavedRuby")));
		CoinManager.Instance.AddRubys(1);
		game.Run("click Boss1 RequestBossCallByRuby");
		game.Run("click Boss1Mob(Clone) BossDamage 170");
		// 170 of 1700 energy gone leaves 1 − 170/1700 = 0.9.
		Assert.Equal(0.9f, Bar("Boss1Mob(Clone)"), 3);
		Assert.Equal("0", game.Run("pref SavedRuby"));
		Assert.Empty(Engine.Errors);
	}
}
