/*
 * Manages the PVP lounge's ten seats. PvpTeamLoad reads each seat's hero number from saved prefs
 * and looks up that hero's attack, energy and speed, which PvpBattleManager copies before a fight.
 * Seat buttons open a list of owned heroes not yet seated. OpenRankingPop reloads the team before
 * it refreshes the labels and the play or no-ticket button.
 */
using UnityEngine;
using System.Collections.Generic;

// PVP 라운지: 팀 구성, 티켓, 점수, 랭킹.
// 1~7번 자리는 일반 영웅, 8~10번 자리는 레어 영웅. pvpHeroSit<n> 에 영웅 번호(빈 자리는 0)를 저장합니다.
public class PvpManager : MonoBehaviour {

	public int[] pvpHeroMemberNum;
	public int[] heroAttackNum;
	public int[] heroEnergyNum;
	public float[] heroSpeedNum;
	public int[] remainBasicHeroMemberNum;
	public int[] remainRareHeroMemberNum;
	public int nowSelectedSeatNum;

	public int pvpPlayTicket;
	public int pvpScore;
	public UILabel myRankingLabel;
	public UILabel nickNameLabel;
	public UILabel ticketLabel;
	public UILabel scoreLabel;
	public UISprite[] seatSprite;

	public GameObject rankingPop;
	public GameObject basicMemberList;
	public GameObject rareMemberList;
	public GameObject playButton;
	public GameObject noTicketButton;

	public int randomNumSet;
	public int randomFloorNumSet;

	private PvpBattleManager pvpBattleManagerScript;

	void Awake(){
		pvpBattleManagerScript = GameObject.Find ("PvpBattleManager").GetComponent<PvpBattleManager> ();
		PvpTeamLoad ();
	}

	void Start(){
		SoundManager.Instance.PlayMusic (SoundManager.Instance.pvpLoungeBgm, true);
	}

	// 저장된 자리별 영웅과 그 공격력, 체력, 속도를 불러옵니다.
	public void PvpTeamLoad(){
		// New arrays are made on every call, so an emptied seat holds zeros instead of the
		// previous hero's stats.
		pvpHeroMemberNum = new int[10];
		heroAttackNum = new int[10];
		heroEnergyNum = new int[10];
		heroSpeedNum = new float[10];
		for (int i = 0; i < 10; i++) {
			int heroNum = StatController.instance.GetPrefsInt ("pvpHeroSit" + (i + 1));
			pvpHeroMemberNum [i] = heroNum;
			if (heroNum == 0)
				continue;
			// Hero numbers are 1-based: hero 3 in seat 2 reads index 2 of the basic arrays, while
			// seats 8 to 10 read the rare arrays.
			if (i < 7) {
				heroAttackNum [i] = HeroInfoManager.Instance.heroAttackNum [heroNum - 1];
				heroEnergyNum [i] = HeroInfoManager.Instance.heroEnergyNum [heroNum - 1];
				heroSpeedNum [i] = HeroInfoManager.Instance.heroSpeedNum [heroNum - 1];
			} else {
				heroAttackNum [i] = HeroInfoManager.Instance.rareHeroAttackNum [heroNum - 1];
				heroEnergyNum [i] = HeroInfoManager.Instance.rareHeroEnergyNum [heroNum - 1];
				heroSpeedNum [i] = HeroInfoManager.Instance.rareHeroSpeedNum [heroNum - 1];
			}
		}
	}

	public void UiInfoRefresh(){
		nickNameLabel.text = HeroInfoManager.Instance.pvpNickNamePlayer;
		ticketLabel.text = pvpPlayTicket.ToString ();
		scoreLabel.text = pvpScore.ToString ();
		for (int i = 0; i < 10; i++) {
			if (pvpHeroMemberNum [i] == 0)
				seatSprite [i].spriteName = "blank";
			else
				seatSprite [i].spriteName = (i < 7 ? "hero" : "nhero") + pvpHeroMemberNum [i];
		}
	}

	public void PlayBtSelection(){
		playButton.SetActive (pvpPlayTicket > 0);
		noTicketButton.SetActive (pvpPlayTicket <= 0);
	}

	public void RandomNumGen(){
		randomNumSet = Random.Range (0, 10);
	}

	public void RandomFloorNumGen(){
		int clearFloor = StatController.instance.GetPrefsInt ("ClearDungeonStage");
		// The integer Range leaves out its maximum, so the offset runs from -10 to 10: a cleared
		// floor of 50 gives 40 to 60.
		randomFloorNumSet = clearFloor + Random.Range (-10, 11);
	}

	// 자리 버튼: 그 자리에 앉힐 수 있는 영웅(가지고 있고 아직 앉지 않은) 목록을 엽니다.
	public void SeatSelectAction(int seatNum){
		nowSelectedSeatNum = seatNum;
		rankingPop.SetActive (false);
		// seatNum is 1-based. Seats 1 to 7 take basic heroes and 8 to 10 take rare ones, so
		// RemainMember checks seat indices 0-6 or 7-9.
		if (seatNum <= 7) {
			remainBasicHeroMemberNum = RemainMember (0, 7, HeroInfoManager.Instance.heroesAmount);
			MemberListOpen (basicMemberList, remainBasicHeroMemberNum.Length);
		} else {
			remainRareHeroMemberNum = RemainMember (7, 10, HeroInfoManager.Instance.rareHeroLevelNum);
			MemberListOpen (rareMemberList, remainRareHeroMemberNum.Length);
		}
	}

	int[] RemainMember(int firstSeat, int lastSeat, int[] owned){
		var remain = new List<int> ();
		for (int i = 0; i < owned.Length; i++) {
			// owned[i] > 0 means hero i + 1 is held, and IndexOf searches only the seats of this
			// kind. For example, owned {1, 0, 2} with hero 3 already seated leaves {1}.
			if (owned [i] > 0 && System.Array.IndexOf (pvpHeroMemberNum, i + 1, firstSeat, lastSeat - firstSeat) < 0)
				remain.Add (i + 1);
		}
		return remain.ToArray ();
	}

	void MemberListOpen(GameObject list, int count){
		// Shows the first count children and hides the rest.
		for (int i = 0; i < list.transform.childCount; i++)
			list.transform.GetChild (i).gameObject.SetActive (i < count);
		list.SetActive (true);
	}

	public void OpenRankingPop(){
		basicMemberList.SetActive (false);
		rareMemberList.SetActive (false);
		// The team is reloaded before UiInfoRefresh so that the seat sprites follow the saved
		// prefs.
		PvpTeamLoad ();
		rankingPop.SetActive (true);
		UiInfoRefresh ();
		PlayBtSelection ();
	}

	public void AutoPvpPlayRun(){
		// PvpPlayAction checks the ticket again and also checks play mode and the opponent.
		if (HeroInfoManager.Instance.pvpAutoPlay == "on" && pvpPlayTicket > 0)
			pvpBattleManagerScript.PvpPlayAction ();
	}

	// 자동 전투 버튼: pvpAutoPlay 를 켜고 끕니다.
	public void AutoPvpPlayOnOff(){
		// Any value other than "on", null included, becomes "on".
		if (HeroInfoManager.Instance.pvpAutoPlay == "on")
			HeroInfoManager.Instance.pvpAutoPlay = "off";
		else
			HeroInfoManager.Instance.pvpAutoPlay = "on";
		SoundManager.Instance.PlaySound (SoundManager.Instance.hitButton);
	}
}
