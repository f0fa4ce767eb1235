/*
 * Drives one hero on the field. On Start it begins two self-rescheduling loops: one hops the hero
 * in a random direction every few seconds, and the other attacks the boss at the hero's speed
 * while defense mode is on. The player can drag a hero by touch. A quick second tap on a type with
 * at least two copies pulls every object tagged "hero"+id to the origin, destroys them and passes
 * their count to HeroManager to spawn merged heroes. Counts and stats come from HeroInfoManager at
 * index heroIdNum - 1, so heroIdNum is 1-based.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class HeroControl : MonoBehaviour { 
	public string heroType;
	public int heroIdNum;

	bool firstJump;
	tk2dSpriteAnimator anim;
	tk2dSprite heroSprite;

	Vector3 dist;
	float posX;
	float posY;

	float jposX;
	float jposY;

	bool facingRight;

	int sameHeroAmount;

	float attackSpeed;
	int attackPower;

	/// <summary>
	/// Tap counter. Each press adds one, and TouchNumReduce removes one starting 0.5 s after the
	/// latest press, so a value of 2 means two presses less than 0.5 s apart.
	/// </summary>
	int multiTouchCheck;

	//move z of hero to move front/back
	tk2dSprite mySprite;

	public GameObject miniGoldObject;

	GameObject[] target;
	GameObject[] positionTarget;

	HeroManager heroManagerScript;
	NavigationManager navigationManagerScript;


	void Awake(){
		heroManagerScript = GameObject.Find("HeroManager").GetComponent<HeroManager>();
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		firstJump = false;
	}
	
	void Start () {

		heroSprite = GetComponent<tk2dSprite>();
		anim = GetComponent<tk2dSpriteAnimator>();

		HeroMoveRepeating();
		MonsterAttackOrder();
	}

	/// <summary>
	/// Waits a random 2–15 s before hopping, and the coroutine calls back here after a further 6–13
	/// s. One cycle is the sum of both delays, for example 4 s + 9 s = 13 s between hops.
	/// </summary>
	public void HeroMoveRepeating(){
		float startCoolTime = Random.Range(2.0f,15.0f);
		StartCoroutine("HeroMoveRepeat",startCoolTime);
	}

	public IEnumerator HeroMoveRepeat(float startCoolTime){
		yield return new WaitForSeconds(startCoolTime);
		float repeatNum = Random.Range(6.0f,13.0f);
		HeroMoving();

		yield return new WaitForSeconds(repeatNum);

		HeroMoveRepeating();
	}

	/// <summary>
	/// Picks an offset in [-1, 1] on each axis and flips the sprite when the sign of x disagrees
	/// with facingRight. An x of exactly 0 leaves facing unchanged.
	/// </summary>
	void JumpDirection(){
		jposX = Random.Range(-1.0f,1.0f);
		jposY = Random.Range(-1.0f,1.0f);

		if(jposX < 0f && facingRight == true){
			FlipCharacter();
			facingRight = false;
		}
		else if(jposX > 0f && facingRight == false){
			FlipCharacter();
			facingRight = true;
		}
	}

	/// <summary>
	/// Both branches make the same relative hop of height 0.2 over 0.1 s, and neither hops while
	/// moveCheck is "off". The first hop rerolls its direction once more. The attack frame flashes
	/// either way.
	/// </summary>
	void HeroMoving(){
		JumpDirection();
		if(firstJump== false && HeroInfoManager.Instance.moveCheck != "off"){
			firstJump = true;

			JumpDirection();
			this.gameObject.transform.DOLocalJump(new Vector3(jposX,jposY,0),0.2f,1,0.1f).SetEase(Ease.InOutCubic).SetRelative();
		}
		else if(HeroInfoManager.Instance.moveCheck != "off"){
			this.gameObject.transform.DOLocalJump(new Vector3(jposX,jposY,0),0.2f,1,0.1f).SetEase(Ease.InOutCubic).SetRelative();
		}


		StartCoroutine("AttackPlaySprite");
	}

	/// <summary>
	/// Shows the "_1" frame for 0.3 s, then restores the base sprite "hero"+id.
	/// </summary>
	IEnumerator AttackPlaySprite(){
		heroSprite.SetSprite("hero" + heroIdNum + "_1");
		
		yield return new WaitForSeconds(0.3f);
		
		heroSprite.SetSprite("hero" + heroIdNum);
		
	}

	/// <summary>
	/// Negates x scale to mirror the sprite; callers keep facingRight in step themselves.
	/// </summary>
	public void FlipCharacter(){
		
		Vector3 scale = transform.localScale;
		scale.x *= -1;
		transform.localScale = scale;
	}
	
	/// <summary>
	/// Stores the offset between the pointer and the hero's screen position so a drag keeps the
	/// grab point under the finger. Evolution needs two or more owned copies, no open popup, a
	/// double tap and a DontEvoHero pref other than 1. Ids below limitHeroNum evolve; others open
	/// the final-hero popup.
	/// </summary>
	void OnMouseDown (){

		sameHeroAmount = HeroInfoManager.Instance.heroesAmount[heroIdNum - 1];
		
		multiTouchCheck++;
		CancelInvoke ("TouchNumReduce");
		InvokeRepeating ("TouchNumReduce", 0.5f, 0.9f);
		dist = Camera.main.WorldToScreenPoint(transform.position); 
		posX = Input.mousePosition.x - dist.x;
		posY = Input.mousePosition.y - dist.y;
		
		if (sameHeroAmount >= 2 && navigationManagerScript.checkPopupOpened == false && multiTouchCheck >= 2 ){
			int evoCheckNum = StatController.instance.GetPrefsInt("DontEvoHero" + heroIdNum);
			
			if(evoCheckNum != 1){
				
				if(heroIdNum < heroManagerScript.limitHeroNum){
					
					multiTouchCheck = 0;
					// With no argument this cancels every Invoke on this component, including the
					// counter decay.
					CancelInvoke();
					StartCoroutine (EvolutionAction ());
				}
				else{
					navigationManagerScript.OpenFinalHeroPop();
				}
				
			}
			
			
		}
	}
	
	/// <summary>
	/// Every same-tag hero, this one included, gets EvolutionMoving. After the 0.5 s tween they are
	/// all destroyed. Destroy takes effect at the end of the frame, so the remaining lines still
	/// run.
	/// </summary>
	IEnumerator EvolutionAction(){
		
		target = GameObject.FindGameObjectsWithTag ("hero" + heroIdNum);
		
		
		foreach (GameObject hero in target) {
			hero.SendMessage ("EvolutionMoving");
		}
		
		yield return new WaitForSeconds(0.5f);
		
		
		
		foreach (GameObject hero in target) {
			Destroy (hero.gameObject);
		}
		
		heroManagerScript.evolutionHeroAmount = (target.Length);
		heroManagerScript.evolutionTargetNum = (heroIdNum + 1);
		heroManagerScript.evolutionSourceNum = (heroIdNum);
		heroManagerScript.EvolutionHeroes ();
		
		// Reloads owned counts after EvolutionHeroes has written the new values to prefs.
		HeroInfoManager.Instance.HeroInfoLoad ();
		
	}
	
	/// <summary>
	/// Offsets local position by minus the world position. For a hero with no parent offset, it
	/// ends at (0, 0) after 0.5 s.
	/// </summary>
	void EvolutionMoving(){
		float posx = -(this.gameObject.transform.position.x);
		float posy = -(this.gameObject.transform.position.y);
		Vector3 moveVec = new Vector3 (posx, posy, 0);
		this.gameObject.transform.DOLocalMove(moveVec,0.5f).SetEase(Ease.InOutCirc).SetRelative();
	}
	
	void OnMouseDrag() 
	{
		
		
		// Removes the grab offset and converts back to world space at the hero's depth recorded on
		// press.
		Vector3 uPos = new Vector3 (Input.mousePosition.x - posX, Input.mousePosition.y - posY, dist.z);
		transform.position = Camera.main.ScreenToWorldPoint(uPos);


		
	}
	
	void OnMouseUp(){
		// Positions are only persisted when movement is off, the only mode in which HeroInitialize
		// reads them back.
		if(HeroInfoManager.Instance.moveCheck == "off"){
			PositionDataSave();
		}
	}

	/// <summary>
	/// Once the counter is already 0, the next call cancels all invokes on this component, which
	/// ends the repeating decay.
	/// </summary>
	void TouchNumReduce(){
		
		if (multiTouchCheck > 0) {
			multiTouchCheck--;
		}
		else {
			multiTouchCheck = 0;
			CancelInvoke();
		}
	}

	void GetGoldAction(){
	}

	/// <summary>
	/// Completion handler for the animator: stops it and restores the base sprite.
	/// </summary>
	void HitCompleteDelegate(tk2dSpriteAnimator sprite,tk2dSpriteAnimationClip clip) {
		
		anim.Stop();
		heroSprite.SetSprite("hero" + heroIdNum);
	}

	/// <summary>
	/// Re-reads speed and power each cycle, so stat changes apply from the next attack. The speed
	/// value is the wait in seconds.
	/// </summary>
	void MonsterAttackOrder(){
		attackSpeed = HeroInfoManager.Instance.heroSpeedNum[heroIdNum - 1];
		attackPower = HeroInfoManager.Instance.heroAttackNum [heroIdNum - 1];
		StartCoroutine (MonsterAttack ());
	}

	/// <summary>
	/// Random.Range with ints excludes the maximum. Effect index is 0–3, an effect spawns on a
	/// 1-in-3 roll and the sound plays on a 1-in-5 roll. Damage lands 0.7 s later; the next cycle
	/// starts after the 0.1 s frame plus attackSpeed.
	/// </summary>
	IEnumerator MonsterAttack(){

		if (HeroInfoManager.Instance.monsterDefenseMode == true) {

			float attackPositionX = this.gameObject.transform.position.x;
			float attackPositionY = this.gameObject.transform.position.y;
			Vector3 attackPosition = new Vector3 (attackPositionX, attackPositionY - 0.2f, 0);

			Invoke ("BossDamageCall", 0.7f);

			int effectNum = Random.Range (0, 4);
			int randomNum = Random.Range (0, 3);
			if (randomNum == 1){
				Instantiate (heroManagerScript.heroAttackObject [effectNum], attackPosition, Quaternion.identity);
			}


			int randomNum2 = Random.Range (0, 5);
			if (randomNum2 == 1) {
				SoundManager.Instance.PlaySound(SoundManager.Instance.attackCuteClip);
			}

			heroSprite.SetSprite ("hero" + heroIdNum + "_1");
			yield return new WaitForSeconds (0.1f);
			heroSprite.SetSprite ("hero" + heroIdNum);
		}


		yield return new WaitForSeconds (attackSpeed);
		MonsterAttackOrder ();
	}
	
	void BossDamageCall(){
		// Rechecked because defense mode may end during the 0.7 s delay.
		if (HeroInfoManager.Instance.monsterDefenseMode == true) {
			GameObject bossObject = GameObject.FindGameObjectWithTag ("boss");
			bossObject.SendMessage ("BossDamage", attackPower);
		}
	}
	
	/// <summary>
	/// Writes "x;y" for each same-tag hero into row heroIdNum - 1, in the order the tag search
	/// returns them. A hero at (1.5, -0.3) becomes "1.5;-0.3". Columns past the current count keep
	/// older strings.
	/// </summary>
	void PositionDataSave(){
		int heroAmount = HeroInfoManager.Instance.heroesAmount[heroIdNum - 1];
		positionTarget = GameObject.FindGameObjectsWithTag ("hero" + heroIdNum);
		
		int positionRecordNum = 0;
		
		foreach (GameObject heroPosObject in positionTarget) {
			float posX = heroPosObject.transform.position.x;
			float posY = heroPosObject.transform.position.y;
			string heroPosData = posX + ";" + posY;
			HeroInfoManager.Instance.heroPositionData [heroIdNum - 1, positionRecordNum] = heroPosData;
			positionRecordNum++;
		}
	}

	void Update () 
	{
		mySprite = this.gameObject.GetComponent<tk2dSprite>();
		// Copies y into z each frame so depth follows height on screen. A hero at y = -0.5 gets z
		// = -0.5, one unit from a hero at y = 0.5.
		mySprite.transform.position = new Vector3(transform.position.x,transform.position.y,transform.position.y);

	}
	
	

}
