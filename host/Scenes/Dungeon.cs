// The example player's Dungeon scene: the slime dungeon: the stage, slime and hero-team managers, the ads,
// the cover, game-over and exit pop-ups, the walls, and the heroes, slimes, monsters and effects it spawns.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static void Dungeon()
	{
		Kit.KeptManagers();
		// The scene's own StageInfoManager starts at floor 1 (it is dropped when one is kept from the village).
		Engine.SceneObjects.Last(o => o.name == "StageInfoManager").GetComponent<StageInfoManager>().floorNum = 1;
		var ui = Kit.Obj("UI Root");

		var stage = Kit.Make<DungeonStageManager>("DungeonStageManager");
		var cover = stage.coverObject = Kit.Obj("coverObject", ui, false);
		stage.popFloorNumLabel = Kit.Make<UILabel>("popFloorNumLabel", cover);
		stage.floorNumLabel = Kit.Make<UILabel>("floorNumLabel", ui);
		stage.gameOverPopup = Kit.Obj("gameOverPopup", ui, false);
		stage.gameOverPopup.Add<GameOverPopup>();
		stage.exitPopUp = Kit.Obj("exitPopUp", ui, false);
		stage.adViewCheckPop = Kit.Obj("adViewCheckPop", ui, false);
		var bottom = stage.bottomUiObject = Kit.Obj("bottomUiObject", ui);
		stage.freeSpeedUpBt = Kit.Obj("freeSpeedUpBt", bottom, false);
		stage.paidSpeedUpBt = Kit.Obj("paidSpeedUpBt", bottom, false);
		stage.speedUpBtSprite = Kit.Make<UISprite>("speedUpBtSprite", stage.freeSpeedUpBt);
		stage.speedUpBtSprite2 = Kit.Make<UISprite>("speedUpBtSprite2", stage.paidSpeedUpBt);
		stage.speedUpCountNowLabel = Kit.Make<UILabel>("speedUpCountNowLabel", stage.freeSpeedUpBt);
		stage.speedPlayMark = Kit.Obj("speedPlayMark", bottom, false);

		var slimes = Kit.Make<SlimeManager>("SlimeManager");
		slimes.slimeSet = Kit.Prefabs(65, n => DungeonEnemy("slime" + n, "slime"));
		slimes.monsterSet = Kit.Prefabs(5, n => DungeonEnemy("monster" + n, "monster"));
		slimes.slimeInfoUI = Kit.Obj("slimeInfoUI", ui, false);
		slimes.slimeEnergySlider = Kit.Make<UISlider>("slimeEnergySlider", slimes.slimeInfoUI);
		slimes.slimeNameLabel = Kit.Make<UILabel>("slimeNameLabel", slimes.slimeInfoUI);
		slimes.damageEffect = Effect("slimeDamageEffect");
		slimes.disappearEffect = Effect("disappearEffect");
		slimes.slimeAttackEffect = Kit.Prefabs(3, n => Kit.Prefab("slimeAttackEffect" + n, "slimeAttack", typeof(SlimeAttackEffect)).Body(0.4f, 0.4f, true));
		slimes.dungeonBg = Kit.Make<tk2dSprite>("dungeonBg");

		var team = Kit.Make<HeroTeamManager>("HeroTeamManager");
		team.heroObjectList = Kit.Prefabs(40, n => DungeonHero("Hero" + n, "hero" + n, n, typeof(tk2dSpriteAnimator), typeof(HeroDungeonControl)));
		team.rareHeroObjectList = Kit.Prefabs(30, n => DungeonHero("RareHero" + n, "rarehero", n, typeof(RareHeroDungeonControl)));
		team.heroAttackEffect = Kit.Prefabs(4, n => Kit.Prefab("heroAttackEffect" + n, null, typeof(AttackEffect)));
		team.rareHeroAttackEffect = Kit.Prefabs(30, n => Kit.Prefab("rareHeroAttackEffect" + n, null, typeof(AttackEffect)));
		team.heroDamageEffect = Effect("heroDamageEffect");

		Kit.Make<UnityAdsManager>("UnityAdsManager");
		Kit.Make<AdMobBanner>("AdmobManager");

		// Walls just outside the field: they push back whatever but a slime shot strays onto them.
		foreach (var (side, x, y, w, h) in new[] { ("top", -3f, 1.5f, 10f, 1f), ("bottom", -3f, -2.5f, 10f, 1f), ("left", -7.5f, -0.6f, 1f, 4f), ("right", 0.5f, -0.6f, 1f, 4f) })
			Kit.Obj("wall_" + side).At(x, y).Body(w, h, true).Add<WallDungeon>().wallName = side;
		Kit.FillEmpty();
	}

	/// <summary>A slime or monster: EnemyControl, tag slime, and its damage text.</summary>
	static GameObject DungeonEnemy(string name, string type)
	{
		var enemy = Kit.Prefab(name, "slime", typeof(EnemyControl));
		enemy.GetComponent<tk2dSprite>().SetSprite(name);
		var control = enemy.GetComponent<EnemyControl>();
		control.monsterType = type;
		control.damageNumLabel = DamageText(name + "DamageText", "slime");
		return enemy;
	}

	/// <summary>A dungeon hero (normal or rare): its control script, sprite, collider, energy bar and damage text.</summary>
	static GameObject DungeonHero(string name, string tag, int n, params Type[] scripts)
	{
		var hero = Kit.Prefab(name, tag, scripts).Body();
		bool rare = tag == "rarehero";
		hero.GetComponent<tk2dSprite>().SetSprite((rare ? "nhero" : "hero") + n);
		var bar = Kit.Make<tk2dUIProgressBar>("heroEnergybar", hero);
		bar.Value = 1;
		var text = DamageText(name + "DamageText", "hero");
		if (rare)
		{
			var control = hero.GetComponent<RareHeroDungeonControl>();
			control.heroType = "rare";
			control.heroIdNum = n;
			control.heroEnergybar = bar;
			control.damageNumLabel = text;
		}
		else
		{
			var control = hero.GetComponent<HeroDungeonControl>();
			control.heroType = "hero";
			control.heroIdNum = n;
			control.heroEnergybar = bar;
			control.damageNumLabel = text;
		}
		return hero;
	}

	/// <summary>A damage number: a text mesh that rises and goes (DamageTextObject).</summary>
	static tk2dTextMesh DamageText(string name, string targetType)
	{
		var text = Kit.Prefab(name, null, typeof(tk2dTextMesh), typeof(DamageTextObject));
		text.GetComponent<DamageTextObject>().targetType = targetType;
		return text.GetComponent<tk2dTextMesh>();
	}
}
