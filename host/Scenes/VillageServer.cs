// The example player's Village scene, server part: the backup, restore, nickname, device and coupon pop-ups
// with the inputs and labels ServerDataManager, ServerShopManager and NavigationManager use.
using UnityEngine;

public static partial class Scenes
{
	static partial void VillageServer(NavigationManager nav, GameObject ui)
	{
		var data = GameObject.Find("ServerDataManager").GetComponent<ServerDataManager>();
		var shop = GameObject.Find("ServerShopManager").GetComponent<ServerShopManager>();

		// Nickname pop-up: the name input and the guide label that says why a name is refused.
		var nick = Popup(nav, "nickNamePopup", ui);
		data.nickNameInput = Kit.Make<UIInput>("nickNameInput", nick);
		data.nickNameGuideLabel = Kit.Make<UILabel>("nickNameGuideLabel", nick);

		// Result pop-up: its script closes it 3 s after a backup and quits 3 s after a restore.
		var result = Popup(nav, "successSavePop", ui);
		result.Add<ServerResultPopUp>();
		nav.resultPopUpMessage = Kit.Make<UILabel>("resultPopUpMessage", result);

		// Restore buttons in the settings pop-up; RestoreButtonCheck shows one of them.
		var setting = Popup(nav, "popUpSetting", ui);
		nav.restoreBtEnable = Kit.Obj("restoreBtEnable", setting, false);
		nav.restoreBtDisable = Kit.Obj("restoreBtDisable", setting);
		nav.restoreBtCharge = Kit.Obj("restoreBtCharge", setting, false);

		// Daily coupon pop-up: the code input and the message label.
		var coupon = Popup(nav, "dailyCouponUI", ui);
		shop.couponNumInput = Kit.Make<UIInput>("couponNumInput", coupon);
		shop.messageLabel = Kit.Make<UILabel>("messageLabel", coupon);

		foreach (var name in new[] { "dataBackUpPopup", "serverCheckUpdate", "serverCheckRestore", "deviceCheckPopUp", "hakingUserPop" })
			Popup(nav, name, ui);
	}
}
