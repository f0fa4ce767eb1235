/*
 * A dragon object glides in from where it spawned, breathes fire and damages every opponent hero
 * it finds, then flies off and destroys itself. Start begins a relative DOTween move, and its
 * completion calls AttackAction. AttackAction plays the fire clip, starts the fire-effect
 * coroutine and deals damage straight away. The end of the fire clip triggers HitCompleteDelegate,
 * which starts the exit move, and that move's completion destroys the object.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class Dracarys : MonoBehaviour {

	private tk2dSpriteAnimator anim;
	private PvpBattleManager pvpBattleManagerScript;

	void Awake(){
		// GameObject.Find returns null when no object has this name, so the GetComponent call
		// would then throw; a PvpBattleManager must exist before this object wakes.
		pvpBattleManagerScript = GameObject.Find ("PvpBattleManager").GetComponent<PvpBattleManager> ();
		anim = this.GetComponent<tk2dSpriteAnimator> ();
	}
	void Start () {
		DragonMoving ();
	}

	void DragonMoving(){
		// SetRelative makes (10, -0.7) an offset from the current local position rather than a
		// target point, and the move lasts 1 second.
		gameObject.transform.DOLocalMove (new Vector3(10f, -0.7f, 0f), 1f, false).SetEase (Ease.InOutQuad).OnComplete(AttackAction).SetRelative (true);
	}
	void AttackAction(){
		anim.Play ("DracarysFire");
		SoundManager.Instance.PlaySound (SoundManager.Instance.dragonFireClip);
		StartCoroutine (FireEffect ());
		// Plain assignment replaces any earlier completion handler, so only HitCompleteDelegate
		// runs when DracarysFire ends.
		anim.AnimationCompleted = HitCompleteDelegate;
		// Damage lands as the fire starts, not after the 0.1-second effect sequence.
		OppDamageByDragon ();
	}

	/// <summary>
	/// Checks tags opphero1 to opphero10. Each opponent gets its own roll from 5000 to 49999, since
	/// the integer Random.Range excludes its maximum.
	/// </summary>
	void OppDamageByDragon(){
		for (int i = 0; i < 10; i++) {
			GameObject oppHero = GameObject.FindGameObjectWithTag ("opphero" + (i + 1));
			int attackNum = UnityEngine.Random.Range (5000, 50000);
			if (HeroInfoManager.Instance.pvpPlayMode && oppHero != null) {
				oppHero.SendMessage ("OppDamageEffect", attackNum);
			}
		}
	}

	/// <summary>
	/// Spawns ten effects at fixed world positions, each drawn from fireEffect indices 0 to 4, so
	/// that array needs at least five entries. The fifth and sixth effects appear in the same frame
	/// because no wait separates them.
	/// </summary>
	IEnumerator FireEffect(){
		Vector3 effectPosition = new Vector3 (2f, 1f, 0f);
		int ranNum1 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum1], effectPosition, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);

		Vector3 effectPosition2 = new Vector3 (2.6f, -0.2f, 0f);
		int ranNum2 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum2], effectPosition2, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);

		Vector3 effectPosition3 = new Vector3 (5.6f, -2.2f, 0f);
		int ranNum3 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum3], effectPosition3, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);

		Vector3 effectPosition4 = new Vector3 (3.5f, 1.8f, 0f);
		int ranNum4 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum4], effectPosition4, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);

		Vector3 effectPosition5 = new Vector3 (4.6f, 2.1f, 0f);
		int ranNum5 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum5], effectPosition5, Quaternion.identity);

		Vector3 effectPosition6 = new Vector3 (3f, 1f, 0f);
		int ranNum6 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum6], effectPosition6, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);

		Vector3 effectPosition7 = new Vector3 (4.6f, 0f, 0f);
		int ranNum7 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum7], effectPosition7, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);

		Vector3 effectPosition8 = new Vector3 (4.2f, -0.4f, 0f);
		int ranNum8 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum8], effectPosition8, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);

		Vector3 effectPosition9 = new Vector3 (1.8f, -2.2f, 0f);
		int ranNum9 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum9], effectPosition9, Quaternion.identity);
		yield return new WaitForSeconds (0.1f);

		Vector3 effectPosition10 = new Vector3 (1.6f, -1.5f, 0f);
		int ranNum10 = UnityEngine.Random.Range(0, 5);
		Instantiate(pvpBattleManagerScript.fireEffect [ranNum10], effectPosition10, Quaternion.identity);
	}

	void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip){
		anim.Stop ();
		anim.Play ("DracarysFly");
		DisappearDragon ();
	}

	void DisappearDragon(){
		// Exit move of (9, 0.7) relative to where the attack ended; DestroyObject runs once it
		// finishes.
		gameObject.transform.DOLocalMove (new Vector3(9f, 0.7f, 0f), 1f, false).SetEase (Ease.InOutQuad).OnComplete(DestroyObject).SetRelative (true);
	}

	void DestroyObject(){
		Destroy(gameObject);
	}

	void Update () {
	
	}
}
