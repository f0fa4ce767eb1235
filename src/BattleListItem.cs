/*
 * Shows one god battle entry in a list and starts that battle when played. Each enable refreshes
 * the cost, sprite and level from saved prefs keyed by godListNum. GoGodBattle charges the cost,
 * hands the god number and level to StageInfoManager, and loads the Battle scene.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class BattleListItem : MonoBehaviour {
	public int godListNum;
	public int godLevelNum;
	private int battleCostNum;
	public UISprite godSprite;
	public UILabel godLevelNumLabel;
	public UILabel battleCostLabel;
	
	public GameObject playBtObject;
	
	private RareHeroManager rareHeroManagerScript;
	
	private void OnEnable(){
		rareHeroManagerScript = GameObject.Find("RareHeroManager").GetComponent<RareHeroManager>();
		RefreshMonsterStat();
	}

	void Start()
	{
	}
	
	private void RefreshMonsterStat(){
	
		int godClear = StatController.instance.GetPrefsInt("godMonsterClear"+godListNum);
	
		// A cleared god costs 1000. An uncleared god with godListNum under 7 costs 10000, and any
		// other costs 30000. For example, uncleared god 8 costs 30000.
		if(godClear==1){
			battleCostNum = 1000;
		}else if(godListNum < 7){
			battleCostNum = 10000;
		}else{
			battleCostNum = 30000;
		}
		
		battleCostLabel.text = battleCostNum.ToString();
		
		godSprite.spriteName = "godMon"+godListNum.ToString();
		
		godLevelNum = StatController.instance.GetPrefsInt("godMonsterLevel"+godListNum.ToString());
		godLevelNumLabel.text = godLevelNum.ToString();
	}
	
	public void GoGodBattle(){
	
		// Coins are checked before heroes, so with too few coins the gold message shows even when
		// no hero is active.
		if(battleCostNum <= CoinManager.Instance.Coins){
			if(rareHeroManagerScript.activatedHeroAmount!=0){
				CoinManager.Instance.RemoveCoins(battleCostNum);
	
				StageInfoManager.Instance.godListNum = godListNum;
				StageInfoManager.Instance.godLevelNum = godLevelNum;
				SceneManager.LoadScene("Battle");
				
				// LoadScene completes at the end of the frame, so this line still runs.
				HeroInfoManager.Instance.monsterDefenseMode = false;
			}else if(rareHeroManagerScript.activatedHeroAmount==0){
			
				rareHeroManagerScript.MentShowHero();
			}
		}else{
			rareHeroManagerScript.MentShowGold();
		}
	}
	
	private void RareHeroDataSetting(){
	
	}

	void Update () {
	
	}
}
