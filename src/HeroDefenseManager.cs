/*
 * Drives the hero in the defense stage. Each attack button flips the hero sprite to face a side,
 * shows an attack frame and opens that side's AttackRight or AttackLeft hit window, each for 0.1
 * s. HeroDamage shakes the hero and spawns a damage effect whenever an enemy reaches it.
 */
using UnityEngine;
using System.Collections;
using SA.Common.Pattern;
using UnitySDK;
using DG.Tweening;

public class HeroDefenseManager : MonoBehaviour {

    private int heroNum;
	public tk2dSprite heroSprite;
    public GameObject attackLeftBt;
    public GameObject attackRightBt;
    public GameObject heroDamageEffect;
	private bool damageIng;

	private AttackRight attackRightScript;
	private AttackLeft attackLeftScript;


	void Awake(){
		attackRightScript = GameObject.Find ("AttackRight").GetComponent<AttackRight>();
		attackLeftScript = GameObject.Find ("AttackLeft").GetComponent<AttackLeft>();
	}

	// Use this for initialization
	void Start () {
		damageIng = false;
    }

    public void HeroDamage(){
		// A new shake starts only after the last one finishes, but every hit still spawns an
		// effect.
		if (!damageIng) {
			damageIng = true;
			heroSprite.transform.DOShakePosition (0.1f,0.4f,100,2.0f,false,false).SetEase(Ease.InOutCubic).SetRelative().OnComplete(DamageClear);
		}
		float xtarget = gameObject.transform.position.x;
		float ytarget = gameObject.transform.position.y;
		Vector3 targetPosition = new Vector3 (xtarget -0.6f,ytarget -0.2f,0.0f);
		Instantiate (heroDamageEffect,targetPosition,Quaternion.identity);
	}

	private void DamageClear(){
		damageIng = false;
	}

	public void AttackLeftAction(){
		// Facing left uses scale x 1 at local x -0.2; facing right mirrors it with -1 at 0.2.
		FlipCharacter (1,-0.2f);
		StartCoroutine ("ResetHeroSprite");
		attackLeftScript.enemyCheckCondition = "check";
		// The hit zone stays in "check" for 0.1 s, and enemies overlapping it during that time are
		// destroyed.
		StartCoroutine ("ResetAttackLeftCondition");
	}
	private IEnumerator ResetAttackLeftCondition(){
		yield return new WaitForSeconds (0.1f);
		attackLeftScript.enemyCheckCondition = "ready";
	}
	public void AttackRightAction(){
		FlipCharacter (-1,0.2f);
		StartCoroutine ("ResetHeroSprite");
		attackRightScript.enemyCheckCondition = "check";
		StartCoroutine ("ResetAttackRightCondition");
	}
	private IEnumerator ResetAttackRightCondition(){
		yield return new WaitForSeconds (0.1f);
		attackRightScript.enemyCheckCondition = "ready";
	}

	/// <summary>
	/// scaleX replaces scale.x, where 1 or -1 flips the sprite, and positionX replaces local x. Any x
	/// scale or position set in the editor is overwritten.
	/// </summary>
	public void FlipCharacter (int scaleX,float positionX){
		Vector3 scale = heroSprite.gameObject.transform.localScale;
		scale.x = scaleX;
		heroSprite.gameObject.transform.localScale = scale;
		Vector3 position = heroSprite.gameObject.transform.localPosition;
		position.x = positionX;
		heroSprite.gameObject.transform.localPosition = position;
	}
	private IEnumerator ResetHeroSprite(){
		// hero1_ani2 shows for 0.1 s, then the sprite returns to hero1.
		heroSprite.SetSprite ("hero1_ani2");
		yield return new WaitForSeconds (0.1f);
		heroSprite.SetSprite ("hero1");
	}


    // Update is called once per frame
    void Update () {

    }
}
