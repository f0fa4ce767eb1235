/*
 * Plays PvP against a local game server. EnterPvp registers a nickname and opens the lounge,
 * SeatFirstHero seats a basic hero, and BattleAgainstAnotherPlayer sets up a rival and then
 * switches player id and save file to fight as a second player. Tests drive battles, shots and
 * dragon fire, and check tickets, score and results. Each battle test creates its own extra save
 * file and deletes it itself, since GameRun's Dispose deletes only the save that GameRun created.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PvpTests
{
	// Registers a nickname through the village's PvP entry and opens the Pvp lounge.
	static void EnterPvp(GameRun game, string nick)
	{
		game.Run("wait 1");
		// The first entry without a nickname leads to the nickname input; the second click, after
		// saving, opens the lounge.
		game.Run("click ServerDataManager PvpEnterButton");
		game.Run("type nickNameInput " + nick);
		game.Run("click ServerDataManager NickNameSave");
		game.Run("click ServerDataManager PvpEnterButton");
		game.Run("wait 0.5");
		// If the check fails, the whole log is attached to the message.
		Assert.True(game.Run("scene").StartsWith("Pvp:"), string.Join("\n", game.Log));
	}

	static void SeatFirstHero(GameRun game)
	{
		// Chooses seat 1, picks the first basic member and saves it as pvpHeroSit1; the ranking
		// pop-up is shown again afterwards.
		game.Run("click PvpManager SeatSelectAction 1");
		Assert.Contains("basicMemberList active", game.Run("show basicMemberList"));
		game.Run("click Basic1 MemberChageAction");
		Assert.Equal("1", game.Run("pref pvpHeroSit1"));
		Assert.Contains("rankingPop active", game.Run("show rankingPop"));
	}

	[Fact]
	public void AFailedPlayDataRequestKeepsTheCountsForTheNextSend()
	{
		using var game = new GameRun("Intro", true);
		EnterPvp(game, "Solo");
		// One ticket is marked used, and the server address is cleared so that sending the play
		// data fails. The count must survive, with no engine error.
		HeroInfoManager.Instance.ticketUsed = 1;
		string server = Environment.GetEnvironmentVariable("GAME_SERVER");
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		GameObject.Find("PvpServerManager").GetComponent<PvpServerManager>().StartCoroutine("PvpPlayDataControl");
		game.Run("wait 0.1");
		Assert.Empty(Engine.Errors);
		Assert.Equal(1, HeroInfoManager.Instance.ticketUsed);
		// With the server back, the next data check sends the count, and the label shows 5 − 1 = 4
		// tickets.
		Environment.SetEnvironmentVariable("GAME_SERVER", server);
		GameObject.Find("PvpServerManager").GetComponent<PvpServerManager>().PvpDataCheck();
		game.Run("wait 0.1");
		Assert.Contains("text=\"4\"", game.Run("show ticketLabel"));
	}

	/// <summary>Two players: the second plays against the team the first uploaded, and the dragon wins it.</summary>
	static GameRun BattleAgainstAnotherPlayer(string otherPrefs)
	{
		// The rival runs first on its own save, seats a hero and enters the lounge again after a
		// restart.
		var game = new GameRun("Intro", true, ("PLAYER_ID", "rival"));
		EnterPvp(game, "Rival");
		SeatFirstHero(game);
		game.Restart();
		game.Run("wait 1");
		game.Run("click ServerDataManager PvpEnterButton");
		game.Run("wait 0.5");
		// The same server process keeps running while the player id and the save file switch to a
		// second player.
		Environment.SetEnvironmentVariable("PLAYER_ID", "me");
		Environment.SetEnvironmentVariable("PREFS_FILE", otherPrefs);
		game.Restart();
		EnterPvp(game, "Me");
		SeatFirstHero(game);
		Assert.Equal("Me", game.Run("show nickNameLabel").Split('"')[1]);
		// A new player starts with 5 tickets.
		Assert.Contains("text=\"5\"", game.Run("show ticketLabel"));
		game.Run("click PvpBattleManager PvpPlayAction");
		Assert.Equal("1", game.Run("count userhero1"));
		Assert.Equal("1", game.Run("count opphero1"));
		return game;
	}

	// J19
	[Fact]
	public void TheDragonBurnsTheOpponentAndTheWinGoesToTheServer()
	{
		var prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		using (var game = BattleAgainstAnotherPlayer(prefs))
		{
			// Within 3 s the dragon attack ends the battle as a win: one ticket spent, 10 points
			// scored, fireCount at 2.
			game.Run("click PvpBattleManager DracarysButton");
			game.Run("wait 3");
			Assert.Equal("0", game.Run("count opphero1"));
			Assert.Equal("0", game.Run("count userhero1"));
			Assert.Contains("text=\"win\"", game.Run("show resultLabel"));
			Assert.Contains("text=\"4\"", game.Run("show ticketLabel"));
			Assert.Contains("text=\"10\"", game.Run("show scoreLabel"));
			Assert.Equal(2, HeroInfoManager.Instance.fireCount);

			// Auto switched on to start a battle and then off plays only that one battle in 30 s,
			// spending one ticket.
			game.Run("click PvpManager AutoPvpPlayOnOff");
			game.Run("click PvpBattleManager PvpPlayAction");
			game.Run("click PvpManager AutoPvpPlayOnOff");
			game.Run("wait 30");
			Assert.Contains("text=\"3\"", game.Run("show ticketLabel"));
			// Left on, auto play keeps starting battles until every ticket is spent.
			game.Run("click PvpManager AutoPvpPlayOnOff");
			game.Run("click PvpBattleManager PvpPlayAction");
			game.Run("wait 90");
			Assert.Contains("text=\"0\"", game.Run("show ticketLabel"));
			Assert.Empty(Engine.Errors);
		}
		File.Delete(prefs);
	}

	[Fact]
	public void TheHitThatEmptiesAHerosEnergyRemovesItAndAShotAtAnEmptySeatIsDropped()
	{
		var prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		using (var game = BattleAgainstAnotherPlayer(prefs))
		{
			var battle = GameObject.Find("PvpBattleManager").GetComponent<PvpBattleManager>();
			// Shots aimed at seat 2, which holds no hero, must be destroyed within one frame
			// without errors.
			var shots = new[] { UnityEngine.Object.Instantiate(battle.oppAttackEffect), UnityEngine.Object.Instantiate(battle.userAttackEffect) };
			shots[0].GetComponent<PvpAttackOpp>().targetSeatNum = 2;
			shots[1].GetComponent<PvpAttackUser>().targetSeatNum = 2;
			game.Run("wait 0.02");
			Assert.Empty(Engine.Errors);
			Assert.True(shots[0] == null && shots[1] == null);
			// 8000 damage removes the opponent's only hero for a win. In the next battle, the
			// player's hero hit for its full energy is removed and the battle is lost.
			GameObject.FindGameObjectWithTag("opphero1").SendMessage("OppDamageEffect", 8000);
			game.Run("wait 0.02");
			Assert.Equal(("0", "win"), (game.Run("count opphero1"), HeroInfoManager.Instance.pvpResultString));
			game.Run("click PvpBattleManager PvpPlayAction");
			GameObject.FindGameObjectWithTag("userhero1").SendMessage("HeroDamageEffect", HeroInfoManager.Instance.pvpMyHeroEnergyNum[0]);
			game.Run("wait 0.02");
			Assert.Equal(("0", "lose"), (game.Run("count userhero1"), HeroInfoManager.Instance.pvpResultString));
		}
		File.Delete(prefs);
	}

	[Fact]
	public void FireIsSpentOnlyWhileNotInfiniteAndALostBattleScoresNothing()
	{
		var prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
		using (var game = BattleAgainstAnotherPlayer(prefs))
		{
			var battle = GameObject.Find("PvpBattleManager").GetComponent<PvpBattleManager>();
			HeroInfoManager.Instance.fireInfinite = 1;
			battle.DracarysButton();
			Assert.Equal(3, HeroInfoManager.Instance.fireCount);
			HeroInfoManager.Instance.fireInfinite = 0;
			HeroInfoManager.Instance.fireCount = 0;
			battle.DracarysButton();
			game.Run("wait 0.1");
			Assert.Equal(4, HeroInfoManager.Instance.fireCount);
			// Destroying the player's only hero loses the battle, ends play mode, clears the
			// opponent and scores nothing.
			GameObject.FindGameObjectWithTag("userhero1").SendMessage("DestroyHero");
			game.Run("wait 0.1");
			Assert.Equal("lose", HeroInfoManager.Instance.pvpResultString);
			Assert.False(HeroInfoManager.Instance.pvpPlayMode);
			Assert.Equal("0", game.Run("count opphero1"));
			Assert.Contains("text=\"0\"", game.Run("show scoreLabel"));
		}
		File.Delete(prefs);
	}
}
