// The example player's Village scene, the panels' part: what the power-up, level-up, hero book, guardian,
// mission, settings and navigation pop-ups need beyond the rows Village.cs makes.
using UnityEngine;

public static partial class Scenes
{
	static partial void VillagePanels(NavigationManager nav, GameObject ui)
	{
		// Power-up rows start with their purchase button showing; only the maximum level hides it.
		foreach (var name in powerUps)
		{
			var row = nav.popUpPowerUp.transform.Find("PowerUp_" + name).GetComponent<PowerUpItemList>();
			row.purchaseBtObject = Kit.Obj("purchaseBtObject", row.gameObject);
		}

		// Hero book: the rows in a thumbnail list beside the detail view; the back effect stays until CloseDetail.
		var book = nav.popUpHeroBook.GetComponent<HeroBookManager>();
		book.heroThumbList = Kit.Obj("heroThumbList", book.gameObject);
		for (int n = 1; n <= 40; n++) book.transform.Find("HeroBook" + n).SetParent(book.heroThumbList.transform, false);
		book.heroDetailView = book.transform.Find("HeroDetailView").gameObject;
		book.heroBackEffect = Kit.Prefab("heroBackEffect", "CallBgEffect", typeof(EffectsInside));

		// Guardians: the big guardians animate; the pop-up's detail and message are the ones NavigationManager opens.
		var guardians = GameObject.Find("GuardianManager").GetComponent<GuardianManager>();
		foreach (var big in guardians.bigGuardianAnim) big.Add<Animator>();
		var guardianPop = nav.popUpGuardian.GetComponent<GuardianPopUp>();
		guardianPop.detailPopUp = nav.detailGuardian = Kit.Obj("detailGuardian", guardianPop.gameObject, false);
		guardianPop.messagePopUp = nav.messageGuardian = Kit.Obj("messageGuardian", guardianPop.gameObject, false);
		guardianPop.detailGuardianName = Kit.Make<UILabel>("detailGuardianName", guardianPop.detailPopUp);
		guardianPop.calledGuardianInfo = Kit.Obj("calledGuardianInfo", guardianPop.detailPopUp, false);
		guardianPop.detailGuardianInfo = Kit.Make<UILabel>("detailGuardianInfo", guardianPop.calledGuardianInfo);

		// Mission rows show the greyed reward button until the mission is reached.
		foreach (var name in missions)
		{
			var row = nav.popUpMission.transform.Find("Mission_" + name).GetComponent<MissionItemList>();
			row.bt_rewardOn = Kit.Obj("bt_rewardOn", row.gameObject, false);
			row.bt_rewardOff = Kit.Obj("bt_rewardOff", row.gameObject);
		}

		// The tutorial with its first picture showing, the package list inside its pop-up, the bottom bar and wall.
		var tutorial = Popup(nav, "tutorialObject", ui);
		nav.tuto1Img = Kit.Obj("tuto1Img", tutorial);
		nav.tuto2Img = Kit.Obj("tuto2Img", tutorial, false);
		nav.listPackage = Kit.Obj("listPackage", Popup(nav, "popUpPackage", ui), false);
		Popup(nav, "bottomUiObject", ui).SetActive(true);
		nav.bottomWallObject = Kit.Obj("bottomWallObject").At(0f, -2.5f);
	}
}
