/*
 * Fills in the battle result popup each time it is enabled, pays the reward through CoinManager,
 * and schedules a return to the village. Battle state comes from BattleStageManager and the reward
 * size from GodManager. Both are found by object name in OnEnable, so objects with those names
 * must exist in the scene.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class BattleClearPopup : MonoBehaviour {

	public UISprite resultMonsterSprite;
	public UILabel resultMent;
	public UILabel resultGetStone;
	public UILabel resultGetRuby;

	private BattleStageManager battleStageManagerScript;
	private GodManager godManagerScript;

	private void OnEnable(){
		battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
		godManagerScript = GameObject.Find("GodManager").GetComponent<GodManager>();
		
		resultMonsterSprite.spriteName = "godMon"+battleStageManagerScript.godListNum.ToString();
	
		if(battleStageManagerScript.battleResult=="win"){
			resultMent.text = "You Win!";
			
			// A god already cleared (flag 1) pays only DefeatStonePoint stones, the same 1 to 3 as
			// a loss. A first clear at level 30 adds 100 rubies to GodManager's stone reward, and
			// any other first clear pays that stone reward alone.
			if(battleStageManagerScript.godClearCheck==1){
				resultGetStone.text = battleStageManagerScript.DefeatStonePoint.ToString();
				CoinManager.Instance.AddStones(battleStageManagerScript.DefeatStonePoint);
			}else if(battleStageManagerScript.godLevelNum==30 && battleStageManagerScript.godClearCheck==0){
				resultGetRuby.text = "100";
				resultGetStone.text = godManagerScript.rewardNumFinal.ToString();
				CoinManager.Instance.AddStones(godManagerScript.rewardNumFinal);
				CoinManager.Instance.AddRubys(100);
			}else{
				resultGetStone.text = godManagerScript.rewardNumFinal.ToString();
				CoinManager.Instance.AddStones(godManagerScript.rewardNumFinal);
			}
			
			
		}else{
			resultGetStone.text = battleStageManagerScript.DefeatStonePoint.ToString();
			resultMent.text = "You Lost~";
			CoinManager.Instance.AddStones(battleStageManagerScript.DefeatStonePoint);
		}
		
		// ExitBattleStage loads the Village scene after 6 seconds, unless the player leaves
		// sooner.
		Invoke("AutoReturnToVillage",6f);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	public void AutoReturnToVillage() 
	{
		battleStageManagerScript.ExitBattleStage();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
