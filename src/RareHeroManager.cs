/*
 * Builds rare hero stats and the town display. RefreshRareHeroData runs three steps in order, each
 * reading the previous step's output: saved levels and CSV base values are loaded, per-level stats
 * are computed into HeroInfoManager's shared arrays, and owned heroes are counted and up to three
 * are spawned in town. RareHeroControl and RareHeroList read those shared arrays by 1-based id, so
 * they need this to have run first. It also shows the lacking-hero and lacking-gold messages for
 * two seconds each.
 */
using UnityEngine;

public class RareHeroManager : MonoBehaviour {
	
	public int rareHeroTypeAmount;
	
	public int rareHeroGetAmount;
	private int[] rareHeroLevelNum;
	private int[] rareHeroAttackNum;
	private int[] rareHeroAddAttackNum;
	private int[] rareHeroEnergyNum;
	private int[] rareHeroAddEnergyNum;
	
	public GameObject summonEffect;
	public GameObject summonEffect2;
	public GameObject[] rareHeroInTown;
	public int[] activatedHeroCheck;
	public int inGameHeroNum_Center;
	public int inGameHeroNum_Left;
	public int inGameHeroNum_Right;
	
	public int activatedHeroAmount;
	private int countNum;
	private Vector3 rareHeroPosition1;
	private Vector3 rareHeroPosition2;
	private Vector3 rareHeroPosition3;
	private Vector3 effectPosition;
	private GameObject[] target;
	
	public GameObject ment_LackHero;
	public GameObject ment_LackGold;
	
	public GameObject[] rareHeroAttackObject;
	
	// Use this for initialization
	void Start () {
		RefreshRareHeroData();
		HeroInfoManager.Instance.rareHeroTypeAmount = rareHeroTypeAmount;
	}
	
	//CSV데이터 불러오기
	
	public void RefreshRareHeroData(){
		CsvDataLoad();
		RareHeroStatLoad();
		CheckRareHeroAmount();
	}
	
	private void CsvDataLoad(){
		//레어히어로 타입에 대한 변수 선언
		rareHeroLevelNum = new int[rareHeroTypeAmount];
		//데이터로더로 저장된 히어로 stat 불러오기-------------------
		for(int i=0;i<rareHeroTypeAmount;i++){
			// Prefs keys are 1-based, so LevelRareHero1 is stored at index 0; a level of 0 is
			// later treated as not owned.
			rareHeroLevelNum[i] = StatController.instance.GetPrefsInt("LevelRareHero"+(i+1));
		}
		
		//CSV파일 불러오기
		rareHeroAttackNum = new int[rareHeroTypeAmount];
		rareHeroAddAttackNum = new int[rareHeroTypeAmount];
		rareHeroEnergyNum = new int[rareHeroTypeAmount];
		rareHeroAddEnergyNum = new int[rareHeroTypeAmount];
		
		for(int i=0;i<rareHeroTypeAmount;i++){
			// CSV row i is taken as hero i+1, so the rows must be in hero order and number at
			// least rareHeroTypeAmount.
			rareHeroAttackNum[i] = (int)CsvLoader.Instance.rareHeroData[i]["RareHeroAttack"];//초기 공격력
			rareHeroAddAttackNum[i] = (int)CsvLoader.Instance.rareHeroData[i]["RareAddAttack"];//레벨에 따른 공격력 상승치
			rareHeroEnergyNum[i] = (int)CsvLoader.Instance.rareHeroData[i]["RareHeroEnergy"];//초기 에너지
			rareHeroAddEnergyNum[i] = (int)CsvLoader.Instance.rareHeroData[i]["RareAddEnergy"];//레벨에 따른 에너지 상승치
		}
	}
	
	public void RareHeroStatLoad(){
		//내 정보에 레어히어로 정보 저장하기
		HeroInfoManager.Instance.rareHeroLevelNum = new int[rareHeroTypeAmount];
		HeroInfoManager.Instance.rareHeroAttackNum = new int[rareHeroTypeAmount];
		HeroInfoManager.Instance.rareHeroEnergyNum = new int[rareHeroTypeAmount];
		HeroInfoManager.Instance.rareHeroSpeedNum = new float[rareHeroTypeAmount];

		//레벨에 따른 레어히어로 스탯 계산 및 정보 받기
		for(int i=0;i<rareHeroTypeAmount;i++){
			HeroInfoManager.Instance.rareHeroLevelNum[i] = rareHeroLevelNum[i];													//레벨
			// For example, a base attack of 100 with +5 per level gives 100 + 5*10 = 150 at level
			// 10; energy follows the same rule.
			HeroInfoManager.Instance.rareHeroAttackNum[i] = rareHeroAttackNum[i] + rareHeroAddAttackNum[i] * rareHeroLevelNum[i];	//초기공격력 + (레벨당 공격력 * 레벨)
			HeroInfoManager.Instance.rareHeroEnergyNum[i] = rareHeroEnergyNum[i] + rareHeroAddEnergyNum[i] * rareHeroLevelNum[i];	//초기에너지 + (레벨당 에너지 * 레벨)
			// The delay falls by 0.01 s per level from 0.7 s and reaches 0.2 s at level 50 (0.7 -
			// 0.5). Above level 50 it stays at 0.2 s, and level 30 gives 0.4 s.
			if(rareHeroLevelNum[i] > 50){
				HeroInfoManager.Instance.rareHeroSpeedNum[i] = 0.2f;											//공격스피드 0.2초가 최대
			}else{
				float startRare = 0.7f;																			//초기 딜레이는 0.7초
				float remarkableRareRare = 0.01f;																	//레벨당 감소치는 0.01  곱하기 50레벨 = 0.5초
				HeroInfoManager.Instance.rareHeroSpeedNum[i] = startRare-(remarkableRareRare*rareHeroLevelNum[i]);
			}
		}
	}
	
	//레어히어로 소견 수 체크
	public void CheckRareHeroAmount(){
		//get Rare Hero Amount
		activatedHeroAmount = 0;
		countNum = 0;
		for(int i=0;i<rareHeroTypeAmount;i++){
			if(HeroInfoManager.Instance.rareHeroLevelNum[i] != 0){
				activatedHeroAmount ++;
			}
		}
		HeroInfoManager.Instance.rareHeroGetAmount = activatedHeroAmount;
		// activatedHeroCheck lists owned hero ids in ascending order; levels [0,3,0,1] give an
		// amount of 2 and the list [2,4].
		activatedHeroCheck = new int[activatedHeroAmount];
		for(int i=0;i<rareHeroTypeAmount;i++){
			if(HeroInfoManager.Instance.rareHeroLevelNum[i] != 0){
				activatedHeroCheck[countNum] = (i+1);
				countNum ++;
			}
		}
		
		RareHeroInTownAction();
	}
	
	public void RareHeroInTownAction(){
		
		// Heroes already spawned in town are destroyed before new ones are placed, so a refresh
		// does not stack copies. The tag search only runs when at least one hero is owned.
		if(activatedHeroAmount != 0){
			target = GameObject.FindGameObjectsWithTag("rarehero_intown");
		}
		if(target != null){
			foreach(var obj in target){
				Destroy(obj.gameObject);
			}
		}
		
		rareHeroPosition1 = new Vector3(-3.4f, 2.2f, 0);
		rareHeroPosition2 = new Vector3(-1.9f, 2.2f, 0);
		rareHeroPosition3 = new Vector3(-0.5f, 2.2f, 0);
		// With four or more heroes owned, the three shown come from saved 1-based ids, and the one
		// saved as RandomRareHero1 goes in the middle slot.
		if(activatedHeroAmount >= 4){
			inGameHeroNum_Center = StatController.instance.GetPrefsInt("RandomRareHero1");
			inGameHeroNum_Left = StatController.instance.GetPrefsInt("RandomRareHero2");
			inGameHeroNum_Right = StatController.instance.GetPrefsInt("RandomRareHero3");
			
			Instantiate(rareHeroInTown[inGameHeroNum_Left -1], rareHeroPosition1, Quaternion.identity);
			Instantiate(rareHeroInTown[inGameHeroNum_Center-1], rareHeroPosition2, Quaternion.identity);
			Instantiate(rareHeroInTown[inGameHeroNum_Right -1], rareHeroPosition3, Quaternion.identity);
		}else{
			// With three or fewer owned, the heroes fill the slots left to right in id order, and
			// none are spawned when no hero is owned.
			if(activatedHeroAmount == 3){
				Instantiate(rareHeroInTown[activatedHeroCheck[0]-1], rareHeroPosition1, Quaternion.identity);
				Instantiate(rareHeroInTown[activatedHeroCheck[1]-1], rareHeroPosition2, Quaternion.identity);
				Instantiate(rareHeroInTown[activatedHeroCheck[2]-1], rareHeroPosition3, Quaternion.identity);
			}else{
				if(activatedHeroAmount == 2){
					Instantiate(rareHeroInTown[activatedHeroCheck[0]-1], rareHeroPosition1, Quaternion.identity);
					Instantiate(rareHeroInTown[activatedHeroCheck[1]-1], rareHeroPosition2, Quaternion.identity);
				}else{
					if(activatedHeroAmount == 1){
						Instantiate(rareHeroInTown[activatedHeroCheck[0]-1], rareHeroPosition1, Quaternion.identity);
					}
				}
			}
		}
	}
	
	public void MentShowHero(){
		ment_LackHero.SetActive(true);
		// The message is hidden after 2 seconds through MentHideHero; MentShowGold does the same
		// for gold.
		Invoke ("MentHideHero", 2f);
	}
	
	void MentHideHero(){
		ment_LackHero.SetActive(false);
	}
	
	public void MentShowGold(){
		ment_LackGold.SetActive(true);
		Invoke ("MentHideGold", 2f);
	}
	
	void MentHideGold(){
		ment_LackGold.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
