/*
 * Runs one PVP fight: PvpPlayAction reloads the team through PvpManager, copies it into
 * HeroInfoManager and spawns one clone for each filled seat on both sides, counting them. Each
 * ReduceHeroAmount call takes one hero off a side, and the first side to reach zero ends the
 * fight. HeroInfoManager.Instance.pvpPlayMode is the shared flag that gates starting, ending and
 * the fire button.
 */
using UnityEngine;

// PVP 전투: 양쪽 영웅 생성, 전투 종료, 드라카리스.
public class PvpBattleManager : MonoBehaviour {

	public GameObject[] fireEffect;
	public GameObject userAttackEffect;
	public GameObject oppAttackEffect;
	public GameObject damageEffect;
	public GameObject userHeroObject;
	public GameObject oppHeroObject;
	public GameObject dracarysObject;
	public GameObject resultPop;
	public UILabel resultLabel;

	private int userHeroAmount;
	private int oppHeroAmount;

	private PvpManager pvpManagerScript;
	private PvpServerManager pvpServerManagerScript;
	private UnityAdsPvpManager unityAdsPvpManagerScript;

	void Awake(){
		pvpManagerScript = GameObject.Find ("PvpManager").GetComponent<PvpManager> ();
		pvpServerManagerScript = GameObject.Find ("PvpServerManager").GetComponent<PvpServerManager> ();
		unityAdsPvpManagerScript = GameObject.Find ("UnityAdsPvpManager").GetComponent<UnityAdsPvpManager> ();
	}

	// 티켓이 있고 상대가 정해졌을 때 전투를 시작합니다.
	public void PvpPlayAction(){
		// Guards against a second start during a fight, a ticket count of zero and an unset
		// opponent line-up.
		if (HeroInfoManager.Instance.pvpPlayMode || pvpManagerScript.pvpPlayTicket <= 0 || HeroInfoManager.Instance.pvpOpponentHeroMemberNum == null)
			return;
		pvpManagerScript.PvpTeamLoad ();
		HeroInfoManager.Instance.pvpMyHeroMemberNum = pvpManagerScript.pvpHeroMemberNum;
		HeroInfoManager.Instance.pvpMyHeroAttackNum = pvpManagerScript.heroAttackNum;
		HeroInfoManager.Instance.pvpMyHeroEnergyNum = pvpManagerScript.heroEnergyNum;
		HeroInfoManager.Instance.pvpMyHeroSpeedNum = pvpManagerScript.heroSpeedNum;

		userHeroAmount = 0;
		oppHeroAmount = 0;
		for (int i = 0; i < 10; i++) {
			// Indices 0 to 6 are basic seats and 7 to 9 are rare ones, the same layout PvpManager
			// uses.
			string heroType = i < 7 ? "basic" : "rare";
			if (HeroInfoManager.Instance.pvpMyHeroMemberNum [i] != 0) {
				// Users stand at x = -2 and opponents at x = 2, one row per seat 0.5 apart: seat 1
				// at y = 2.5, seat 10 at y = -2.
				GameObject user = Instantiate (userHeroObject, new Vector3 (-2f, 2.5f - 0.5f * i, 0f), Quaternion.identity);
				// PvpBattleClear finds heroes only by these tags, so both sides must keep the name
				// plus 1-based seat pattern.
				user.tag = "userhero" + (i + 1);
				user.GetComponent<PVPHeroControlUser> ().heroSeatNum = i + 1;
				user.GetComponent<PVPHeroControlUser> ().heroType = heroType;
				userHeroAmount++;
			}
			if (HeroInfoManager.Instance.pvpOpponentHeroMemberNum [i] != 0) {
				GameObject opp = Instantiate (oppHeroObject, new Vector3 (2f, 2.5f - 0.5f * i, 0f), Quaternion.identity);
				opp.tag = "opphero" + (i + 1);
				opp.GetComponent<PVPHeroControlOppenent> ().oppSeatNum = i + 1;
				opp.GetComponent<PVPHeroControlOppenent> ().oppType = heroType;
				oppHeroAmount++;
			}
		}
		// If either side fields nobody, the spawned heroes are removed and play mode is never set,
		// so no result or ticket use is counted.
		if (userHeroAmount == 0 || oppHeroAmount == 0) {
			PvpBattleClear ();
			return;
		}
		pvpManagerScript.rankingPop.SetActive (false);
		resultPop.SetActive (false);
		HeroInfoManager.Instance.pvpPlayMode = true;
	}

	// 한쪽 영웅이 모두 사라지면 전투가 끝납니다.
	public void ReduceHeroAmount(string side){
		if (side == "user")
			userHeroAmount--;
		else
			oppHeroAmount--;
		// The play-mode check makes the ending run only once; a later call merely moves the
		// counters.
		if (HeroInfoManager.Instance.pvpPlayMode && (userHeroAmount <= 0 || oppHeroAmount <= 0)) {
			HeroInfoManager.Instance.pvpPlayMode = false;
			// A win needs the opponent count at zero, and only a win adds 10 battle points; played
			// and ticketUsed grow after every finished fight.
			HeroInfoManager.Instance.pvpResultString = oppHeroAmount <= 0 ? "win" : "lose";
			if (oppHeroAmount <= 0)
				HeroInfoManager.Instance.pvpBattlePoint += 10;
			HeroInfoManager.Instance.pvpPlayed++;
			HeroInfoManager.Instance.ticketUsed++;
			PvpBattleClear ();
			resultLabel.text = HeroInfoManager.Instance.pvpResultString;
			resultPop.SetActive (true);
			pvpServerManagerScript.PvpDataCheck ();
			pvpManagerScript.OpenRankingPop ();
		}
	}

	void PvpBattleClear(){
		for (int i = 1; i <= 10; i++) {
			foreach (GameObject hero in GameObject.FindGameObjectsWithTag ("userhero" + i))
				Destroy (hero);
			foreach (GameObject hero in GameObject.FindGameObjectsWithTag ("opphero" + i))
				Destroy (hero);
		}
	}

	// 불(드라카리스) 버튼: 남은 불이 있으면 하나를 쓰고 용을 보냅니다. 없으면 광고로 충전합니다.
	public void DracarysButton(){
		if (!HeroInfoManager.Instance.pvpPlayMode)
			return;
		// With fireInfinite at 1 the dragon costs nothing. Otherwise one stored fire is spent and
		// counted in fireCountReduce, and at zero a rewarded ad is offered instead.
		if (HeroInfoManager.Instance.fireInfinite == 1) {
			Instantiate (dracarysObject, new Vector3 (-8f, 0f, 0f), Quaternion.identity);
		} else if (HeroInfoManager.Instance.fireCount > 0) {
			HeroInfoManager.Instance.fireCount--;
			HeroInfoManager.Instance.fireCountReduce++;
			Instantiate (dracarysObject, new Vector3 (-8f, 0f, 0f), Quaternion.identity);
		} else {
			unityAdsPvpManagerScript.ShowRewardedAd ();
		}
	}
}
