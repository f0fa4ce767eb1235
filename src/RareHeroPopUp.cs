/*
 * Swaps the rare-hero list for a detail view. Opening hides the list and shows sprite "nhero<n>"
 * with the level stored at index n-1, and closing swaps them back.
 */
using UnityEngine;

// 레어히어로 팝업. 목록에서 고른 레어히어로의 상세정보를 보여줍니다.
public class RareHeroPopUp : MonoBehaviour {

	public GameObject rareHeroList;
	public GameObject rareHeroDetail;
	public UISprite detailHeroSprite;
	public UILabel detailHeroLevelLabel;

	public void DetailViewPopUpOpen(int rareHeroNum){
		rareHeroList.SetActive(false);
		rareHeroDetail.SetActive(true);
		detailHeroSprite.spriteName = "nhero" + rareHeroNum.ToString();
		detailHeroLevelLabel.text = HeroInfoManager.Instance.rareHeroLevelNum[rareHeroNum-1].ToString();
	}

	public void DetailViewPopUpClose(){
		rareHeroList.SetActive(true);
		rareHeroDetail.SetActive(false);
	}
}
