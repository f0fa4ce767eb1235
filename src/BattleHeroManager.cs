/*
 * Spawns the player's rare heroes for a battle and tracks how many remain, ending the battle as a
 * loss when the last one is gone. Start reads the hero type count and levels from HeroInfoManager.
 * Each call to HeroAmountCount removes one hero from the count.
 */
using UnityEngine;

public class BattleHeroManager : MonoBehaviour {
	public GameObject[] rareHeroCharacter;
	public GameObject[] rareHeroAttackEffect;
	public GameObject heroDamageEffect;
	private Vector3 heroPosition;
	private Vector3 effectPosition;
	public tk2dUIProgressBar progressBar;	
	public int rareHeroTypeAmount;
	public int rareHeroGetAmount;
	public int heroAmount;
	public UILabel heroAmountNumLabel;
	public int[] activatedHeroCheck;
	public int activatedHeroAmount;
	
	private int countNum;
	private BattleStageManager battleStageManagerScript;

	private void Awake(){
		battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
	}
	
	void Start () {
		heroAmount = 0;
		rareHeroTypeAmount = HeroInfoManager.Instance.rareHeroTypeAmount;
		RareHeroInitialize();
	}
	

	public void RareHeroInitialize()
	{
		activatedHeroAmount = 0;
		countNum = 0;
	
		// Two passes: the first counts heroes with a nonzero level to size activatedHeroCheck, and
		// the second fills it and spawns them. Both loops must use the same test, or the array
		// index overruns.
		for(var i = 0; i < rareHeroTypeAmount; i++){
			if(HeroInfoManager.Instance.rareHeroLevelNum[i]!=0){
				activatedHeroAmount++;
			}
		}
		
		activatedHeroCheck = new int[activatedHeroAmount];
	
		for(var i = 0; i < rareHeroTypeAmount; i++){
			if(HeroInfoManager.Instance.rareHeroLevelNum[i]!=0){
			
				// Stores 1-based type numbers. If only types 0 and 2 have levels, the array
				// becomes {1, 3}.
				activatedHeroCheck[countNum] = i+1;
				// Each hero spawns at a random x between -5.5 and 0.5 on a fixed ground line.
				float xPosition = Random.Range(-5.5f, 0.5f);
				heroPosition = new Vector3 (xPosition, -0.62f, 0f);
				Instantiate (rareHeroCharacter [i], heroPosition, Quaternion.identity);
				countNum++;
				heroAmount++;
			}
		}
		heroAmountNumLabel.text = heroAmount.ToString();
	}
	
	public void HeroAmountCount(){
		// When one hero is left, the call drops the count to zero, stops the battle, marks it lost
		// and opens both game-over panels. Otherwise it just decrements the count and updates the
		// label.
		if(heroAmount==1){
			heroAmount--;
			heroAmountNumLabel.text = "0";
			battleStageManagerScript.battleCondition = "stop";
			battleStageManagerScript.battleResult = "lose";
			battleStageManagerScript.GameOverOpen();
			battleStageManagerScript.GameOverOpen_Contents();
		}else{
			heroAmount--;
			heroAmountNumLabel.text = heroAmount.ToString();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
