/*
 * Shows one slot in the rare hero list with the hero's level and sprite. The detail button can be
 * used only when the hero is owned, and a tap on it opens the detail popup for that hero.
 */
using UnityEngine;

[System.Serializable]

public class RareHeroList : MonoBehaviour {

	//내가 고른 레어히어로 정보(넘버, 레벨, 스탯)
	public int rareHeroNum;
	private int rareHeroLevel;
	public UISprite rareHeroSprite;
	public UILabel rareHeroLevelLabel;
	
	public GameObject bt_detail_enable;
	public GameObject bt_detail_disable;
	
	private RareHeroManager rareHeroManagerScript;
	private RareHeroPopUp rareHeroPopUpScript;
	
	/// <summary>
	/// This runs on every enable, so the slot shows current levels each time the list is reopened.
	/// </summary>
	void OnEnable (){
		rareHeroManagerScript = GameObject.Find("RareHeroManager").GetComponent<RareHeroManager>();
		rareHeroPopUpScript = GameObject.Find("RareHeroPopUp").GetComponent<RareHeroPopUp>();
		ListInfoLoad();
	}
	
	// Use this for initialization
	void Start () {
	}
	
	private void ListInfoLoad(){
		//레어히어로 레벨 불러오기
		rareHeroLevel = HeroInfoManager.Instance.rareHeroLevelNum[rareHeroNum-1];
		// A level of 0 means the hero is not owned: the "_2" sprite is shown and the detail button
		// is swapped for its disabled copy.
		if(rareHeroLevel == 0){
			rareHeroSprite.spriteName = "nhero"+rareHeroNum.ToString()+"_2";
			bt_detail_enable.SetActive(false);
			bt_detail_disable.SetActive(true);
		}else{
			rareHeroSprite.spriteName = "nhero"+rareHeroNum.ToString();
			bt_detail_enable.SetActive(true);
			bt_detail_disable.SetActive(false);
		}
		rareHeroLevelLabel.text = rareHeroLevel.ToString();
	}
	
	public void DetailViewAction(){
		//레어히어로 상세정보 팝업창 OPEN
		SoundManager.Instance.PlaySound(SoundManager.Instance.hitButton);
		rareHeroPopUpScript.DetailViewPopUpOpen(rareHeroNum);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
