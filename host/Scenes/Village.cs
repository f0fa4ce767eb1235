// The example player's Village scene: the managers, every object the village scripts find by name,
// the pop-ups with their list rows, and the prefabs the village spawns.
using System;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Order matters: rows are numbered i+1, the first four cost gold and the rest ruby, and only
	/// cooltime is stored as float.
	/// </summary>
	static readonly string[] items = { "amount", "cooltime", "count", "levelup", "autospawn", "autoevolution", "autoruby" };
	/// <summary>
	/// Every row costs gold except the gold row, which costs ruby.
	/// </summary>
	static readonly string[] powerUps = { "weapon", "armor", "boot", "shield", "ring", "arrow", "gold" };
	static readonly string[] missions = { "evolution", "spawn", "dungeonPlay", "dungeonClear", "bossKill", "guardianCall" };

	static void Village()
	{
		Kit.KeptManagers();
		var ui = Kit.Obj("UI Root");

		var nav = Kit.Make<NavigationManager>("NavigationManager");
		nav.gameObject.Add<AdMobBanner>();
		nav.listUpgradeEffect = Effect("listUpgradeEffect");

		var heroes = Kit.Make<HeroManager>("HeroManager");
		heroes.limitHeroNum = 40;
		heroes.heroObjectList = Kit.Prefabs(40, VillageHero);
		heroes.heroAttackObject = Kit.Prefabs(4, n => Effect("heroAttackEffect" + n, typeof(HeroAttack)));
		heroes.heroSpawnEffect = Effect("heroSpawnEffect");
		heroes.heroEvolutionEffect = Effect("heroEvolutionEffect");
		heroes.newHeroEffect = Effect("newHeroEffect", typeof(EffectsInside)).Tagged("Firework");

		Kit.Make<HeroSpawnManager>("HeroSpawnManager", ui);
		var upgrades = Kit.Make<ItemUpgradeManager>("ItemUpgradeManager");
		upgrades.autoRubyReward = Kit.Prefab("autoRubyReward", "reward_ruby", typeof(RewardRuby)).Body();
		Kit.Make<PowerUpManager>("PowerUpManager");
		var guardians = Kit.Make<GuardianManager>("GuardianManager");
		guardians.bigGuardianAnim = Kit.Prefabs(7, n => Kit.Prefab("bigGuardian" + n, "big_guardian", typeof(GuardianControl)));
		guardians.callEffect = Effect("callEffect").Tagged("CallBgEffect");
		var rare = Kit.Make<RareHeroManager>("RareHeroManager");
		rare.rareHeroTypeAmount = 30;
		rare.rareHeroInTown = Kit.Prefabs(30, n => Kit.Prefab("rareHero" + n, "rarehero_intown", typeof(RareHeroControl)).Body());
		// IDs follow array position, 1 to 30.
		foreach (var (r, n) in rare.rareHeroInTown.Select((r, i) => (r, i + 1))) r.GetComponent<RareHeroControl>().rareheroIdNum = n;
		rare.rareHeroAttackObject = Kit.Prefabs(30, n => Effect("rareHeroAttackEffect" + n, typeof(HeroAttack)));
		var defense = Kit.Make<DefenseManager>("DefenseManager");
		defense.bossCollection = Kit.Prefabs(10, n => Kit.Prefab("Boss" + n + "Mob", "boss", typeof(BossControl), typeof(tk2dSpriteAnimator)));
		defense.destroyEffect = Effect("bossDestroyEffect");
		defense.damageEffect = Effect("bossDamageEffect");
		defense.coinObject = Effect("coinObject", typeof(GoldAnimation));
		defense.rubyObject = Effect("rubyObject", typeof(GoldAnimation));
		Kit.Make<MoveManager>("MoveManager", ui);
		Kit.Make<ServerDataManager>("ServerDataManager");
		Kit.Make<ServerShopManager>("ServerShopManager");
		Kit.Make<SettingManager>("SettingManager");
		// Both launchers sit at y -4, 2.5 either side of centre, with 1×1 boxes so taps can hit
		// them.
		Kit.Obj("PvpLauncher", ui).At(2.5f, -4f).Body().Add<PvpLauncher>();
		Kit.Obj("PackageLauncher", ui).At(-2.5f, -4f).Body().Add<PackageLauncher>();
		Kit.Make<SoundMuteButton>("SoundMuteButton", Popup(nav, "popUpSetting", ui));

		// Pop-ups and their rows; each pop-up starts closed.
		foreach (var (name, i) in items.Select((n, i) => (n, i)))
		{
			// Popup is called on every pass but creates the pop-up only once, so all rows share
			// one parent.
			var row = Kit.Make<ItemListItems>("Item_" + name, Popup(nav, "popUpItems", ui));
			row.itemListNum = i + 1;
			row.itemListName = name;
			row.itemNumDataType = name == "cooltime" ? "float" : "int";
			// e.g. i=3 (levelup) costs gold, i=4 (autospawn) ruby.
			row.purchsePointType = i < 4 ? "gold" : "ruby";
		}
		var move = Kit.Make<ItemListItems_Once>("Item_move", Popup(nav, "popUpItems", ui));
		move.itemPriceNum = 300;
		move.purchsePointType = "ruby";
		move.activateDataName = "moveItemActivate";
		foreach (var (name, i) in powerUps.Select((n, i) => (n, i)))
		{
			var row = Kit.Make<PowerUpItemList>("PowerUp_" + name, Popup(nav, "popUpPowerUp", ui));
			row.powerUpListNum = i + 1;
			row.powerUpListName = name;
			row.powerUpNumDataType = "int";
			row.purchsePointType = name == "gold" ? "ruby" : "gold";
		}
		for (int n = 1; n <= 40; n++)
		{
			var row = Kit.Make<LevelupListItem>("LevelUp" + n, Popup(nav, "popUpLevelUp", ui));
			row.heroIdNum = n;
			row.purchsePointType = "gold";
		}
		var book = Popup(nav, "popUpHeroBook", ui);
		// Renaming is harmless: the field still holds the object, so later Popup calls return it.
		book.name = "Pop_HeroBook";
		book.Add<HeroBookManager>();
		for (int n = 1; n <= 40; n++) Kit.Make<HeroBookItem>("HeroBook" + n, book).heroIdNum = n;
		Kit.Make<HeroDetailView>("HeroDetailView", book, false);
		var guardianPop = Popup(nav, "popUpGuardian", ui);
		guardianPop.name = "Pop_Guardian";
		guardianPop.Add<GuardianPopUp>();
		for (int n = 1; n <= 5; n++) Kit.Obj("Guardian" + n, guardianPop).Tagged("guardian_list").Add<GuardianListItem>().guardianListNum = n;
		foreach (var name in missions)
		{
			var row = Kit.Make<MissionItemList>("Mission_" + name, Popup(nav, "popUpMission", ui));
			row.missionName = name;
			row.rewardNumSet = 20;
			row.addNumber = 50;
		}
		// n runs 0, 10 … 60, giving seven rows: Dungeon1, Dungeon11 … Dungeon61, each with its
		// stage number.
		for (int n = 0; n < 65; n += 10) Kit.Make<DungeonListItem>("Dungeon" + (n + 1), Popup(nav, "popUpDungeonList", ui)).dungeonStageNum = n + 1;
		for (int n = 1; n <= 10; n++) Kit.Make<BattleListItem>("God" + n, Popup(nav, "godBattlePopup", ui)).godListNum = n;
		// The field name must match NavigationManager's exactly, since Popup looks it up by name.
		for (int n = 1; n <= 10; n++) Kit.Make<BossMobListItem>("Boss" + n, Popup(nav, "pupUpBossMobList", ui)).bossListNum = n;
		var rarePop = Popup(nav, "rareHeroPopup", ui);
		var rarePopUp = Kit.Make<RareHeroPopUp>("RareHeroPopUp", rarePop);
		// NavigationManager and the pop-up share the same list and detail objects.
		nav.rareHeroList = rarePopUp.rareHeroList = Kit.Obj("rareHeroList", rarePop);
		nav.rareHeroDetail = rarePopUp.rareHeroDetail = Kit.Obj("rareHeroDetail", rarePop, false);
		rarePopUp.rareHeroDetail.Add<RareHeroDetailView>();
		for (int n = 1; n <= 30; n++) Kit.Make<RareHeroList>("RareHero" + n, nav.rareHeroList).rareHeroNum = n;
		var alliance = Kit.Make<AllianceManager>("AllianceManager", Popup(nav, "tocListObject", ui));
		alliance.table = Kit.Make<UITable>("Table", alliance.gameObject);
		alliance.app = AppRow();

		// Called after the main pop-ups exist and before FillEmpty, so whatever they add counts as
		// filled.
		VillageItems(nav, ui);
		VillagePanels(nav, ui);
		VillageDefense(nav, ui);
		VillageServer(nav, ui);
		Kit.FillEmpty();
	}

	// What each part of the village adds to the scene, in its own file.
	static partial void VillageItems(NavigationManager nav, GameObject ui);
	static partial void VillagePanels(NavigationManager nav, GameObject ui);
	static partial void VillageDefense(NavigationManager nav, GameObject ui);
	static partial void VillageServer(NavigationManager nav, GameObject ui);

	/// <summary>The pop-up object that NavigationManager's field names, made once under the UI root and closed.</summary>
	static GameObject Popup(NavigationManager nav, string field, GameObject ui)
	{
		// Looks up a public instance field; a name that matches no field leaves f null, and the
		// next line then throws.
		var f = typeof(NavigationManager).GetField(field);
		var go = f.GetValue(nav) as GameObject;
		// Empty or destroyed (Unity's bool test) means a new inactive object named after the field
		// is created under the UI root and stored.
		if (!go) f.SetValue(nav, go = Kit.Obj(field, ui, false));
		return go;
	}

	static GameObject VillageHero(int n)
	{
		var hero = Kit.Prefab("Hero" + n, "hero" + n, typeof(tk2dSpriteAnimator), typeof(HeroControl)).Body();
		var control = hero.GetComponent<HeroControl>();
		control.heroIdNum = n;
		control.heroType = "hero" + n;
		hero.GetComponent<tk2dSprite>().SetSprite("hero" + n);
		return hero;
	}

	/// <summary>An effect prefab: a sprite with the given scripts, or EffectsInstantiate (gone after 0.6 s) where none is given.</summary>
	static GameObject Effect(string name, params Type[] scripts)
	{
		// Without scripts the default EffectsInstantiate is used.
		return Kit.Prefab(name, null, scripts.Length > 0 ? scripts : new[] { typeof(EffectsInstantiate) });
	}

	/// <summary>The promotion list's row template: GameIcon, GameName, Btn/BtImg and Btn/text.</summary>
	static GameObject AppRow()
	{
		// Built through Engine.Prefab rather than Kit.Obj, so the template and its children stay
		// out of the scene.
		var row = Engine.Prefab("AppRow");
		Kit.Make<UI2DSprite>("GameIcon", row);
		Kit.Make<UILabel>("GameName", row);
		var button = Kit.Obj("Btn", row);
		Kit.Make<UISprite>("BtImg", button);
		Kit.Make<UILabel>("text", button).text = "보상받기";
		return row;
	}
}
