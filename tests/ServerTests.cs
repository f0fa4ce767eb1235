/*
 * Runs the game against a local game server to test backup, restore, nickname checks, device
 * change, the blacklist, the shop counter upload and coupons. Village starts a game with the
 * server and waits a second in the intro. Label reads a UI label's text out of the show output,
 * and Active tells whether an object is on. FirstBackup takes the nickname path that a first
 * backup needs, so later steps find a registered player.
 */
using System;
using UnityEngine;
using Xunit;

public class ServerTests
{
	static GameRun Village(params (string, string)[] env)
	{
		var game = new GameRun("Intro", true, env);
		game.Run("wait 1");
		return game;
	}

	static string Label(GameRun game, string name)
	{
		string shown = game.Run("show " + name);
		int at = shown.IndexOf("text=\"");
		// Skips the 6 characters of text=" and reads up to the next quote, so text="carl" gives
		// carl.
		return shown.Substring(at + 6, shown.IndexOf('"', at + 6) - at - 6);
	}

	/// <summary>
	/// Matches "name active" exactly, so "name inactive" does not count.
	/// </summary>
	static bool Active(GameRun game, string name) { return game.Run("show " + name).Contains(name + " active"); }

	/// <summary>Backs up through the nickname pop-up with a free name.</summary>
	static void FirstBackup(GameRun game, string nick)
	{
		game.Run("click ServerDataManager DataBackUpButton");
		game.Run("click ServerDataManager DataBackUpCheckPop");
		game.Run("wait 0.1");
		game.Run("type nickNameInput " + nick);
		game.Run("click ServerDataManager NickNameSave");
		game.Run("wait 0.1");
	}

	[Fact]
	public void J20_ANewNicknameIsRegisteredThenTheBackupIsInsertedThenUpdated()
	{
		using var game = Village();
		game.Run("click ServerDataManager DataBackUpButton");
		// The backup button first opens a server confirmation, and confirming without a nickname
		// opens the nickname pop-up.
		Assert.True(Active(game, "serverCheckUpdate"));
		game.Run("click ServerDataManager DataBackUpCheckPop");
		game.Run("wait 0.1");
		Assert.True(Active(game, "nickNamePopup"));
		game.Run("type nickNameInput carl");
		game.Run("click ServerDataManager NickNameSave");
		game.Run("wait 0.1");
		// Saving the nickname stores it and inserts the backup; the success pop-up is gone 3 s
		// later.
		Assert.Equal("carl", game.Run("pref pvpMyNickName"));
		Assert.Equal("server_result_insertok", Label(game, "resultPopUpMessage"));
		game.Run("wait 3");
		Assert.False(Active(game, "successSavePop"));
		game.Run("click ServerDataManager DataBackUpCheckPop");
		game.Run("wait 0.1");
		// A second backup skips the nickname and updates the existing data.
		Assert.False(Active(game, "nickNamePopup"));
		Assert.Equal("server_result_updateok", Label(game, "resultPopUpMessage"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void J21_TheRestoreWritesTheBackupBackAndTheNextStartShowsIt()
	{
		using var game = Village();
		game.Run("click NavigationManager SettingPopOpen");
		game.Run("wait 0.1");
		// Restore stays disabled until a backup exists.
		Assert.False(Active(game, "restoreBtEnable"));
		Assert.True(Active(game, "restoreBtDisable"));
		FirstBackup(game, "dora");
		game.Run("wait 3");
		game.Run("click NavigationManager SettingPopOpen");
		game.Run("wait 0.1");
		Assert.True(Active(game, "restoreBtEnable"));
		Assert.False(Active(game, "restoreBtDisable"));
		game.Run("click NavigationManager SettingPopClose");
		string heroes = game.Run("pref LevelHero1");
		// Spawning a hero changes LevelHero1 after the backup, so the restore has a change to
		// undo.
		game.Run("click HeroSpawnManager HeroSpawnAction");
		Assert.NotEqual(heroes, game.Run("pref LevelHero1"));
		game.Run("click ServerDataManager DataRestoreButtonClick");
		Assert.True(Active(game, "serverCheckRestore"));
		game.Run("click ServerDataManager DataRestoreCheckPop");
		game.Run("wait 0.1");
		// The restore reports game over and asks to quit only after 3 s. The next launch shows the
		// restored LevelHero1 and a spawn achievement of 0.
		Assert.Equal("server_result_gameover", Label(game, "resultPopUpMessage"));
		Assert.False(Engine.QuitRequested);
		game.Run("wait 3");
		Assert.True(Engine.QuitRequested);
		game.Restart();
		game.Run("wait 1");
		Assert.Equal(heroes, game.Run("pref LevelHero1"));
		Assert.Equal("0", game.Run("pref spawnNowAchiv"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ARestoreWithoutBackupSaysThereIsNoDataAndStillQuits()
	{
		using var game = Village();
		game.Run("click ServerDataManager DataRestoreButtonClick");
		game.Run("click ServerDataManager DataRestoreCheckPop");
		game.Run("wait 0.1");
		// With no backup stored, restore reports no data and still quits after 3 s.
		Assert.Equal("server_result_restore_nodata", Label(game, "resultPopUpMessage"));
		game.Run("wait 3");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void TheRestoreReadsEveryFieldInTheOrderTheBackupSentIt()
	{
		using var game = Village();
		var keys = new[] { "SavedGold", "SavedRuby", "SavedStone", "evolutionMaxAchiv", "dungeonPlayMaxAchiv", "ClearHeroLevel", "LevelHero3",
			"UpgradeLevelHero1", "LevelRareHero2", "powerup_ring", "powerup_gold", "guardian_5", "bossClear", "bossKill4", "bossReward9",
			"slimeClearNumSaved", "slimeRewardNumSaved", "godMonsterLevel7", "godMonsterClear2", "ClearDungeonStage", "DontEvoHero6",
			"RandomRareHero3", "item_cooltime", "item_autoruby", "itemActivation_autoevolution", "speedUpInfinite", "moveItemActivate",
			"SpeedPack", "SpecialPack10", "reviewRequestCheck" };
		// Each key gets its own value 100 + i, so a field read into another key's slot shows the
		// wrong number: SavedGold 100, SavedRuby 101, and so on.
		for (int i = 0; i < keys.Length; i++) StatController.instance.SetPrefs(keys[i], 100 + i);
		FirstBackup(game, "ed");
		// Each key is overwritten with 1 after the backup, so any value seen afterwards must come
		// from the restore.
		foreach (var key in keys) StatController.instance.SetPrefs(key, 1);
		game.Run("click ServerDataManager DataRestoreCheckPop");
		game.Run("wait 0.1");
		for (int i = 0; i < keys.Length; i++) Assert.Equal(keys[i] + "=" + (100 + i), keys[i] + "=" + game.Run("pref " + keys[i]));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NicknamesWithSpecialCharactersEmptyOrHeldByAnotherIdAreRefused()
	{
		using var game = Village(("PLAYER_ID", "other"));
		FirstBackup(game, "taken");
		// Another id takes the name "taken" first; player1 then tries names against the same
		// server.
		Environment.SetEnvironmentVariable("PLAYER_ID", "player1");
		game.Restart();
		game.Run("wait 1");
		game.Run("click ServerDataManager DataBackUpCheckPop");
		game.Run("wait 0.1");
		game.Run("type nickNameInput a&b");
		game.Run("click ServerDataManager NickNameSave");
		game.Run("wait 0.1");
		// A name with & is refused as a special character.
		Assert.Equal("server_nickcheck_spcha", Label(game, "nickNameGuideLabel"));
		// An empty name is refused at once, with no wait before the check.
		game.Run("type nickNameInput");
		game.Run("click ServerDataManager NickNameSave");
		Assert.Equal("server_nickcheck_null", Label(game, "nickNameGuideLabel"));
		game.Run("type nickNameInput taken");
		game.Run("click ServerDataManager NickNameSave");
		game.Run("wait 0.1");
		// A name held by another id is refused by the server.
		Assert.Equal("server_nickcheck_rep", Label(game, "nickNameGuideLabel"));
		game.Run("type nickNameInput a-b_c.d");
		game.Run("click ServerDataManager NickNameSave");
		game.Run("wait 0.1");
		// Hyphen, underscore and dot are accepted.
		Assert.Equal("a-b_c.d", game.Run("pref pvpMyNickName"));
	}

	[Fact]
	public void J22_AnotherDeviceGetsThePopUpWhichMovesTheSaveOrQuits()
	{
		using var game = Village();
		FirstBackup(game, "fay");
		game.Run("wait 6");
		// The device that made the backup sees no pop-up.
		Assert.False(Active(game, "deviceCheckPopUp"));
		Environment.SetEnvironmentVariable("ANDROID_ID", "device2");
		game.Restart();
		game.Run("wait 7");
		Assert.True(Active(game, "deviceCheckPopUp"), string.Join("\n", game.Log));
		// Moving the save to device2 closes the pop-up and keeps it away at device2's next start.
		// Back on device1 the pop-up shows again, and cancel quits.
		game.Run("click ServerDataManager DeviceChangeRun");
		Assert.False(Active(game, "deviceCheckPopUp"));
		game.Restart();
		game.Run("wait 7");
		Assert.False(Active(game, "deviceCheckPopUp"));
		Environment.SetEnvironmentVariable("ANDROID_ID", "device1");
		game.Restart();
		game.Run("wait 7");
		game.Run("click NavigationManager DeviceCheckCancel");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void ABlackListedIdSeesTheNoticeAndTheGameQuits8sLater()
	{
		using var game = Village(("STUB_BLACKLIST", "cheater"), ("PLAYER_ID", "cheater"));
		game.Run("wait 4");
		// The notice appears between 4 and 5 s after the intro's first second, and the quit comes
		// between 7.5 and 8.5 s after the notice.
		Assert.False(Active(game, "hakingUserPop"));
		game.Run("wait 1");
		Assert.True(Active(game, "hakingUserPop"));
		game.Run("wait 7.5");
		Assert.False(Engine.QuitRequested);
		game.Run("wait 1");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void J23_TheShopCountersAreUploadedAndACouponPaysOnce()
	{
		using var game = Village(("STUB_COUPONS", "DAY1=100;5"));
		var shop = GameObject.Find("ServerShopManager").GetComponent<ServerShopManager>();
		shop.speedPack = 2;
		// Purchase uploads the shop counters and resets them to 0 once the upload succeeds.
		game.Run("click ServerShopManager PurchaseAction");
		Assert.Equal(0, shop.speedPack);
		game.Run("click NavigationManager DailyCouponPopOpen");
		game.Run("click ServerShopManager CouponInputAction");
		// Empty input asks for a code and an unknown code is refused. The configured DAY1 then
		// pays 100 rubies and 5 stones once, and using it again reports it as used and pays
		// nothing.
		Assert.Equal("coupon_needinput", Label(game, "messageLabel"));
		game.Run("type couponNumInput NOPE");
		game.Run("click ServerShopManager CouponInputAction");
		Assert.Equal("DailyCoupon_nocoupon", Label(game, "messageLabel"));
		int rubies = CoinManager.Instance.Rubys, stones = CoinManager.Instance.Stones;
		game.Run("type couponNumInput DAY1");
		game.Run("click ServerShopManager CouponInputAction");
		Assert.Equal("DailyCoupon_reward", Label(game, "messageLabel"));
		Assert.Equal((rubies + 100).ToString(), game.Run("pref SavedRuby"));
		Assert.Equal((stones + 5).ToString(), game.Run("pref SavedStone"));
		game.Run("click ServerShopManager CouponInputAction");
		Assert.Equal("DailyCoupon_used", Label(game, "messageLabel"));
		Assert.Equal((rubies + 100).ToString(), game.Run("pref SavedRuby"));
	}

	[Fact]
	public void OfflineTheCouponAsksToCheckTheNetworkAndTheShopKeepsItsCounters()
	{
		using var game = Village(("OFFLINE", "1"), ("STUB_COUPONS", "DAY1=100;5"));
		var shop = GameObject.Find("ServerShopManager").GetComponent<ServerShopManager>();
		shop.speedPack = 2;
		game.Run("click ServerShopManager PurchaseAction");
		// Offline, the upload fails and the counters stay at 2.
		Assert.Equal(2, shop.speedPack);
		game.Run("type couponNumInput DAY1");
		game.Run("click ServerShopManager CouponInputAction");
		Assert.Equal("coupon_checkinternet", Label(game, "messageLabel"));
	}

	[Fact]
	public void WithoutTheServerTheCouponAsksToCheckTheNetworkAndPaysNothing()
	{
		// No server is started, and the constructor has cleared GAME_SERVER, so the coupon cannot
		// be checked and no rubies are paid.
		using var game = new GameRun();
		game.Run("wait 1");
		string rubies = game.Run("pref SavedRuby");
		game.Run("type couponNumInput DAY1");
		game.Run("click ServerShopManager CouponInputAction");
		Assert.Equal("coupon_checkinternet", Label(game, "messageLabel"));
		Assert.Equal(rubies, game.Run("pref SavedRuby"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ABackupPartThatFailsKeepsItsMessageWhenAnotherSucceedsLater()
	{
		using var game = Village();
		FirstBackup(game, "gil");
		var data = GameObject.Find("ServerDataManager").GetComponent<ServerDataManager>();
		string server = Environment.GetEnvironmentVariable("GAME_SERVER");
		// Only the player-data part is started without the server address. The game-data part,
		// started after it, succeeds, yet the fail message stays.
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		data.StartCoroutine("DataBackUp_PlayerData");
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		data.StartCoroutine("DataBackUp_GameData");
		game.Run("wait 0.1");
		Assert.Equal("server_result_fail", Label(game, "resultPopUpMessage"));
	}

	[Fact]
	public void ARestoreWithoutTheServerSaysItFailed()
	{
		using var game = new GameRun();
		game.Run("wait 1");
		// Without a server, the restore reports failure.
		game.Run("click ServerDataManager DataRestoreButtonClick");
		game.Run("click ServerDataManager DataRestoreCheckPop");
		game.Run("wait 0.1");
		Assert.Equal("server_result_fail", Label(game, "resultPopUpMessage"));
	}

	[Fact]
	public void J25_TheServerTestShowsThePlayerAndLogsTheSavedAnswer()
	{
		// The ServerTest scene shows the player id on its debug label and, once the save answer
		// arrives, logs the expected completion line.
		using var game = new GameRun("ServerTest", true, ("PLAYER_ID", "tester"));
		game.Run("wait 0.1");
		Assert.Equal("tester", Label(game, "debugingLabel"));
		Assert.Contains("데이터 저장이 완료되었습니다.", game.Log);
	}
}
