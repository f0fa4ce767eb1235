/*
 * Drives god battles from the village through scripted commands. Each test writes prefs into a new
 * save, restarts at the village with the god-battle pop-up open and clicks a god's entry. It then
 * polls frames while checking the scene, coins, stones, rubies, prefs and labels. The Stage and
 * God lookups find objects by name in the active scene, so they work only once the battle scene
 * has loaded.
 */
using System;
using UnityEngine;
using Xunit;

public class BattleTests
{
	/// <summary>A new save with the given prefs, restarted at the village with the god-battle pop-up open.</summary>
	static GameRun Village(params (string, int)[] prefs)
	{
		var game = new GameRun();
		game.Run("wait 1");
		game.Save(prefs);
		game.Run("click NavigationManager GodBattlePopOpen");
		return game;
	}

	static void Until(GameRun game, Func<bool> done, float seconds)
	{
		// Polls in 0.1 s steps, so a limit of 10 allows about 100 waits. It stops as soon as
		// done() holds, and the final assert fails the test if the limit ran out first.
		for (float t = 0; t < seconds && !done(); t += 0.1f) game.Run("wait 0.1");
		Assert.True(done());
	}

	static string Scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
	static BattleStageManager Stage() { return GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>(); }
	static GodManager God() { return GameObject.Find("GodManager").GetComponent<GodManager>(); }

	[Fact]
	public void J17_AGodBattleFromTheListIsWonAndPaid()
	{
		// Level 1 of god 1 costs 10000, exactly the saved gold, so entering must leave the purse
		// at gold minus 10000 with one rare hero on the field.
		using var game = Village(("LevelRareHero30", 1), ("SavedGold", 10000));
		Assert.Contains("text=\"10000\"", game.Run("show God1/battleCostLabel"));
		Assert.Contains("text=\"1\"", game.Run("show God1/godLevelNumLabel"));
		int gold = CoinManager.Instance.Coins, stones = CoinManager.Instance.Stones;
		game.Run("click God1 GoGodBattle");
		game.Run("wait 0.1");
		Assert.Equal("Battle", Scene());
		Assert.Equal(gold - 10000, (int)CoinManager.Instance.Coins);
		Assert.Equal("1", game.Run("count rarehero"));
		// After 1.3 s more the god's energy bar is shown and the stage is in play.
		game.Run("wait 1.3");
		Assert.Contains("godEnergySet active", game.Run("show godEnergySet"));
		Assert.Equal("play", Stage().battleCondition);
		Until(game, () => Stage().battleResult == "win", 10);
		Assert.True(God().godEnergySlider.value <= 0);
		game.Run("wait 1.7");
		Assert.Equal("You Win!", GameObject.Find("resultMent").GetComponent<UILabel>().text);
		// The win raises god 1 from level 1 to 2 and pays 5 stones at level 1; six seconds later
		// the scene is back in the village.
		Assert.Equal("2", game.Run("pref godMonsterLevel1"));
		Assert.Equal(stones + 5, (int)CoinManager.Instance.Stones);
		game.Run("wait 6");
		Assert.Equal("Village", Scene());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheFeeFollowsClearAndRankAndNeedsTheGoldAndAHero()
	{
		// God 8 is marked cleared and 20000 gold is saved, but no rare hero is owned, so the first
		// click is refused on the hero check.
		using var game = Village(("godMonsterClear8", 1), ("SavedGold", 20000));
		Assert.Contains("text=\"10000\"", game.Run("show God6/battleCostLabel"));
		// God 6 at 10000, god 7 at 30000 and the cleared god 8 at only 1000 show that the fee
		// depends on the god and on its clear flag.
		Assert.Contains("text=\"30000\"", game.Run("show God7/battleCostLabel"));
		Assert.Contains("text=\"1000\"", game.Run("show God8/battleCostLabel"));
		game.Run("click God1 GoGodBattle");
		Assert.Contains("ment_LackHero active", game.Run("show ment_LackHero"));
		game.Save(("LevelRareHero2", 1));
		game.Run("click NavigationManager GodBattlePopOpen");
		game.Run("click God7 GoGodBattle");
		// With a hero now owned, god 7's 30000 fee is more than the 20000 saved, so entry is
		// refused, the scene stays and no gold is taken.
		Assert.Contains("ment_LackGold active", game.Run("show ment_LackGold"));
		Assert.Equal("Village", Scene());
		Assert.Equal(20000, (int)CoinManager.Instance.Coins);
	}

	[Fact]
	public void TheGodsStatsFollowItsLevelAndItsShotsTakeItsAttackFromAHero()
	{
		using var game = Village(("godMonsterLevel3", 12), ("LevelRareHero30", 1), ("SavedGold", 10000));
		// Seeds the random generator again just before entry so that the battle's rolls repeat
		// from run to run.
		UnityEngine.Random.InitState(1);
		game.Run("click God3 GoGodBattle");
		game.Run("wait 0.1");
		var god = God();
		// Attack is 51 at level 1 plus 5 per level above it: 51 + 5 × 11 = 106. Energy is 4000 +
		// 400 × 11 = 8400, speed falls 0.02 a level to 1 − 0.24 = 0.76, and the reward is 9 + 11 =
		// 20 stones, as the label shows.
		Assert.Equal(51 + 5 * 11, god.godAttackNumFinal);
		Assert.Equal(4000 + 400 * 11, god.godEnergyNumFinal);
		Assert.Equal(1f - 0.02f * 12, god.godSpeedNumFinal, 4);
		Assert.Equal(9 + 11, god.rewardNumFinal);
		Assert.Contains("text=\"20\"", game.Run("show rewardStoneNumLabel"));
		var hero = GameObject.FindGameObjectWithTag("rarehero").GetComponent<RareHeroBattleControl>();
		Until(game, () => god.godEnergySlider.value < 1, 5);
		// The first hit on the god takes one hero shot of 363 from its 8400 energy, so the slider
		// reads 1 − 363/8400 ≈ 0.957.
		Assert.Equal(1f - 363f / 8400f, god.godEnergySlider.value, 3);
		Until(game, () => hero.heroEnergybar.Value < 1, 5);
		// The god's shot uses its attack of 106 against the hero's 1815 energy: 1 − 106/1815 ≈
		// 0.942.
		Assert.Equal(1f - 106f / 1815f, hero.heroEnergybar.Value, 3);
	}

	[Fact]
	public void TheHitThatEmptiesTheLastHerosEnergyLosesTheBattle()
	{
		using var game = Village(("LevelRareHero1", 1), ("SavedGold", 10000));
		game.Run("click God1 GoGodBattle");
		Until(game, () => Stage().battleCondition == "play", 3);
		// Sets the god's attack to the hero's full energy, so the single hit sent next empties it
		// exactly.
		God().godAttackNumFinal = HeroInfoManager.Instance.rareHeroEnergyNum[0];
		GameObject.FindGameObjectWithTag("rarehero").SendMessage("HeroDamageEffect");
		game.Run("wait 0.02");
		Assert.Equal("0", game.Run("count rarehero"));
		Assert.Equal("lose", Stage().battleResult);
	}

	[Fact]
	public void TheRewardIsChosenByTheClearTheLevelAndTheResult()
	{
		// First clear at level 30: the level stays, the god is cleared, stones and 100 rubies.
		using var game = Village(("godMonsterLevel1", 30), ("LevelRareHero30", 50), ("SavedGold", 41000));
		int rubies = CoinManager.Instance.Rubys, stones = CoinManager.Instance.Stones;
		game.Run("click God1 GoGodBattle");
		game.Run("wait 0.1");
		Until(game, () => Stage().battleResult == "win", 10);
		game.Run("wait 1.7");
		Assert.Equal("1", game.Run("pref godMonsterClear1"));
		Assert.Equal("30", game.Run("pref godMonsterLevel1"));
		Assert.Equal(rubies + 100, (int)CoinManager.Instance.Rubys);
		// Level 30 pays 5 + 29 = 34 stones, which is level 1's 5 plus one for each level above it.
		Assert.Equal(stones + 5 + 29, (int)CoinManager.Instance.Stones);

		// A cleared god pays only the 1 to 3 stones, as a loss does.
		foreach (var god in new[] { "God1", "God10" })
		{
			// Before god 10 the level-30 hero is removed, so only the level-1 hero from the next
			// save fights, and that battle is lost.
			if (god == "God10") StatController.instance.SetPrefs("LevelRareHero30", 0);
			game.Save(("LevelRareHero1", 1));
			game.Run("click NavigationManager GodBattlePopOpen");
			rubies = CoinManager.Instance.Rubys;
			stones = CoinManager.Instance.Stones;
			game.Run("click " + god + " GoGodBattle");
			game.Run("wait 0.1");
			// DefeatStonePoint is read right after entry. Exactly that many stones, between 1 and
			// 3, must be credited, with no rubies, whether the cleared god 1 is won or god 10 is
			// lost.
			int few = Stage().DefeatStonePoint;
			Assert.InRange(few, 1, 3);
			Until(game, () => GameObject.Find("gameOverPopupContents") != null, 20);
			Assert.Equal(god == "God1" ? "win" : "lose", Stage().battleResult);
			Assert.Equal(stones + few, (int)CoinManager.Instance.Stones);
			Assert.Equal(rubies, (int)CoinManager.Instance.Rubys);
		}
		Assert.Equal("0", game.Run("count rarehero"));
		// After the loss no rare hero is left on the field, and god 10 stays at level 1.
		Assert.Equal("1", game.Run("pref godMonsterLevel10"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SpeedUpSpendsAChargeWithNoneLeftTheAdRefillsThemAndTheExitPopupLeaves()
	{
		using var game = Village(("LevelRareHero1", 1), ("speedUpNowNumSaved", 0), ("SavedGold", 10000));
		game.Run("click God1 GoGodBattle");
		game.Run("wait 0.1");
		// With no charges left, the speed-up keeps normal time and opens the ad pop-up instead.
		game.Run("click BattleStageManager SpeedUpStart");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("adViewCheckPop active", game.Run("show adViewCheckPop"));
		// Accepting the ad closes the pop-up and, a moment later, refills the saved charges to 3.
		game.Run("click BattleStageManager ClickChageSpeedUp");
		Assert.Contains("adViewCheckPop inactive", game.Run("show adViewCheckPop"));
		game.Run("wait 0.1");
		Assert.Equal("3", game.Run("pref speedUpNowNumSaved"));
		Assert.Contains("text=\"3\"", game.Run("show speedUpCountNowLabel"));
		// Two more clicks end at double speed with one charge spent, from 3 down to 2.
		game.Run("click BattleStageManager SpeedUpStart");
		game.Run("click BattleStageManager SpeedUpStart");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("2", game.Run("pref speedUpNowNumSaved"));
		// Escape opens the exit pop-up, and its exit action returns to the village.
		game.Run("key escape");
		Assert.Contains("exitPopupObject active", game.Run("show exitPopupObject"));
		game.Run("click BattleStageManager ExitBattleStage");
		Assert.Equal("Village", Scene());
	}
}
