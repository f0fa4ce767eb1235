/*
 * Drives a fresh game through its host's text commands and reads back saved preferences and object
 * state. It checks three things: a first start that writes a default save and reaches the village
 * with its tutorial, a restart that keeps the save and raises the launch counters, and the logo's
 * steady turn about Y.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartWritesTheSaveAndOpensTheVillage()
	{
		using var game = new GameRun();
		// Before any time passes PackageOpenCount reads 0; the restart test below reads 1 after a
		// second launch.
		Assert.Equal("0", game.Run("pref PackageOpenCount"));
		game.Run("wait 1.5");
		Assert.StartsWith("Village:", game.Run("scene"));
		Assert.Equal("2", game.Run("count hero1"));
		Assert.Contains("text=\"0\"", game.Run("show goldLabel"));
		// A first save holds 0 rubies and 80 stones.
		Assert.Equal(("0", "80"), (game.Run("pref SavedRuby"), game.Run("pref SavedStone")));
		Assert.Contains("clip=mainTheme", game.Run("show SoundManager"));
		Assert.Contains("tutorialObject inactive", game.Run("show tutorialObject"));
		// The tutorial is still hidden 1.5 s in and shows by 2.5 s.
		game.Run("wait 1");
		Assert.Contains("tutorialObject active", game.Run("show tutorialObject"));
		game.Run("key escape");
		Assert.Contains("ClosePopup active", game.Run("show ClosePopup"));
		// The first escape opened the exit prompt; the second closes it, and the tutorial stays
		// hidden.
		game.Run("key escape");
		Assert.Contains("ClosePopup inactive", game.Run("show ClosePopup"));
		Assert.Contains("tutorialObject inactive", game.Run("show tutorialObject"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ASecondStartKeepsTheSaveAndCountsTheLaunch()
	{
		using var game = new GameRun();
		game.Run("wait 1");
		game.Run("click HeroSpawnManager HeroSpawnAction");
		string heroes = game.Run("pref LevelHero1");
		// The summon raised LevelHero1, and after the restart the save must still hold that value.
		game.Restart();
		Assert.Equal("1", game.Run("pref PackageOpenCount"));
		Assert.Equal(heroes, game.Run("pref LevelHero1"));
		Assert.Equal("2", game.Run("pref GameStart"));
	}

	[Fact]
	public void TheAntiCheatRotatorTurnsBySpeedTimesDeltaTimeAroundY()
	{
		using var game = new GameRun();
		var logo = GameObject.Find("Logo");
		float before = logo.transform.eulerAngles.y;
		game.Run("wait 0.4");
		// At 5 degrees per second, 0.4 s gives 5 × 0.4 = 2 degrees, give or take 0.01.
		Assert.InRange(logo.transform.eulerAngles.y - before, 5 * 0.4f - 0.01f, 5 * 0.4f + 0.01f);
		Assert.Equal(0f, logo.transform.eulerAngles.x);
	}
}
