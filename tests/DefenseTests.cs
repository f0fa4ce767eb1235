/*
 * Plays the defense scene, where enemies walk in from both sides. Each test waits for an enemy to
 * reach an attack area, clicks one side's attack and checks what was destroyed or spawned and
 * which way the hero sprite faces.
 */
using UnityEngine;
using Xunit;

public class DefenseTests
{
	/// <summary>Runs frames until an enemy of the tag stands within 0.4 of x (the middle of an attack area).</summary>
	static GameObject Reach(GameRun game, string tag, float x)
	{
		// 200 waits of 0.05 s give an enemy about 10 s of game time to arrive before the test
		// fails.
		for (int i = 0; i < 200; i++)
		{
			var enemy = GameObject.FindGameObjectWithTag(tag);
			// Unity's overloaded bool makes a missing or destroyed object false, so only a live
			// enemy is measured.
			if (enemy && Mathf.Abs(enemy.transform.position.x - x) < 0.4f) return enemy;
			game.Run("wait 0.05");
		}
		throw new Xunit.Sdk.XunitException("no " + tag + " reached " + x);
	}

	[Fact]
	public void J18_TheHeroStrikesEnemiesFromBothSidesThenGoesBackToTheVillage()
	{
		using var game = new GameRun("Defense");
		Assert.Contains("text=\"0\"", game.Run("show goldLabel"));
		game.Run("wait 0.6");
		Assert.Equal("1", game.Run("count EnemyLeft"));
		Assert.Equal("0", game.Run("count EnemyRight"));
		var right = Reach(game, "EnemyRight", 1.2f);
		game.Run("click HeroDefenseManager AttackRightAction");
		Assert.Contains("hero1_ani2", game.Run("show heroSprite"));
		game.Run("wait 0.1");
		// A destroyed Unity object compares false, so this holds once the strike has removed the
		// enemy.
		Assert.False(right);
		string scene = game.Run("scene");
		Assert.Contains("enemyDestroyRight(Clone)", scene);
		Assert.Contains("attackEffectRight(Clone)", scene);
		Assert.Contains("attackEffectAdd(Clone)", scene);
		// A right strike flips the sprite to an x scale of −1, and a left strike sets it back to
		// 1.
		Assert.Equal(-1f, GameObject.Find("heroSprite").transform.localScale.x);
		var left = Reach(game, "EnemyLeft", -1.2f);
		game.Run("click HeroDefenseManager AttackLeftAction");
		game.Run("wait 0.1");
		Assert.False(left);
		Assert.Contains("enemyDestroyLeft(Clone)", game.Run("scene"));
		Assert.Equal(1f, GameObject.Find("heroSprite").transform.localScale.x);
		game.Run("click DefenseStageManager GoVillage");
		Assert.StartsWith("Village:", game.Run("scene"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AStrikeOnlyHitsItsOwnSide()
	{
		using var game = new GameRun("Defense");
		var left = Reach(game, "EnemyLeft", -1.2f);
		// A right strike while the enemy in reach is on the left must leave that enemy alive.
		game.Run("click HeroDefenseManager AttackRightAction");
		game.Run("wait 0.05");
		Assert.True(left);
		Assert.DoesNotContain("enemyDestroyLeft", game.Run("scene"));
	}

	[Fact]
	public void AStrikeTooEarlyMissesAndTheEnemyThatGetsThroughHitsTheHero()
	{
		using var game = new GameRun("Defense");
		game.Run("wait 0.5");
		var left = GameObject.FindGameObjectWithTag("EnemyLeft");
		// Clicked at 0.5 s, before the enemy reaches the area, the strike misses and the area's
		// checker returns to ready.
		game.Run("click HeroDefenseManager AttackLeftAction");
		game.Run("wait 0.15");
		Assert.Contains("enemyCheckCondition=\"ready\"", game.Run("show AttackLeft"));
		while (left) game.Run("wait 0.05");
		Assert.DoesNotContain("enemyDestroyLeft", game.Run("scene"));
		var effect = GameObject.Find("heroDamageEffect(Clone)");
		Assert.True(effect);
		Assert.Equal(new Vector3(-0.6f, -0.2f, 0f), effect.transform.position);
		game.Run("wait 0.7");
		Assert.False(effect);
	}
}
