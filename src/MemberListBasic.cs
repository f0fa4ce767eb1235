/*
 * Shows one basic hero in a list slot, and when that hero is chosen it stores the hero's number
 * for the selected seat and opens the ranking popup.
 */
using UnityEngine;

public class MemberListBasic : MonoBehaviour {

	public int memberListNum;
	public UISprite heroSprite;
	private PvpManager pvpManagerScript;

	void OnEnable(){
		pvpManagerScript = GameObject.Find ("PvpManager").GetComponent<PvpManager> ();
		HeroSpriteCheck ();
	}
	void HeroSpriteCheck(){
		// memberListNum counts from 1, so slot 1 reads index 0.
		heroSprite.spriteName = ("hero" + pvpManagerScript.remainBasicHeroMemberNum [memberListNum - 1]);
	}
	public void MemberChageAction(){
		StatController.instance.SetPrefs ("pvpHeroSit" + pvpManagerScript.nowSelectedSeatNum.ToString(), pvpManagerScript.remainBasicHeroMemberNum[memberListNum - 1]);
		pvpManagerScript.OpenRankingPop ();
	}
	void Update () {
	
	}
}
