/*
 * Runs one opponent hero in a PvP battle, from seat data held in HeroInfoManager. Start reads the
 * hero's stats, shows its energy bar after a delay based on its seat, and repeats AttackPlay at
 * the hero's attack interval. Each attack picks a user hero, spawns a PvpAttackOpp effect and
 * sends damage 0.7 seconds later through SendMessage. Incoming hits arrive at OppDamageEffect, and
 * at zero energy the hero reports its loss to PvpBattleManager and destroys itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PVPHeroControlOppenent : MonoBehaviour {

	public string oppType;
	public int oppSeatNum;
	public int oppIdNum;
	private int targetUserNum;

	private tk2dSprite oppSprite;
	public tk2dTextMesh damageNumLabel;
	public tk2dUIProgressBar oppEnergybar;
	public GameObject sliderBar;
	private int oppMaxEnergy;
	private int oppNowEnergy;
	private float attackSpeed;
	private int attackPower;
	private int destroyCheck;

	private PvpBattleManager pvpBattleManagerScript;
	
	void Awake() {
		pvpBattleManagerScript = GameObject.Find ("PvpBattleManager").GetComponent<PvpBattleManager> ();
		oppSprite = this.GetComponent<tk2dSprite> ();
	}
	// Use this for initialization
	void Start () {
		HeroSetting ();
		// The bars appear one after another: seat 3 shows its bar after 0.3 seconds.
		float ShowSliderInvoke = 0.1f * oppSeatNum;
		Invoke ("ShowSlider", ShowSliderInvoke);
		targetUserNum = oppSeatNum;
		destroyCheck = 0;
		// attackSpeed is the repeat interval in seconds, so HeroSetting must run first. The first
		// attack comes 1.7 seconds in.
		InvokeRepeating ("AttackPlay", 1.7f, attackSpeed);
	}
	void ShowSlider(){
		sliderBar.SetActive (true);
	}
	void HeroSetting(){
		// oppSeatNum counts from 1, so seat 1 reads index 0 of each opponent array.
		oppIdNum = HeroInfoManager.Instance.pvpOpponentHeroMemberNum [oppSeatNum - 1];
		if (oppType == "rare") {
			oppSprite.SetSprite ("nhero" + oppIdNum.ToString ());
		} else {
			oppSprite.SetSprite ("hero" + oppIdNum.ToString ());
		}
		attackSpeed = HeroInfoManager.Instance.pvpOpponentHeroSpeedNum [oppSeatNum - 1];
		attackPower = HeroInfoManager.Instance.pvpOpponentHeroAttackNum [oppSeatNum - 1];
		// Energy grows with seat number: seat 1 has 8000 and seat 10 has 80000.
		oppMaxEnergy = 8000 * oppSeatNum;
		oppNowEnergy = oppMaxEnergy;
	}
	void AttackPlay(){
		if (HeroInfoManager.Instance.pvpPlayMode) {
			TargetingUserHero ();
			StartCoroutine ("AttackPlaySprite");
			AttackEffect ();
			// A zero relative offset with height 0.05 makes the hero hop in place for 0.1 seconds.
			gameObject.transform.DOLocalJump (new Vector3 (0f, 0f, 0f), 0.05f, 1, 0.1f, false).SetEase (Ease.InOutCubic).SetRelative (true);
		}
	}
	IEnumerator AttackPlaySprite(){
		if (oppType == "rare") {
			oppSprite.SetSprite ("nhero" + oppIdNum.ToString () + "_1");
		} else {
			oppSprite.SetSprite ("hero" + oppIdNum.ToString () + "_1");
		}
		yield return new WaitForSeconds (0.1f);
		if (oppType == "rare") {
			oppSprite.SetSprite ("nhero" + oppIdNum.ToString ());
		} else {
			oppSprite.SetSprite ("hero" + oppIdNum.ToString ());
		}
	}
	void AttackEffect(){
		float attackEffectX = gameObject.transform.position.x;
		float attackEffectY = gameObject.transform.position.y;
		Vector3 attackPosition = new Vector3 (attackEffectX, attackEffectY - 0.2f, 0f);
		// Values run from 0 to 3, so the sound plays on about one attack in four.
		int ranSoundNum = UnityEngine.Random.Range (0, 4);
		GameObject attackEffectObj = Instantiate (pvpBattleManagerScript.oppAttackEffect, attackPosition, Quaternion.identity);
		attackEffectObj.GetComponent<PvpAttackOpp> ().targetSeatNum = targetUserNum;
		attackEffectObj.GetComponent<PvpAttackOpp> ().heroIdNum = oppIdNum;
		// UserHeroDamage reads targetUserNum when it fires, not when the attack began.
		Invoke ("UserHeroDamage", 0.7f);
		if (ranSoundNum == 1) {
			SoundManager.Instance.PlaySound (SoundManager.Instance.attackCuteClip);
		}
	}
	/// <summary>
	/// Keeps the current target while its tag still exists. Otherwise it moves to the
	/// lowest-numbered seat from 1 to 10 that holds a user hero. If none remain, targetUserNum
	/// stays as it was and the later damage call finds nothing.
	/// </summary>
	void TargetingUserHero(){
		GameObject userHero = GameObject.FindGameObjectWithTag("userhero" + targetUserNum.ToString());
		if (userHero == null) {
			for (int i = 1; i < 11; i++) {
				userHero = GameObject.FindGameObjectWithTag("userhero" + i.ToString());
				if (userHero != null) {
					targetUserNum = i;
					break;
				}
			}
		}
	}
	void UserHeroDamage(){
		GameObject userHero = GameObject.FindGameObjectWithTag("userhero" + targetUserNum.ToString());
		if (HeroInfoManager.Instance.pvpPlayMode && userHero != null) {
			userHero.SendMessage ("HeroDamageEffect", attackPower);
		}
	}
	/// <summary>
	/// Called by name through SendMessage from user heroes and Dracarys. The hit effect appears
	/// even outside play mode, but energy drops only in play mode.
	/// </summary>
	public void OppDamageEffect(int heroAttack){
		float damageEffectX = gameObject.transform.position.x;
		float damageEffectY = gameObject.transform.position.y;
		Vector3 damagePosition = new Vector3 (damageEffectX, damageEffectY, 0f);
		Instantiate (pvpBattleManagerScript.damageEffect, damagePosition, Quaternion.identity);
		if (HeroInfoManager.Instance.pvpPlayMode) {
			OppReduceEnergy (heroAttack);
		}
	}
	void OppReduceEnergy(int attackNum){
		// The hit that takes energy to zero or below updates the bar and removes the hero at once.
		if (oppNowEnergy > 0) {
			oppNowEnergy -= attackNum;
			// For example, 8000 max energy and a 3000 hit leave 5000, so the bar shows 0.625.
			float sliderNum = (float)oppNowEnergy / (float)oppMaxEnergy;
			oppEnergybar.Value = sliderNum;
		}
		if (oppNowEnergy <= 0) {
			DestroyOppenent();
		}
	}
	void DestroyOppenent(){
		// Destroy takes effect at the end of the frame, so more hits in the same frame can reach
		// this again; the flag makes sure the opponent count drops only once.
		if (destroyCheck == 0) {
			pvpBattleManagerScript.ReduceHeroAmount("opp");
			destroyCheck = 1;
		}
		Destroy (gameObject);
	}
	void Update () {
	
	}
}
