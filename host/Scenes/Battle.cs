// The example player's Battle scene: the god battle. The managers, the result and exit pop-ups, four walls,
// and the prefabs: ten gods, their three shots, thirty battle rare heroes with their attack effects, and the effects.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds everything before FillEmpty, so only fields these steps leave empty get placeholder
	/// children.
	/// </summary>
	static void Battle()
	{
		Kit.KeptManagers();
		var ui = Kit.Obj("UI Root");

		var stage = Kit.Make<BattleStageManager>("BattleStageManager");
		// Both pop-ups start inactive under the UI root; the contents object sits inside
		// gameOverPopup and carries BattleClearPopup.
		stage.exitPopupObject = Kit.Obj("exitPopupObject", ui, false);
		stage.gameOverPopup = Kit.Obj("gameOverPopup", ui, false);
		stage.gameOverPopupContents = Kit.Obj("gameOverPopupContents", stage.gameOverPopup, false);
		stage.gameOverPopupContents.Add<BattleClearPopup>();
		stage.damageEffect = Effect("damageEffect");
		stage.destroyEffect = Effect("destroyEffect");
		Kit.Make<AdMobBanner>("AdmobManager");
		Kit.Make<UnityAdsBattleManager>("UnityAdsBattleManager");

		// One damage-text prefab serves all ten gods: each control's damageNumLabel points at the
		// same text mesh.
		var damageText = Kit.Prefab("damageText", null, typeof(tk2dTextMesh), typeof(DamageTextObject));
		damageText.GetComponent<DamageTextObject>().targetType = "god";
		var gods = Kit.Make<GodManager>("GodManager");
		// Prefabs numbers from 1, so GodMon1 to GodMon10 get sprites godMon1 to godMon10 and
		// monster types god1 to god10.
		gods.godMonsterObject = Kit.Prefabs(10, n =>
		{
			var god = Kit.Prefab("GodMon" + n, "godmon", typeof(Animator), typeof(GodBattleControl));
			god.GetComponent<tk2dSprite>().SetSprite("godMon" + n);
			var control = god.GetComponent<GodBattleControl>();
			control.monsterType = "god" + n;
			control.damageNumLabel = damageText.GetComponent<tk2dTextMesh>();
			return god;
		});
		// Three 1×1 trigger boxes tagged godattack.
		gods.godAttackEffect = Kit.Prefabs(3, n => Kit.Prefab("godAttack" + n, "godattack", typeof(BattleAttackGod)).Body(1, 1, true));
		gods.damageEffect = Effect("godDamageEffect");
		gods.disappearEffect = Effect("godDisappearEffect");
		gods.godEnergySet = Kit.Obj("godEnergySet", ui);
		gods.godEnergySlider = Kit.Make<UISlider>("godEnergySlider", gods.godEnergySet);

		var heroText = Kit.Prefab("heroDamageText", null, typeof(tk2dTextMesh), typeof(DamageTextObject));
		heroText.GetComponent<DamageTextObject>().targetType = "hero";
		var heroes = Kit.Make<BattleHeroManager>("BattleHeroManager");
		heroes.rareHeroCharacter = Kit.Prefabs(30, n =>
		{
			// Each hero has a solid 1×1 box, heroIdNum 1 to 30 and an energy-bar child set full
			// (Value 1).
			var hero = Kit.Prefab("BattleRareHero" + n, "rarehero", typeof(RareHeroBattleControl)).Body();
			hero.GetComponent<tk2dSprite>().SetSprite("nhero" + n);
			var control = hero.GetComponent<RareHeroBattleControl>();
			control.heroIdNum = n;
			control.heroType = "rarehero" + n;
			control.heroEnergybar = Kit.Make<tk2dUIProgressBar>("heroEnergybar", hero);
			control.heroEnergybar.Value = 1;
			control.damageNumLabel = heroText.GetComponent<tk2dTextMesh>();
			return hero;
		});
		// Attack effects get no collider.
		heroes.rareHeroAttackEffect = Kit.Prefabs(30, n => Kit.Prefab("battleRareHeroAttack" + n, null, typeof(BattleAttackHero)));
		heroes.heroDamageEffect = Effect("heroDamageEffect");

		// Walls where the heroes may be dragged to, clear of one another.
		BattleWall("top", 0, 3.5f, 14, 1);
		// Top and bottom are 14 wide at y 3.5 and -4.5; left and right are 4 tall at x -8 and 2.5;
		// all are triggers named Wall_ plus the side.
		BattleWall("bottom", 0, -4.5f, 14, 1);
		BattleWall("left", -8, 0, 1, 4);
		BattleWall("right", 2.5f, 0, 1, 4);
		// Runs last so it fills only what the builder left empty.
		Kit.FillEmpty();
	}

	static void BattleWall(string side, float x, float y, float w, float h)
	{
		Kit.Obj("Wall_" + side).At(x, y).Body(w, h, true).Add<WallBattle>().wallName = side;
	}
}
