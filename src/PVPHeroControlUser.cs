/*
 * Runs one of the player's heroes in a PvP battle, using per-seat stats from HeroInfoManager.
 * Start loads the stats, shows the energy bar after a delay based on the seat, and repeats
 * AttackPlay at the hero's speed. Each attack chooses an opponent, spawns a PvpAttackUser effect
 * and sends OppDamageEffect 0.7 seconds later. Opponents hit back through HeroDamageEffect, and
 * when energy runs out the hero reports to PvpBattleManager once and is destroyed.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class PVPHeroControlUser : MonoBehaviour {

	public string heroType;
	public int heroSeatNum;
	public int heroIdNum;
	private int targetOppNum;
	
	private tk2dSprite heroSprite;
	public tk2dTextMesh damageNumLabel;
	public tk2dUIProgressBar heroEnergybar;
	public GameObject sliderBar;
	private int heroMaxEnergy;
	private int heroNowEnergy;
	private float attackSpeed;
	private int attackPower;
	private int destroyCheck;
	
	private PvpBattleManager pvpBattleManagerScript;
	
	void Awake() {
		pvpBattleManagerScript = GameObject.Find ("PvpBattleManager").GetComponent<PvpBattleManager> ();
		heroSprite = this.GetComponent<tk2dSprite> ();
	}
	// Use this for initialization
	void Start () {
		HeroSetting ();
		// Seat 5 shows its bar after 0.5 seconds, so the bars appear in seat order.
		float ShowSliderInvoke = 0.1f * heroSeatNum;
		Invoke ("ShowSlider", ShowSliderInvoke);
		targetOppNum = heroSeatNum;
		destroyCheck = 0;
		// HeroSetting has already set attackSpeed, which serves as the repeat interval in seconds;
		// attacks begin 1.7 seconds after Start.
		InvokeRepeating ("AttackPlay", 1.7f, attackSpeed);
	}
	void ShowSlider(){
		sliderBar.SetActive (true);
	}
	void HeroSetting(){
		// Seats count from 1, so each array lookup uses heroSeatNum - 1.
		heroIdNum = HeroInfoManager.Instance.pvpMyHeroMemberNum [heroSeatNum - 1];
		if (heroType == "rare") {
			heroSprite.SetSprite ("nhero" + heroIdNum.ToString ());
		} else {
			heroSprite.SetSprite ("hero" + heroIdNum.ToString ());
		}
		attackSpeed = HeroInfoManager.Instance.pvpMyHeroSpeedNum [heroSeatNum - 1];
		attackPower = HeroInfoManager.Instance.pvpMyHeroAttackNum [heroSeatNum - 1];
		// Unlike opponents, whose energy comes from seat number, user energy comes from stored
		// per-seat values.
		heroMaxEnergy = HeroInfoManager.Instance.pvpMyHeroEnergyNum [heroSeatNum - 1];
		heroNowEnergy = heroMaxEnergy;
	}
	void AttackPlay(){
		if (HeroInfoManager.Instance.pvpPlayMode) {
			TargetingOppHero ();
			StartCoroutine ("AttackPlaySprite");
			AttackEffect ();
			// A relative jump with a zero offset just bobs the hero by 0.05 over 0.1 seconds as
			// attack feedback.
			gameObject.transform.DOLocalJump (new Vector3 (0f, 0f, 0f), 0.05f, 1, 0.1f, false).SetEase (Ease.InOutCubic).SetRelative (true);
		}
	}
	/// <summary>
	/// Shows the "_1" attack frame for 0.1 seconds, then restores the normal sprite.
	/// </summary>
	IEnumerator AttackPlaySprite(){
		if (heroType == "rare") {
			heroSprite.SetSprite ("nhero" + heroIdNum.ToString () + "_1");
		} else {
			heroSprite.SetSprite ("hero" + heroIdNum.ToString () + "_1");
		}
		yield return new WaitForSeconds (0.1f);
		if (heroType == "rare") {
			heroSprite.SetSprite ("nhero" + heroIdNum.ToString ());
		} else {
			heroSprite.SetSprite ("hero" + heroIdNum.ToString ());
		}
	}
	void AttackEffect(){
		float attackEffectX = gameObject.transform.position.x;
		float attackEffectY = gameObject.transform.position.y;
		Vector3 attackPosition = new Vector3 (attackEffectX, attackEffectY - 0.2f, 0f);
		// The integer Range yields 0 to 3, so the cute attack sound plays on roughly one attack in
		// four.
		int ranSoundNum = UnityEngine.Random.Range (0, 4);
		GameObject attackEffectObj = Instantiate (pvpBattleManagerScript.userAttackEffect, attackPosition, Quaternion.identity);
		attackEffectObj.GetComponent<PvpAttackUser> ().targetSeatNum = targetOppNum;
		attackEffectObj.GetComponent<PvpAttackUser> ().heroIdNum = heroIdNum;
		// The 0.7-second delay times the damage to the effect's flight; the target seat is read
		// again when it fires.
		Invoke ("OppenentDamage", 0.7f);
		if (ranSoundNum == 1) {
			SoundManager.Instance.PlaySound (SoundManager.Instance.attackCuteClip);
		}
	}
	/// <summary>
	/// The current target stays while its tag still exists. Otherwise the scan picks the first
	/// opponent from seat 1 to 10. With no opponents left, targetOppNum is unchanged.
	/// </summary>
	void TargetingOppHero(){
		GameObject oppHero = GameObject.FindGameObjectWithTag("opphero" + targetOppNum.ToString());
		if (oppHero == null) {
			for (int i = 1; i < 11; i++) {
				oppHero = GameObject.FindGameObjectWithTag("opphero" + i.ToString());
				if (oppHero != null) {
					targetOppNum = i;
					break;
				}
			}
		}
	}
	void OppenentDamage(){
		GameObject oppHero = GameObject.FindGameObjectWithTag("opphero" + targetOppNum.ToString());
		if (HeroInfoManager.Instance.pvpPlayMode && oppHero != null) {
			oppHero.SendMessage ("OppDamageEffect", attackPower);
		}
	}
	/// <summary>
	/// Reached through SendMessage from opponent heroes. The hit effect appears whatever the mode,
	/// but energy is reduced only in play mode.
	/// </summary>
	void HeroDamageEffect(int oppAttack){
		float damageEffectX = gameObject.transform.position.x;
		float damageEffectY = gameObject.transform.position.y;
		Vector3 damagePosition = new Vector3 (damageEffectX, damageEffectY, 0f);
		Instantiate (pvpBattleManagerScript.damageEffect, damagePosition, Quaternion.identity);
		if (HeroInfoManager.Instance.pvpPlayMode) {
			HeroReduceEnergy (oppAttack);
		}
	}
	void HeroReduceEnergy(int attackNum){
		// The hit that takes energy to zero or below updates the bar and removes the hero at once.
		if (heroNowEnergy > 0) {
			heroNowEnergy -= attackNum;
			// For example, 10000 max energy and a 4000 hit leave 6000, so the bar shows 0.6.
			float sliderNum = (float)heroNowEnergy / (float)heroMaxEnergy;
			heroEnergybar.Value = sliderNum;
		}
		if (heroNowEnergy <= 0) {
			DestroyHero();
		}
	}
	void DestroyHero(){
		// Several hits in one frame can call this before Destroy completes at the end of the
		// frame; the flag lets ReduceHeroAmount("user") run only once.
		if (destroyCheck == 0) {
			pvpBattleManagerScript.ReduceHeroAmount("user");
			destroyCheck = 1;
		}
		Destroy (gameObject);
	}
	void Update () {
		
	}
}
