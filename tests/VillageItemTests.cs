// The village's summoning, evolving, item upgrades, auto items and move item, played through the host's commands.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class VillageItemTests
{
	/// <summary>
	/// Opens the Village from the default save and runs it 1 s; that save starts with two hero1, as
	/// the first summon taking the count to 3 shows.
	/// </summary>
	static GameRun Village()
	{
		var game = new GameRun("Village");
		game.Run("wait 1");
		return game;
	}

	/// <summary>
	/// Writes the pairs into the save, then runs 1 s before the test goes on.
	/// </summary>
	static void Save(GameRun game, params (string, int)[] prefs)
	{
		game.Save(prefs);
		game.Run("wait 1");
	}

	/// <summary>
	/// Gives each tagged object's position as "x;y" to two decimals, sorted so two calls compare
	/// equal whatever order the objects are found in.
	/// </summary>
	static string[] Places(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag).Select(h => $"{h.transform.position.x:0.00};{h.transform.position.y:0.00}").OrderBy(p => p).ToArray();
	}

	[Fact]
	public void SummonAddsAHeroSpendsAChargeAndTheChargeComesBack()
	{
		using var game = Village();
		// One summon takes the count from 2 to 3, sets LevelHero1 to 3 and spends a charge, taking
		// 5 to 4.
		game.Run("click HeroSpawnManager HeroSpawnAction");
		Assert.Equal("3", game.Run("count hero1"));
		Assert.Equal("3", game.Run("pref LevelHero1"));
		Assert.Equal("4", game.Run("pref spawnNowNumSaved"));
		Assert.Equal("1", game.Run("pref spawnNowAchiv"));
		Assert.Contains("\"menu_icon_spawn_over\"", game.Run("show summonerSprite"));
		// While recharging, the icon shows menu_icon_spawn_over; by 2.8 s it is back and the
		// charge slider is about half full.
		game.Run("wait 2.8");
		Assert.Contains("\"menu_icon_spawn\"", game.Run("show summonerSprite"));
		Assert.InRange(GameObject.Find("heroSpawnCountSlider").GetComponent<UISlider>().value, 0.4f, 0.6f);
		// By about 5.8 s the spent charge has returned, so there are 5 again.
		game.Run("wait 3");
		Assert.Equal("5", game.Run("pref spawnNowNumSaved"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ChargesRunOutAndAtTheHeroCapTheFullLabelShowsThreeSeconds()
	{
		using var game = Village();
		// Six presses with five charges add five heroes: 2 + 5 = 7.
		for (int i = 0; i < 6; i++) game.Run("click HeroSpawnManager HeroSpawnAction");
		Assert.Equal("7", game.Run("count hero1"));
		// At item_amount's first level the cap is 10, as the amount row shows in a later test, so
		// a save of 10 heroes is full.
		Save(game, ("LevelHero1", 10), ("spawnNowNumSaved", 5));
		// At the cap a summon adds nobody, keeps its charge and shows the full label for 3 s.
		game.Run("click HeroSpawnManager HeroSpawnAction");
		Assert.Equal("10", game.Run("count hero1"));
		Assert.Equal("5", game.Run("pref spawnNowNumSaved"));
		Assert.Contains("fullHeroMentLabel active", game.Run("show fullHeroMentLabel"));
		game.Run("wait 3");
		Assert.Contains("fullHeroMentLabel inactive", game.Run("show fullHeroMentLabel"));
	}

	[Fact]
	public void HeroesWaitTheirRandomStartDelayBeforeTheFirstJump()
	{
		// Built without the helper so positions can be read 0.05 s in; 1.9 s later both hero1 are
		// still in the same places.
		using var game = new GameRun("Village");
		game.Run("wait 0.05");
		var places = Places("hero1");
		game.Run("wait 1.9");
		Assert.Equal(2, places.Length);
		Assert.Equal(places, Places("hero1"));
	}

	[Fact]
	public void TwoQuickTapsEvolveAHeroTypeAndShowTheNewHero()
	{
		using var game = Village();
		// Two taps in a row merge the pair of hero1 into one hero2. ClearHeroLevel rises to 2,
		// which brings the new-hero pop-up and a firework, both gone 10 s later.
		game.Run("tap hero1");
		game.Run("tap hero1");
		game.Run("wait 1");
		Assert.Equal("0", game.Run("count hero1"));
		Assert.Equal("1", game.Run("count hero2"));
		Assert.Equal("2", game.Run("pref ClearHeroLevel"));
		Assert.Equal("1", game.Run("pref evolutionNowAchiv"));
		Assert.Contains("newHeroPopObject active", game.Run("show newHeroPopObject"));
		Assert.Contains("\"hero2\"", game.Run("show newHeroSprite"));
		Assert.Equal("1", game.Run("count Firework"));
		game.Run("wait 10");
		Assert.Contains("newHeroPopObject inactive", game.Run("show newHeroPopObject"));
		Assert.Equal("0", game.Run("count Firework"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void EvolutionNeedsQuickTapsSplitsPairsAndStopsAtBlockedAndLastTypes()
	{
		using var game = Village();
		// Five hero1, one hero2, type 2 already reached, and hero3 barred from evolving.
		Save(game, ("LevelHero1", 5), ("LevelHero2", 1), ("ClearHeroLevel", 2), ("DontEvoHero3", 1));
		game.Run("tap hero1");
		// Taps 0.7 s apart don't count as a quick pair, so nothing evolves.
		game.Run("wait 0.7");
		game.Run("tap hero1");
		game.Run("wait 1.5");
		Assert.Equal("5", game.Run("count hero1"));
		// A quick pair evolves every pair: five hero1 give two hero2 and leave one, so hero2 count
		// is 1 + 2 = 3; type 2 was reached before, so no pop-up.
		game.Run("tap hero1");
		game.Run("tap hero1");
		game.Run("wait 1");
		Assert.Equal("1", game.Run("count hero1"));
		Assert.Equal("3", game.Run("count hero2"));
		Assert.Contains("newHeroPopObject inactive", game.Run("show newHeroPopObject"));
		Save(game, ("LevelHero3", 2), ("ClearHeroLevel", 40), ("LevelHero40", 2));
		// The barred hero3 pair stays as it is.
		game.Run("tap hero3");
		game.Run("tap hero3");
		game.Run("wait 1");
		Assert.Equal("2", game.Run("count hero3"));
		// Type 40 with ClearHeroLevel 40 can't evolve further, so the pair stays and
		// popUpFinalHero shows.
		game.Run("tap hero40");
		game.Run("tap hero40");
		game.Run("wait 1");
		Assert.Equal("2", game.Run("count hero40"));
		Assert.Contains("popUpFinalHero active", game.Run("show popUpFinalHero"));
	}

	[Fact]
	public void BuyingAnItemRaisesItsLevelRowAndHeroCap()
	{
		using var game = Village();
		Save(game, ("SavedGold", 1000));
		game.Run("click NavigationManager ItemsPopOpen");
		// At item_amount's first level the cap is 10 and the next level costs 100 gold.
		Assert.Contains("\"10\"", game.Run("show Item_amount/nowNumLabel"));
		Assert.Contains("\"100\"", game.Run("show Item_amount/upgradeCostLabel"));
		// Buying takes gold from 1000 to 900; level 2 raises the cap to 12 and the next price to
		// 140, and the cap shown in town reads 12 as well.
		game.Run("click Item_amount PurchseItem");
		Assert.Equal("2", game.Run("pref item_amount"));
		Assert.Contains("\"12\"", game.Run("show Item_amount/nowNumLabel"));
		Assert.Contains("\"140\"", game.Run("show Item_amount/upgradeCostLabel"));
		Assert.Contains("\"900\"", game.Run("show goldLabel"));
		Assert.Contains("\"12\"", game.Run("show heroAmountMaxNum"));
	}

	[Fact]
	public void PricesFollowTheirFormulasTooLittleBuysNothingAndTheMaximumShows()
	{
		using var game = Village();
		Save(game, ("item_count", 15), ("item_cooltime", 23), ("SavedGold", 150), ("SavedRuby", 30));
		game.Run("click NavigationManager ItemsPopOpen");
		// At these levels item_count 15 costs 4300, item_cooltime 23 shows 1.2 and costs 5160, and
		// item_autospawn costs 40.
		Assert.Contains("\"4300\"", game.Run("show Item_count/upgradeCostLabel"));
		Assert.Contains("\"1.2\"", game.Run("show Item_cooltime/nowNumLabel"));
		Assert.Contains("\"5160\"", game.Run("show Item_cooltime/upgradeCostLabel"));
		Assert.Contains("\"40\"", game.Run("show Item_autospawn/upgradeCostLabel"));
		// 150 gold is below 4300 and 30 rubies is below 40, so neither buy goes through and the
		// auto-spawn icon stays hidden.
		game.Run("click Item_count PurchseItem");
		game.Run("click Item_autospawn PurchseItem");
		Assert.Equal("15", game.Run("pref item_count"));
		Assert.Equal("0", game.Run("pref item_autospawn"));
		Assert.Contains("autoSpawnObject inactive", game.Run("show autoSpawnObject"));
		game.Run("click Item_cooltime PurchseItem");
		Assert.Contains("\"1.2\"", game.Run("show Item_cooltime/nowNumLabel"));
		// item_amount's 100 is within reach: 150 − 100 = 50 gold left.
		game.Run("click Item_amount PurchseItem");
		Assert.Equal("50", game.Run("pref SavedGold"));
		// One level more puts both rows at their maximum; the pop-up is opened again so the rows
		// show it.
		Save(game, ("item_count", 16), ("item_cooltime", 24));
		game.Run("click NavigationManager ItemsPopOpen");
		foreach (var row in new[] { "Item_count", "Item_cooltime" })
		{
			Assert.Contains("maxLevelInfo active", game.Run("show " + row + "/maxLevelInfo"));
			Assert.Contains("purchaseBtObject inactive", game.Run("show " + row + "/purchaseBtObject"));
		}
		// At item_cooltime 24 the spawn cooldown is 1, down from 1.2 at 23.
		Assert.Equal(1f, GameObject.Find("ItemUpgradeManager").GetComponent<ItemUpgradeManager>().itemNowNum_SpawnCoolTime);
	}

	[Fact]
	public void AutoItemsSpawnEvolveAndLeaveARubyRewardOnceBought()
	{
		using var game = Village();
		// Auto items at level 10 before buying, the auto-ruby timer at 296, and 1000 rubies to pay
		// for them.
		Save(game, ("item_autospawn", 10), ("item_autoevolution", 10), ("item_autoruby", 10), ("currentTime_autoruby", 296), ("SavedRuby", 1000));
		game.Run("click NavigationManager ItemsPopOpen");
		foreach (var item in new[] { "autospawn", "autoevolution", "autoruby" }) game.Run("click Item_" + item + " PurchseItem");
		game.Run("click NavigationManager ItemsPopClose");
		Assert.Contains("autoSpawnObject active", game.Run("show autoSpawnObject"));
		Assert.Contains("autoRubyObject active", game.Run("show autoRubyObject"));
		// Within 4.5 s the auto-ruby timer leaves one reward_ruby.
		game.Run("wait 4.5");
		Assert.Equal("1", game.Run("count reward_ruby"));
		int rubies = CoinManager.Instance.Rubys, stones = CoinManager.Instance.Stones;
		game.Run("tap reward_ruby");
		// Payment waits: 0.5 s after the tap rubies are unchanged, and by 0.8 s the reward is gone
		// with 3 or 4 rubies and one stone added.
		game.Run("wait 0.5");
		Assert.Equal(rubies, (int)CoinManager.Instance.Rubys);
		game.Run("wait 0.3");
		Assert.Equal("0", game.Run("count reward_ruby"));
		Assert.InRange(CoinManager.Instance.Rubys - rubies, 3, 4);
		Assert.Equal(stones + 1, (int)CoinManager.Instance.Stones);
		game.Run("wait 5");
		// Auto-spawn has added one hero1, taking 2 to 3.
		Assert.Equal("3", game.Run("count hero1"));
		// With spawning off, auto-evolution turns a pair of the three hero1 into one hero2,
		// leaving one of each.
		game.Run("click ItemUpgradeManager AutoSpawnOnOff");
		Assert.Contains("\"icon_auto_spawn_off\"", game.Run("show autoSpawnSprite"));
		game.Run("wait 10");
		Assert.Equal("1", game.Run("count hero1"));
		Assert.Equal("1", game.Run("count hero2"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheMoveItemStopsHeroesAndKeepsDraggedPlacesWhenTheVillageIsBuiltAgain()
	{
		using var game = Village();
		Save(game, ("SavedRuby", 300));
		game.Run("click NavigationManager ItemsPopOpen");
		// 300 rubies buy the move control, and moveItemActivate is saved as 1.
		game.Run("click Item_move PurchaseMoveControl");
		Assert.Equal("1", game.Run("pref moveItemActivate"));
		Assert.Contains("iconMoveController active", game.Run("show iconMoveController"));
		game.Run("click NavigationManager ItemsPopClose");
		// MoveOnOff saves moveOnOff as "off", after which the heroes hold their places.
		game.Run("click MoveManager MoveOnOff");
		Assert.Equal("off", game.Run("pref moveOnOff"));
		// Dragged to (1.5, −0.5), the hero stays there through 20 s and after the Village scene
		// loads again.
		game.Run("drag hero1 1.5 -0.5");
		var places = Places("hero1");
		Assert.Contains("1.50;-0.50", places);
		game.Run("wait 20");
		Assert.Equal(places, Places("hero1"));
		SceneManager.LoadScene("Village");
		game.Run("wait 1");
		Assert.Equal(places, Places("hero1"));
		Assert.Empty(Engine.Errors);
	}
}
