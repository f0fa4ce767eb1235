/*
 * Drives the game through GameRun commands to test the partner-app list. STUB_CPI_APPS supplies
 * two partner apps and INSTALLED_APPS supplies the installed set. Each test opens the list popup
 * from the village, clicks rows, and runs pause, resume and a short wait before reading rubies,
 * prefs and shown labels.
 */
using UnityEngine;
using Xunit;

public class AllianceTests
{
	const string Table = "UI Root/tocListObject/AllianceManager/Table/";

	static GameRun Village(string installed)
	{
		var game = new GameRun("Intro", true, ("STUB_CPI_APPS", "com.a.game=Game A,com.b.game=Game B"), ("INSTALLED_APPS", installed));
		game.Run("wait 1");
		game.Run("click NavigationManager TocPopOpen");
		game.Run("wait 0.5");
		return game;
	}

	static int Rubies(GameRun game) { return int.Parse(game.Run("pref SavedRuby")); }

	// J24
	[Fact]
	public void ThePartnerListRewardsAnInstallWithFiftyRubies()
	{
		using var game = Village("com.a.game");
		string user = game.Run("pref USERID");
		Assert.EndsWith("Hero", user);
		Assert.Contains("text=\"Game A\"", game.Run("show com.a.game/GameName"));
		int rubies = Rubies(game);

		// Row B is looked up before its click, so the null check after resume is made on this same
		// row object.
		var rowB = GameObject.Find(Table + "com.b.game");
		game.Run("click AllianceManager InstallClick " + Table + "com.b.game/Btn");
		Assert.Contains("OpenURL market://details?id=com.b.game", game.Log);
		game.Run("pause");
		game.Run("resume");
		game.Run("wait 0.5");
		Assert.True(rowB == null);
		Assert.Equal(rubies, Rubies(game));

		game.Run("click AllianceManager InstallClick " + Table + "com.a.game/Btn");
		Assert.Equal("com.a.game", game.Run("pref clickgame"));
		game.Run("pause");
		game.Run("resume");
		game.Run("wait 0.5");
		Assert.Equal(rubies + 50, Rubies(game));
		Assert.Equal("1", game.Run("pref com.a.game"));
		Assert.Contains("text=\"실행하기\"", game.Run("show com.a.game/Btn/text"));
		Assert.Contains("spriteName=\"bt_gray_small2\"", game.Run("show com.a.game/Btn/BtImg"));
		Assert.Contains("text=\"보상받기\"", game.Run("show com.b.game/Btn/text"));

		// A restart must keep the USERID read at the start of the test.
		game.Restart();
		game.Run("wait 1");
		game.Run("click NavigationManager TocPopOpen");
		game.Run("wait 0.5");
		Assert.Equal(user, game.Run("pref USERID"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ALaunchRowStartsTheInstalledAppElseOpensTheMarket()
	{
		using var game = Village("com.a.game");
		game.Run("click AllianceManager InstallClick " + Table + "com.a.game/Btn");
		game.Run("pause");
		game.Run("resume");
		game.Run("wait 0.5");
		game.Log.Clear();
		game.Run("click AllianceManager InstallClick " + Table + "com.a.game/Btn");
		Assert.Contains(game.Log, l => l.StartsWith("Android") && l.Contains("startActivity"));
		Assert.DoesNotContain(game.Log, l => l.StartsWith("OpenURL"));

		// The Android stub reads INSTALLED_APPS again on each launch-intent lookup, so clearing it
		// here makes com.a.game count as not installed for the next click.
		System.Environment.SetEnvironmentVariable("INSTALLED_APPS", null);
		game.Log.Clear();
		game.Run("click AllianceManager InstallClick " + Table + "com.a.game/Btn");
		Assert.Contains("OpenURL market://details?id=com.a.game", game.Log);
		Assert.DoesNotContain(game.Log, l => l.Contains("startActivity"));
	}
}
