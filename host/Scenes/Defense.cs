// The example player's Defense scene: the defense mini-game. The hero stands at the origin with EnemyManager;
// right enemies start 7 units right of it and left ones 8.2 units left, both 0.2 low, and each walks 8 units
// to the hero, so the attack areas beside the hero lie across both paths.
using UnityEngine;

public static partial class Scenes
{
	static void Defense()
	{
		Kit.KeptManagers();
		var ui = Kit.Obj("UI Root");
		Kit.Make<DefenseStageManager>("DefenseStageManager", ui);

		var enemies = Kit.Make<EnemyManager>("EnemyManager");
		enemies.defenseEnemyRightSet = new[] { DefenseEnemy("enemyRight", "EnemyRight", "right") };
		enemies.defenseEnemyLeftSet = new[] { DefenseEnemy("enemyLeft", "EnemyLeft", "left") };
		enemies.enemyDestroyRight = new[] { DefenseEnemyDestroy("enemyDestroyRight", "right") };
		enemies.enemyDestroyLeft = new[] { DefenseEnemyDestroy("enemyDestroyLeft", "left") };
		enemies.attackEffectRight = Effect("attackEffectRight");
		enemies.attackEffectLeft = Effect("attackEffectLeft");
		enemies.attackEffectAdd = Effect("attackEffectAdd");

		Kit.Obj("AttackRight").At(1.2f, -0.2f).Body(1.6f, 1f, true).Add<AttackRight>();
		Kit.Obj("AttackLeft").At(-1.2f, -0.2f).Body(1.6f, 1f, true).Add<AttackLeft>();

		var hero = Kit.Make<HeroDefenseManager>("HeroDefenseManager");
		hero.heroSprite = Kit.Make<tk2dSprite>("heroSprite", hero.gameObject);
		hero.heroSprite.SetSprite("hero1");
		hero.attackLeftBt = Kit.Obj("attackLeftBt", ui);
		hero.attackRightBt = Kit.Obj("attackRightBt", ui);
		hero.heroDamageEffect = Effect("heroDamageEffect");
		Kit.FillEmpty();
	}

	static GameObject DefenseEnemy(string name, string tag, string type)
	{
		var enemy = Kit.Prefab(name, tag, typeof(EnemyObjectControll)).Body();
		enemy.GetComponent<EnemyObjectControll>().enemyType = type;
		enemy.GetComponent<tk2dSprite>().SetSprite(name);
		return enemy;
	}

	static GameObject DefenseEnemyDestroy(string name, string type)
	{
		var effect = Kit.Prefab(name, null, typeof(EnemyDestroyEffect));
		effect.GetComponent<EnemyDestroyEffect>().destroyType = type;
		effect.GetComponent<tk2dSprite>().SetSprite(name);
		return effect;
	}
}
