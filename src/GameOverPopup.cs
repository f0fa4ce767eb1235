using UnityEngine;

/// <summary>
/// GameOverPopup - 던전에서 슬라임을 못깬 경우에(=히어로 에너지바가 다 닳은 경우)에 뜨는 팝업
/// </summary>

public class GameOverPopup : MonoBehaviour {

	public tk2dSprite slimeImg;
	public tk2dSprite slimeImg2;
	public UILabel rewardGoldLabel; // 이번 플레이에서 획득한 골드 수
	public UILabel rewardRubyLabel; // 이번 플레이에서 획득한 루비 수
	private int checkMontypeNum;
	private DungeonStageManager dungeonStageManagerScript;

	void Awake () {
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();	
	}
	
	void OnEnable () {
		dungeonStageManagerScript.dungeonCondition = "stop";
		int thisStage = dungeonStageManagerScript.floorNum;
		if (thisStage <= 10) {
			checkMontypeNum = 1;
		} else if (thisStage % 10 == 0) {
			checkMontypeNum = thisStage / 10;
		} else {
			checkMontypeNum = (thisStage / 10) + 1;
		}

		rewardGoldLabel.text = dungeonStageManagerScript.sumGoldNum.ToString ();
		rewardRubyLabel.text = dungeonStageManagerScript.sumRubyNum.ToString ();

		// 300스테이지 이전은 slimeImg 300스테이지 이후는 slimeImg2만 사용하도록 함. UI Refresh 7/12/17
		if (thisStage <= 300) {
			slimeImg.gameObject.SetActive(true);
			slimeImg2.gameObject.SetActive(false);
		} else {
			slimeImg.gameObject.SetActive(false);
			slimeImg2.gameObject.SetActive(true);
		}

		if (dungeonStageManagerScript.floorNum <= dungeonStageManagerScript.maxFloorNum) {
			slimeImg.SetSprite("slime" + checkMontypeNum);
		} else {
			checkMontypeNum = dungeonStageManagerScript.maxFloorNum / 10;
			slimeImg.SetSprite("slime" + checkMontypeNum);
		}

		if (dungeonStageManagerScript.floorNum <= dungeonStageManagerScript.maxFloorNum) {
			slimeImg2.SetSprite("slime" + checkMontypeNum);
		} else {
			checkMontypeNum = dungeonStageManagerScript.maxFloorNum / 10;
			slimeImg2.SetSprite("slime" + checkMontypeNum);
		}

		Invoke("AutoReturnToVillage", 6.0f);
	}

	// GameOverPopup 이 켜지고 6초후에 마을로 자동 귀환 함.
	public void AutoReturnToVillage () {
		dungeonStageManagerScript.GoVillage ();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
