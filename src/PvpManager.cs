using UnityEngine;

// PVP 라운지: 팀 구성, 티켓, 점수, 랭킹.
public class PvpManager : MonoBehaviour {

	public int[] pvpHeroMemberNum = new int[10];
	public int[] heroAttackNum = new int[10];
	public int[] heroEnergyNum = new int[10];
	public float[] heroSpeedNum = new float[10];
	public int[] remainBasicHeroMemberNum;
	public int[] remainRareHeroMemberNum;
	public int nowSelectedSeatNum;

	public int pvpPlayTicket;
	public int pvpScore;
	public UILabel myRankingLabel;

	public int randomNumSet;
	public int randomFloorNumSet;

	public void UiInfoRefresh(){
	}

	public void PlayBtSelection(){
	}

	public void RandomNumGen(){
	}

	public void RandomFloorNumGen(){
	}

	public void OpenRankingPop(){
	}

	public void AutoPvpPlayRun(){
	}
}
