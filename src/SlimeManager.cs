using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlimeManager : MonoBehaviour {

	// monster & slime 에셋 관련
	public GameObject[] slimeSet; // 특정 딜레이에 등장하는 슬라임
	public GameObject[] monsterSet; // 랜덤하게 등장하는 몬스터
	public GameObject slimeInfoUI; // 별도의 슬라임 에너지 표시 이미지
	public GameObject damageEffect; // 슬라임이 히어로에게 대미지를 줄때 발생하는 이펙트
	public GameObject disappearEffect; // 슬라임 클리어시 발생하는 이펙트
	public GameObject[] slimeAttackEffect; // 슬라임 몬스터가 공격할때 사용하는 이펙트
	public tk2dSprite dungeonBg; // 던전 배경
	private int slimeMaxEnergy; // 슬라임 몬스터 에너지
	private int slimeNowEnergy;
	public UISlider slimeEnergySlider;
	public UILabel slimeNameLabel;
	private bool slimeClearCheck;

	// InGame Information part
	private int floorNum;
	private int checkMontypeNum;
	private int slimeTargetNum; // 몇 번째 등장 몬스터(슬라임)인지 체크하는 변수
	private int slimeClearNum; // 현재 클리어한 스테이지가 몇 번째 등장 몬스터(슬라임)인지를 체크

	// Script
	private DungeonStageManager dungeonStageManagerScript;

	void Awake () {
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();
	}

	// Use this for initialization
	void Start () {
	}

	// 슬라임 초기화
	public void SlimeInitializing () {
		// 슬라임 에너지 UI 표시 처리
		slimeNameLabel.gameObject.SetActive (false);

		// 슬라임 등장시간 처리
		floorNum = dungeonStageManagerScript.floorNum;
		checkMontypeNum = (floorNum % 10);
		slimeTargetNum = dungeonStageManagerScript.floorNum / 10;

		// 슬라임 등장 처리
		if (checkMontypeNum == 0) {
			// 슬라임
			dungeonStageManagerScript.stageType = "slime";

			CsvDataLoad ("slime", slimeTargetNum - 1, "SlimeEnergy"); // Data Loading for Slime

			slimeNameLabel.gameObject.SetActive (true);	
			slimeNameLabel.text = I2.Loc.ScriptLocalization.Get ("Slime/slime" + slimeTargetNum);

			float slimeSpawnPointX = 3.1f;
			float slimeSpawnPointY = -0.41f;
			Vector3 slimeSpawnPosition = new Vector3 (slimeSpawnPointX, slimeSpawnPointY, 0); 
			GameObject slime = Instantiate (slimeSet [slimeTargetNum - 1], slimeSpawnPosition, Quaternion.identity);

		} else {
			// 몬스터			
			dungeonStageManagerScript.stageType = "monster";

			CsvDataLoad ("monster", slimeTargetNum, "MonEnergy"); // Data Loading for Monster

			float slimeSpawnPointX = 3.1f;
			float slimeSpawnPointY = -0.41f;
			Vector3 slimeSpawnPosition = new Vector3 (slimeSpawnPointX, slimeSpawnPointY, 0); 

			// 몬스터 세트 랜덤 등장
			int randomNum = Random.Range (0, monsterSet.Length);
			GameObject monster = Instantiate (monsterSet [randomNum], slimeSpawnPosition, Quaternion.identity);

		}

		// 슬라임 에너지 처리
		slimeNowEnergy = slimeMaxEnergy;
		float nowEnergyPercentValue = (float)slimeNowEnergy / (float)slimeMaxEnergy;
		slimeEnergySlider.value = nowEnergyPercentValue;

		slimeClearCheck = false;
		slimeInfoUI.SetActive (true);

		// 배경 이미지 등장
		int randomBg = Random.Range (1, 6); // 다섯 가지 배경 화면 중 랜덤
		dungeonBg.SetSprite ("bg_battle" + randomBg);
	}


	// 슬라임 & 몬스터 데이터 불러오는 메서드
	void CsvDataLoad (string monType, int target, string field) { // target = 불러올 데이터의 행 번호
		if (monType == "slime") {
			// Slime & Monster 에너지 // 반지 아이템 착용시에 감소 효과를 줌
			int slimeDefaultEnergyNum = (int)CsvLoader.Instance.monData [target] ["SlimeEnergy"];
			int slimeEnergyPercentNum = HeroInfoManager.Instance.powerUpNowNum_Ring;
			int slimeResultEnergyNum = slimeDefaultEnergyNum - (slimeDefaultEnergyNum * slimeEnergyPercentNum / 100);

			slimeMaxEnergy = slimeResultEnergyNum;

			// Slime & Monster 공격력 // 방패 아이템 착용시에 감소 효과를 줌
			int slimeDefaultPowerNum = (int)CsvLoader.Instance.monData [target] ["SlimePower"];
			int slimePowerPercentNum = HeroInfoManager.Instance.powerUpNowNum_Shield;
			int slimeResultPowerNum = slimeDefaultPowerNum - (slimeDefaultPowerNum * slimePowerPercentNum / 100);

			dungeonStageManagerScript.monsterAttackPower = slimeResultPowerNum;

			// Slime & Monster 공격 속도 // 화살 아이템 착용시에 증가 효과를 줌 
			float slimeDefaultSpeedNum = (float)CsvLoader.Instance.monData [target] ["SlimeSpeed"];
			float slimeSpeedPercentNum = HeroInfoManager.Instance.powerUpNowNum_Arrow * 0.01f;
			float slimeResultSpeedNum = slimeDefaultSpeedNum + (slimeDefaultSpeedNum * slimeSpeedPercentNum);

			dungeonStageManagerScript.monsterAttackSpeed = slimeResultSpeedNum;

			// Slime 클리어 루비
			dungeonStageManagerScript.monClearRuby = (int)CsvLoader.Instance.monData [target] ["SlimeRuby"];

			// Slime 클리어 골드 // 고양이 골드 아이템 착용시, 영약 복용시에 상승 효과를 줌
			int slimeDefaultGoldNum = (int)CsvLoader.Instance.monData [target] ["SlimeGold"];
			int slimePercentGoldNum = HeroInfoManager.Instance.powerUpNowNum_Gold;
			int slimeResultGoldNum = slimeDefaultGoldNum + (slimeDefaultGoldNum * slimePercentGoldNum / 100);
			int flaskPercentGoldNum = HeroInfoManager.Instance.guardianNowNum_4;
			int slimeResultGoldNum2 = slimeResultGoldNum + (slimeResultGoldNum * flaskPercentGoldNum / 100);

			dungeonStageManagerScript.monClearGold = slimeResultGoldNum2;

		} else {

			// Slime & Monster 에너지
			int monDefaultEnergyNum = (int)CsvLoader.Instance.monData [target] [field];
			int monPlusEnergyNum = monDefaultEnergyNum + dungeonStageManagerScript.floorNum * 2;
			int monPercentNum = HeroInfoManager.Instance.powerUpNowNum_Ring;
			int monResultEnergyNum = monPlusEnergyNum - (monPlusEnergyNum * monPercentNum / 100);

			slimeMaxEnergy = monResultEnergyNum;

			// Slime & Monster 공격력 // 방패 아이템 착용시에 감소 효과를 줌
			int monDefaultPowerNum = (int)CsvLoader.Instance.monData [target] ["MonPower"];
			int monPowerPercentNum = HeroInfoManager.Instance.powerUpNowNum_Shield;
			int monResultPowerNum = monDefaultPowerNum - (monDefaultPowerNum * monPowerPercentNum / 100);

			dungeonStageManagerScript.monsterAttackPower = monResultPowerNum;

			// Slime & Monster 공격 속도
			float monDefaultSpeedNum = (float)CsvLoader.Instance.monData [target] ["MonSpeed"];
			float monSpeedPercentNum = HeroInfoManager.Instance.powerUpNowNum_Arrow * 0.01f;
			float monResultSpeedNum = monDefaultSpeedNum + (monDefaultSpeedNum * monSpeedPercentNum);

			dungeonStageManagerScript.monsterAttackSpeed = monResultSpeedNum;

			// Slime & Monster 클리어 골드 // 고양이 골드 아이템 착용시, 영약 복용시에 상승 효과를 줌
			int monDefaultGoldNum = (int)CsvLoader.Instance.monData [target] ["MonReward"];
			int monPercentGoldNum = HeroInfoManager.Instance.powerUpNowNum_Gold;
			int monResultGoldNum = monDefaultGoldNum + (monDefaultGoldNum * monPercentGoldNum / 100);
			int flaskPercentGoldNum = HeroInfoManager.Instance.guardianNowNum_4;
			int monResultGoldNum2 = monResultGoldNum + (monResultGoldNum * flaskPercentGoldNum / 100);
			dungeonStageManagerScript.monClearGold = monResultGoldNum2;
		}
	}

	// 슬라임 에너지 감소
	public void SlimeReduceEnergy (int damageNum) {
		if (slimeClearCheck == false) {
			if (slimeNowEnergy > 0) {
				slimeNowEnergy = slimeNowEnergy - damageNum;
				float nowEnergyPercentValue = (float)slimeNowEnergy / (float)slimeMaxEnergy;
				slimeEnergySlider.value = nowEnergyPercentValue;
			}
			if (slimeNowEnergy <= 0) {
				// 슬라임 파괴
				slimeClearCheck = true;
				dungeonStageManagerScript.dungeonCondition = "stop";
				StartCoroutine ("DestroySlime");

				// 현재 클리어한 스테이지 정보 저장 
				// 한 번 저장된 정보는 리셋되지 않음. 계속 최고 스테이지에 대한 정보를 저장함.
				if (dungeonStageManagerScript.floorNum > dungeonStageManagerScript.clearFloorNum) {
					dungeonStageManagerScript.clearFloorNum = dungeonStageManagerScript.floorNum; // 갱신해줌
					StatController.instance.SetPrefs ("ClearDungeonStage", dungeonStageManagerScript.clearFloorNum);

					// Stage Select 자료 최신화
					StageInfoManager.Instance.DungeonStageNumLoad ();
				}

				// 클리어 스테이지 몇 번째 몬스터인지 체크 (10이 넘어가도 특정 스테이지부터 10 마리 이상이 등장할것이고 몬스터는 1종류만 존재하므로)
				slimeClearNum = dungeonStageManagerScript.clearFloorNum / 10;

				if (dungeonStageManagerScript.stageType == "monster") {
					// 몬스터를 클리어시에는 골드만 획득 _ 7/12/17 변경
					CoinManager.Instance.AddCoins (dungeonStageManagerScript.monClearGold);
					dungeonStageManagerScript.sumGoldNum = dungeonStageManagerScript.sumGoldNum + dungeonStageManagerScript.monClearGold;
				} else if (dungeonStageManagerScript.stageType == "slime") {
					// 슬라임의 경우에는 첫 클리어시 루비, 그 외에는 골드를 획득함.

					int slimeClearNumSaved = StatController.instance.GetPrefsInt ("slimeClearNumSaved");
					int slimeRewardNumSaved = StatController.instance.GetPrefsInt ("slimeRewardNumSaved");

					if (slimeTargetNum > slimeClearNumSaved && slimeTargetNum > slimeRewardNumSaved) {
						// 첫 슬라임인 경우
						StatController.instance.SetPrefs ("slimeClearNumSaved", slimeTargetNum); // 클리어한 슬라임의 등장 번호 저장
						StatController.instance.SetPrefs ("slimeRewardNumSaved", slimeTargetNum); // 보상을 받은 슬라임의 등장 번호 저장
						CoinManager.Instance.AddRubys (dungeonStageManagerScript.monClearRuby); // 보상 지급
						dungeonStageManagerScript.sumRubyNum = dungeonStageManagerScript.sumRubyNum + dungeonStageManagerScript.monClearRuby;
					} else {
						// 첫 슬라임이 아닌 경우
						CoinManager.Instance.AddCoins (dungeonStageManagerScript.monClearGold);
						dungeonStageManagerScript.sumGoldNum = dungeonStageManagerScript.sumGoldNum + dungeonStageManagerScript.monClearGold;
					}

					// 슬라임 클리어시에 스톤 1개 추가 지급
					CoinManager.Instance.AddStones (1);
				}
			}
		}
	}

	// 슬라임 제거
	IEnumerator DestroySlime () {
		// 리더보드 & 업적에 점수 등록 (최고 클리어 층수가 갱신된 경우)
		int savedClearDungeonNum = StatController.instance.GetPrefsInt ("dungeonClearNowAchiv");

		if (savedClearDungeonNum < dungeonStageManagerScript.floorNum) {

			StatController.instance.SetPrefs ("dungeonClearNowAchiv", dungeonStageManagerScript.floorNum);

			UM_GameServiceManager.Instance.SubmitScore (
				"new leaderboard2", // Leader Board
				dungeonStageManagerScript.floorNum);
			if (dungeonStageManagerScript.floorNum == 100) {
				UM_GameServiceManager.Instance.UnlockAchievement ("new achievment2");
			}
		}

		GameObject nowSlime = GameObject.FindGameObjectWithTag ("slime");
		Vector3 effectPosition = new Vector3 (3.1f, -0.41f, 0);
		Instantiate (disappearEffect, effectPosition, Quaternion.identity);
		SoundManager.Instance.PlaySound (SoundManager.Instance.destroyClip);
		yield return new WaitForSeconds (0.2f);
		Destroy (nowSlime);
		slimeInfoUI.SetActive (false);
		dungeonStageManagerScript.floorNum++;
		yield return new WaitForSeconds (0.6f);
		dungeonStageManagerScript.StageReset ();
	}

	// Update is called once per frame
	void Update () {
		
	}
}
