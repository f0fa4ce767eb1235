// The example player's Village scene, items part: the heroes-full label, the new-hero pop-up and the
// item rows' purchase buttons.
using UnityEngine;

public static partial class Scenes
{
	static partial void VillageItems(NavigationManager nav, GameObject ui)
	{
		// Shown for 3 s when a summon meets the hero cap.
		nav.fullHeroMentLabel = Kit.Make<UILabel>("fullHeroMentLabel", ui, false);

		// The first hero of a type opens this pop-up with its sprite and name.
		var heroes = GameObject.Find("HeroManager").GetComponent<HeroManager>();
		var newHero = Kit.Make<NewHeroPopUp>("newHeroPopObject", ui, false).gameObject;
		heroes.newHeroPopObject = newHero;
		heroes.newHeroSprite = Kit.Make<UISprite>("newHeroSprite", newHero);
		heroes.newHeroNameLabel = Kit.Make<UILabel>("newHeroNameLabel", newHero);

		// Each row's purchase button is shown until the row reaches its maximum.
		foreach (var name in items)
		{
			var row = nav.popUpItems.transform.Find("Item_" + name).gameObject;
			row.GetComponent<ItemListItems>().purchaseBtObject = Kit.Obj("purchaseBtObject", row);
		}
	}
}
