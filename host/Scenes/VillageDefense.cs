// The example player's Village scene, rare heroes and boss defense: each boss prefab's number, energy bar and
// damage text, the countdown labels, the reward coins and rubies, the rare-hero detail view and the town's walls.
using UnityEngine;

public static partial class Scenes
{
	static partial void VillageDefense(NavigationManager nav, GameObject ui)
	{
		var defense = GameObject.Find("DefenseManager").GetComponent<DefenseManager>();
		var damageText = Kit.Prefab("bossDamageText", null, typeof(DamageTextObject));
		damageText.GetComponent<DamageTextObject>().targetType = "boss";
		var damageLabel = damageText.Add<tk2dTextMesh>();
		for (int n = 1; n <= defense.bossCollection.Length; n++)
		{
			var boss = defense.bossCollection[n - 1].GetComponent<BossControl>();
			boss.bossObjectNum = n;
			boss.moveType = "walk";
			boss.bossEnergybar = Kit.Make<tk2dUIProgressBar>("bossEnergybar", boss.gameObject);
			boss.damageNumLabel = damageLabel;
		}
		defense.coinObject.GetComponent<GoldAnimation>().pointType = "gold";
		defense.rubyObject.GetComponent<GoldAnimation>().pointType = "ruby";
		defense.timeLabel = Kit.Make<UILabel>("bossTimeLabel", ui);
		defense.timeLabe2Object = Kit.Obj("bossTimeLabel2", ui, false);
		defense.timeLabel2 = defense.timeLabe2Object.Add<UILabel>();

		var rarePopUp = nav.rareHeroPopup.transform.Find("RareHeroPopUp").GetComponent<RareHeroPopUp>();
		rarePopUp.detailHeroSprite = Kit.Make<UISprite>("detailHeroSprite", rarePopUp.rareHeroDetail);
		rarePopUp.detailHeroLevelLabel = Kit.Make<UILabel>("detailHeroLevelLabel", rarePopUp.rareHeroDetail);

		// Trigger walls around the heroes' field, clear of each other, the rare heroes' row and the buttons below.
		TownWall("top", 0f, 3.5f, 7f, 1f);
		TownWall("bottom", 0f, -2.8f, 7f, 1f);
		TownWall("left", -4.5f, 0.25f, 1f, 5.5f);
		TownWall("right", 4.5f, 0.25f, 1f, 5.5f);
	}

	static void TownWall(string side, float x, float y, float w, float h)
	{
		Kit.Obj("Wall_" + side).At(x, y).Body(w, h, true).Add<WallManager>().wallName = side;
	}
}
