// The slime dungeon: choosing a floor in the village, playing it to the game over, and the rules it rests on.
using UnityEngine;
using Xunit;

public class DungeonTests
{
	/// <summary>
	/// Looked up by name on every use, so it follows the current scene after a restart.
	/// </summary>
	static DungeonStageManager Stage { get { return GameObject.Find("DungeonStageManager").GetComponent<DungeonStageManager>(); } }
	static int Coins { get { return CoinManager.Instance.Coins; } }

	[Fact]
	public void J16_AFloorChosenInTheVillageIsPlayedToTheGameOverAndBack()
	{
		using var game = new GameRun();
		game.Run("wait 1");
		// 50 cleared floors open floors up to 51, and an ad counter of 5 makes the next dungeon
		// entry show an interstitial and reset the counter to 0.
		game.Save(("ClearDungeonStage", 50), ("AdmobFullBannerView", 5));
		game.Run("wait 1");
		game.Run("click NavigationManager DungeonPopOpen");
		Assert.Contains("spriteName=\"slime6\"", game.Run("show Dungeon51/slimeSprite"));
		// Floor 61 is still hidden, and clicking it leaves the player in the village.
		Assert.Contains("questionSprite active", game.Run("show Dungeon61/questionSprite"));
		game.Run("click Dungeon61 GoDungeon");
		Assert.StartsWith("Village:", game.Run("scene"));
		game.Run("click Dungeon51 GoDungeon");
		Assert.StartsWith("Dungeon:", game.Run("scene"));
		Assert.Contains("UM_AdManager.ShowInterstitialAd", game.Log);
		Assert.Equal("0", game.Run("pref AdmobFullBannerView"));
		Assert.Contains("text=\"51\"", game.Run("show popFloorNumLabel"));

		int coins = Coins;
		// Doubles the game speed so the run reaches its game over within the 40 one-second waits.
		game.Run("click DungeonStageManager SpeedUpStart");
		var popup = GameObject.Find("UI Root").transform.Find("gameOverPopup").gameObject;
		for (int i = 0; i < 40 && !popup.activeSelf; i++) game.Run("wait 1");
		Assert.True(popup.activeSelf);
		Assert.Equal("0", game.Run("count hero1"));
		// The run is expected to clear some floors after 51 and fail on one between 52 and 59. The
		// saved clear count is that floor minus one.
		int floor = Stage.floorNum;
		Assert.InRange(floor, 52, 59);
		Assert.Equal((floor - 1).ToString(), game.Run("pref ClearDungeonStage"));
		// All gold earned in the run equals sumGoldNum, which the result label shows, and no
		// rubies are paid.
		Assert.Equal(Coins - coins, Stage.sumGoldNum);
		Assert.Contains("text=\"" + Stage.sumGoldNum + "\"", game.Run("show rewardGoldLabel"));
		Assert.Contains("text=\"0\"", game.Run("show rewardRubyLabel"));
		Assert.Contains("\"slime6\"", game.Run("show slimeImg"));
		Assert.Equal("1", game.Run("pref dungeonPlayNowAchiv"));
		// Six seconds after the game over, the scene returns to the village.
		game.Run("wait 6");
		Assert.StartsWith("Village:", game.Run("scene"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OwnedRareHeroesLineUpBesideTheHeroesAndCountInTheTeam()
	{
		using var game = new GameRun();
		game.Run("wait 1");
		// Two owned rare heroes spawn beside the regular heroes, and the team count shows 4.
		game.Save(("LevelRareHero2", 1), ("LevelRareHero5", 1));
		game.Run("wait 1");
		game.Run("click NavigationManager DungeonPopOpen");
		game.Run("click Dungeon1 GoDungeon");
		game.Run("wait 1");
		Assert.Equal("2", game.Run("count rarehero"));
		Assert.Contains("text=\"4\"", game.Run("show heroCountNumLabel"));
		// The rare heroes stand behind the heroes, at x −4.7 and −5.0.
		Assert.Contains("at (-4.7", game.Run("show RareHero2(Clone)"));
		Assert.Contains("at (-5.0", game.Run("show RareHero5(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SlimeAndMonsterStatsTakeThePowerUpsAndTheGoldGuardian()
	{
		using var game = new GameRun("Dungeon");
		var hero = HeroInfoManager.Instance;
		hero.powerUpNowNum_Ring = 6;
		hero.powerUpNowNum_Shield = 6;
		hero.powerUpNowNum_Arrow = 10;
		hero.powerUpNowNum_Gold = 20;
		hero.guardianNowNum_4 = 10;
		// Floor 650 is a slime floor; its sprite is slime65, and its stats include the power-ups
		// and the gold guardian set above.
		Stage.floorNum = 650;
		game.Run("wait 1");
		Assert.Contains("\"slime65\"", game.Run("show slime65(Clone)"));
		Assert.Equal("slime", Stage.stageType);
		Assert.Equal(103400, Stage.monsterAttackPower);
		Assert.Equal(0.88f, Stage.monsterAttackSpeed, 3);
		Assert.Equal(1716000, Stage.monClearGold);
		Assert.Equal(330, Stage.monClearRuby);
		var slimes = GameObject.Find("SlimeManager").GetComponent<SlimeManager>();
		// Taking 752000 leaves 0.9 of the bar, so the slime's full energy is 752000 / 0.1 =
		// 7,520,000.
		slimes.SlimeReduceEnergy(752000);
		Assert.Equal(0.9f, slimes.slimeEnergySlider.value, 4);

		// A monster adds two energy a floor before the ring takes its share; the arrow lengthens its attack interval as a slime's.
		Stage.floorNum = 641;
		// Re-initialising at floor 641 turns the stage into a monster, with its own attack, speed
		// and gold.
		slimes.SlimeInitializing();
		Assert.Equal("monster", Stage.stageType);
		Assert.Equal(62980, Stage.monsterAttackPower);
		Assert.Equal(1.1f, Stage.monsterAttackSpeed, 3);
		Assert.Equal(171600, Stage.monClearGold);
		// 564603 leaves half the bar, so this monster's full energy is 2 × 564603 = 1,129,206.
		slimes.SlimeReduceEnergy(564603);
		Assert.Equal(0.5f, slimes.slimeEnergySlider.value, 4);
	}

	[Fact]
	public void ASlimePaysRubiesTheFirstTimeAndGoldAfterAMonsterPaysGold()
	{
		using var game = new GameRun("Dungeon");
		// Floor 10 is a slime floor, and two hits of 1000 kill it.
		Stage.floorNum = 10;
		game.Run("wait 1");
		int coins = Coins, rubies = CoinManager.Instance.Rubys, stones = CoinManager.Instance.Stones;
		game.Run("click slime SlimeDamage 1000");
		game.Run("click slime SlimeDamage 1000");
		// The first kill pays 10 rubies and 1 stone but no gold. It records the reward as paid,
		// saves floor 10 as cleared and in the achievement, and submits 10 to the leaderboard.
		Assert.Equal(rubies + 10, (int)CoinManager.Instance.Rubys);
		Assert.Equal(stones + 1, (int)CoinManager.Instance.Stones);
		Assert.Equal(coins, Coins);
		Assert.Equal("1", game.Run("pref slimeRewardNumSaved"));
		Assert.Equal("10", game.Run("pref ClearDungeonStage"));
		Assert.Equal("10", game.Run("pref dungeonClearNowAchiv"));
		Assert.Contains("SubmitScore new leaderboard2 10", game.Log);
		// After 2 s floor 11 is up, and killing it pays 12 gold with no further rubies.
		game.Run("wait 2");
		Assert.Contains("text=\"11\"", game.Run("show floorNumLabel"));
		game.Run("click slime SlimeDamage 1000");
		game.Run("click slime SlimeDamage 1000");
		Assert.Equal(coins + 12, Coins);
		Assert.Equal(rubies + 10, (int)CoinManager.Instance.Rubys);

		// A save whose reward was already paid (as a restore brings back) pays gold, though the clear count is behind.
		StatController.instance.SetPrefs("slimeClearNumSaved", 0);
		game.Restart("Dungeon");
		Stage.floorNum = 10;
		game.Run("wait 1");
		coins = Coins;
		game.Run("click slime SlimeDamage 1000");
		game.Run("click slime SlimeDamage 1000");
		Assert.Equal(rubies + 10, (int)CoinManager.Instance.Rubys);
		// With the reward already marked paid, floor 10 now pays 100 gold instead of rubies, plus
		// one more stone.
		Assert.Equal(coins + 100, Coins);
		Assert.Equal(stones + 2, (int)CoinManager.Instance.Stones);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheHitThatEmptiesAHerosEnergyRemovesIt()
	{
		using var game = new GameRun("Dungeon");
		game.Run("wait 0.1");
		var hero = GameObject.FindGameObjectWithTag("hero1");
		// A monster attack equal to the hero's full energy makes one hit empty it, and the Unity
		// null check then sees the hero destroyed.
		Stage.monsterAttackPower = HeroInfoManager.Instance.heroEnergyNum[0];
		hero.SendMessage("HeroDamageEffect");
		game.Run("wait 0.02");
		Assert.True(hero == null);
	}

	[Fact]
	public void SpeedUpSpendsChargesThenOffersTheAdAndTheExitGoesHome()
	{
		using var game = new GameRun("Dungeon");
		// With one charge, the speed-up doubles time, spends the charge and shows the mark.
		// Another click at 0 charges during the speed-up does not open the ad pop-up.
		StatController.instance.SetPrefs("speedUpNowNumSaved", 1);
		game.Run("click DungeonStageManager SpeedUpStart");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("0", game.Run("pref speedUpNowNumSaved"));
		Assert.Contains("speedPlayMark active", game.Run("show speedPlayMark"));
		game.Run("click DungeonStageManager SpeedUpStart");
		Assert.Contains("adViewCheckPop inactive", game.Run("show adViewCheckPop"));

		// A restarted run with 0 charges stays at normal speed and offers the ad, which refills 3
		// charges.
		game.Restart("Dungeon");
		game.Run("click DungeonStageManager SpeedUpStart");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("adViewCheckPop active", game.Run("show adViewCheckPop"));
		game.Run("click DungeonStageManager ClickChageSpeedUp");
		game.Run("wait 0.1");
		Assert.Equal("3", game.Run("pref speedUpNowNumSaved"));
		Assert.Contains("text=\"3\"", game.Run("show speedUpCountNowLabel"));

		// Infinite speed-up shows the paid button, whose start doubles time without spending any
		// of the 3 charges.
		StatController.instance.SetPrefs("speedUpInfinite", 1);
		game.Restart("Dungeon");
		Assert.Contains("paidSpeedUpBt active", game.Run("show paidSpeedUpBt"));
		game.Run("click DungeonStageManager SpeedUpStartInfinite");
		Assert.Equal(2f, Time.timeScale);
		Assert.Equal("3", game.Run("pref speedUpNowNumSaved"));
		// Escape opens the exit pop-up, and GoVillage leaves the dungeon.
		game.Run("key escape");
		Assert.Contains("exitPopUp active", game.Run("show exitPopUp"));
		game.Run("click DungeonStageManager GoVillage");
		Assert.StartsWith("Village:", game.Run("scene"));
	}
}
