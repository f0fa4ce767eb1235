using UnityEngine;

/// <summary>
/// HeroTeamManager - 히어로 팀을 관리하는 클래스
/// </summary>

public class HeroTeamManager : MonoBehaviour {

	// Normal Hero 에셋 & 이펙트 관련
	public GameObject[] heroObjectList; // 등장하는 히어로들
	public GameObject[] heroAttackEffect; // 공격 이펙트
	public GameObject heroDamageEffect; // 슬라임이 히어로를 때릴때 나는 이펙트
	private Vector3 heroPosition; // 히어로가 생기는 위치
	private Vector3 effectPosition; // 플레이에 진입할때 나오는 이펙트 위치
	public tk2dUIProgressBar progressBar;	
	public int heroAmount;

	// 레어 히어로 에셋 & 이펙트 관련
	// 1. 게임 플레이시에 등장하는 레어 히어로 
	public int rareHeroAmount; // 등장하기 히어로들의 수 (3명이 넘으면 3명, 넘지 않으면 등장하는 히어로 수만큼)
	public int rareHeroTypeAmount;
	public int rareHeroGetAmount; // 현재 갖고 있는 레어 히어로 수
	public GameObject[] rareHeroObjectList;
	public GameObject[] rareHeroAttackEffect;
	public int[] activatedHeroCheck;
	public int inGameHeroNum_Center; // 중앙에 등장할 히어로 아이디
	public int inGameHeroNum_Left; // 좌측에 등장할 히어로 아이디
	public int inGameHeroNum_Right; // 우측에 등장할 히어로 아이디

	// 2. 히어로 에디트시에 표시되는 화면에서 필요한 레어히어로의 아이디 정보
	public int activatedHeroAmount; // 현재 갖고 있는 레어 히어로 수
	private int countNum;

	// 레어히어로 위치 정보
	private Vector3 rareHeroPosition1;
	private Vector3 rareHeroPosition2;
	private Vector3 rareHeroPosition3;

	private DungeonStageManager dungeonStageManagerScript;

	void Awake(){
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();
	}

	// Use this for initialization
	void Start () {
		HeroInitialize ();

		// 레어 히어로 기본 데이터 불러오기
		rareHeroTypeAmount = HeroInfoManager.Instance.rareHeroTypeAmount;

		// 레어히어로 처리 관련 정보 불러오기
		CheckRareHeroAmount();
	}
		
	// Hero Initialize _ 히어로 초기화(시작시에 등장하는 노말 히어로) - 10 씩 등장 히어로 추가 07-12-17
	public void HeroInitialize () {
		for (int i = 0; i < HeroInfoManager.Instance.heroesGetNum; i++) {			
			for (int a = 0; a < HeroInfoManager.Instance.heroesAmount [i]; a++) {
				float heroToPos = Random.Range (-5.5f, -0.8f);
				heroPosition = new Vector3 (heroToPos, -0.62f, 0);
				GameObject heroGameObject = Instantiate (heroObjectList [i], heroPosition, Quaternion.identity);

				heroAmount++;
			}
		}
	}

	// 슬라임 공격에 살아남은 히어로 수 체크
	public void HeroAmountCount () {
		if (heroAmount == 1) {
			// 히어로가 1명일때 에너지바가 0에 도달하는 순간 게임 오버 팝업을 표시하도록 함.
			heroAmount -= 1;
			dungeonStageManagerScript.dungeonCondition = "stop"; // Slime Will stop moving to attack
			dungeonStageManagerScript.GameOverOpen ();

			// 게임오버의 경우 미션 데이터 저장
			MissionManager.Instance.MissionDataSave ("dungeonPlay", 1);

		} else {
			heroAmount -= 1;
		}
	}

	// 레어히어로 수, 아이디 확인 & 필드에 등장
	public void CheckRareHeroAmount () {
		activatedHeroAmount = 0;
		countNum = 0;
		for (int i = 0; i < rareHeroTypeAmount; i++) {
			if (HeroInfoManager.Instance.rareHeroLevelNum [i] != 0) {
				activatedHeroAmount++;
			}
		}

		activatedHeroCheck = new int[activatedHeroAmount];

		for (int a = 0; a < rareHeroTypeAmount; a++) {
			if (HeroInfoManager.Instance.rareHeroLevelNum [a] != 0) {
				activatedHeroCheck [countNum] = a + 1;
				countNum++;
			}
		}
		RareHeroInDungeon ();
	}

	// 레어히어로 필드에 등장
	public void RareHeroInDungeon () {
		rareHeroPosition1 = new Vector3 (-5f, -0.57f, 0);
		rareHeroPosition2 = new Vector3 (-4.7f, -0.57f, 0);
		rareHeroPosition3 = new Vector3 (-4.4f, -0.57f, 0);

		if (activatedHeroAmount >= 3) {
			inGameHeroNum_Center = StatController.instance.GetPrefsInt ("RandomRareHero1");
			inGameHeroNum_Left = StatController.instance.GetPrefsInt ("RandomRareHero2");
			inGameHeroNum_Right = StatController.instance.GetPrefsInt ("RandomRareHero3");
			GameObject rareHero1 = Instantiate (rareHeroObjectList [inGameHeroNum_Left - 1], rareHeroPosition1, Quaternion.identity);
			GameObject rareHero2 = Instantiate (rareHeroObjectList [inGameHeroNum_Center - 1], rareHeroPosition2, Quaternion.identity);
			GameObject rareHero3 = Instantiate (rareHeroObjectList [inGameHeroNum_Right - 1], rareHeroPosition3, Quaternion.identity);
			heroAmount += 3;
		} else if (activatedHeroAmount == 2) {
			inGameHeroNum_Center = activatedHeroCheck [0];
			inGameHeroNum_Left = activatedHeroCheck [1];
			GameObject rareHero1 = Instantiate (rareHeroObjectList [inGameHeroNum_Left - 1], rareHeroPosition1, Quaternion.identity);
			GameObject rareHero2 = Instantiate (rareHeroObjectList [inGameHeroNum_Center - 1], rareHeroPosition2, Quaternion.identity);
			heroAmount += 2;
		} else if (activatedHeroAmount == 1) {
			inGameHeroNum_Center = activatedHeroCheck [0];
			GameObject rareHero1 = Instantiate (rareHeroObjectList [inGameHeroNum_Center - 1], rareHeroPosition2, Quaternion.identity);
			heroAmount += 1;
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
