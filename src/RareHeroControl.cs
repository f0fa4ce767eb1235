/*
 * Drives one rare hero placed in town: it hops to random nearby spots, flashes its attack sprite
 * and can be dragged by the pointer. While the boss defense mode is on, it also spawns attack
 * effects and damages the boss on a timer. Its attack power and delay are read by its 1-based id
 * from shared arrays that RareHeroManager fills. Two coroutine loops, one for moving and one for
 * attacking, each restart themselves for the object's lifetime.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class RareHeroControl : MonoBehaviour {

	/// <summary>
	/// This is the 1-based hero id; it picks the sprite names and the index into the stat and
	/// attack-object arrays, which is the id minus one.
	/// </summary>
	public int rareheroIdNum;
	private tk2dSprite rareHeroSprite;
	
	private Vector3 dist;
	private float posX;
	private float posY;
	
	float jposX;
	float jposY;
	
	bool facingRight;
	
	bool firstJump;
	
	private float attackSpeed;
	private int attackPower;
	
	private RareHeroManager rareHeroManagerScript;
	
	void Awake(){
		rareHeroManagerScript = GameObject.Find("RareHeroManager").GetComponent<RareHeroManager>();
		firstJump = false;
	}
	
	// Use this for initialization
	void Start () {
		rareHeroSprite = GetComponent<tk2dSprite>();
		HeroMoveRepeating();
		MonsterAttackOrder();
	}
	
	public void HeroMoveRepeating() {
     	// The first hop waits 2 to 15 seconds. Each later cycle waits 6 to 13 seconds after its
     	// hop, because HeroMoveRepeat calls back here to start a new coroutine.
     	float repeatNum = Random.Range(2f,15f);
        StartCoroutine("HeroMoveRepeat",repeatNum);
    }

	public IEnumerator HeroMoveRepeat(float startCoolTime){
		yield return new WaitForSeconds(startCoolTime);
		float repeatNum = Random.Range(6f,13f);
		
		HeroMoving();
		
		yield return new WaitForSeconds(repeatNum);
		HeroMoveRepeating();
	}
	
	void HeroMoving(){
		JumpDirection();
		// The first call only turns the hero toward the rolled direction and flashes the sprite,
		// without moving it.
		if(firstJump == false){
			firstJump = true;
		}else{
			if(HeroInfoManager.Instance.moveCheck != "off"){
				transform.DOLocalMove(new Vector3(jposX, jposY, 0), 0.2f, false).SetRelative().SetEase(Ease.InOutCubic);
			}
		}
		StartCoroutine("AttackPlaySprite");
	}
	
    void JumpDirection(){
		jposX = Random.Range(-0.7f,0.7f);
		 jposY = Random.Range(-0.6f,0.6f);
		if(jposX < 0f && facingRight == true){
			FlipCharacter();
			facingRight = false;
		}else{
			if(jposX > 0f && facingRight == false){
				FlipCharacter();
				facingRight = true;
			}
		}
	}
	
	public void FlipCharacter(){
		Vector3 theSC = transform.localScale;
		theSC.x *= -1;
		transform.localScale = theSC;
	}

	/// <summary>
	/// Stores the pointer's offset from the hero's screen position, so dragging keeps the grab
	/// point instead of snapping the hero's centre to the pointer.
	/// </summary>
	void OnMouseDown(){
		dist = Camera.main.WorldToScreenPoint(transform.position);
		posX = Input.mousePosition.x-dist.x;
		posY = Input.mousePosition.y-dist.y;
	}

	void OnMouseDrag(){
		Vector3 curPos =
		new Vector3(Input.mousePosition.x-posX,
			Input.mousePosition.y-posY, dist.z);
		Vector3 worldPos = Camera.main.ScreenToWorldPoint(curPos);
		transform.position = worldPos;
	}
	
	IEnumerator AttackPlaySprite(){
		rareHeroSprite.SetSprite("nhero"+rareheroIdNum.ToString()+"_1");
		 yield return new WaitForSeconds(0.3F);
		 rareHeroSprite.SetSprite("nhero"+rareheroIdNum.ToString());
	}
	
	void MonsterAttackOrder(){
		attackPower = HeroInfoManager.Instance.rareHeroAttackNum[rareheroIdNum-1];
		attackSpeed = HeroInfoManager.Instance.rareHeroSpeedNum[rareheroIdNum-1];
		StartCoroutine(MonsterAttack());
	}
	
	/// <summary>
	/// Stats are reread every cycle through MonsterAttackOrder, so a level change shows on the next
	/// attack; with defense mode off the loop only waits. At level 10 the delay is 0.6 seconds.
	/// </summary>
	IEnumerator MonsterAttack(){
		if(HeroInfoManager.Instance.monsterDefenseMode == true){
			float attackPositionX = gameObject.transform.position.x;
			float attackPositionY = gameObject.transform.position.y;
			Vector3 attackPosition = new Vector3(attackPositionX, attackPositionY + 0.2f, 0);
			Invoke("BossDamageCall",0.7f);
			Instantiate(rareHeroManagerScript.rareHeroAttackObject[rareheroIdNum-1],attackPosition, Quaternion.identity);
		    rareHeroSprite.SetSprite("nhero"+rareheroIdNum.ToString()+"_1");
			yield return new WaitForSeconds(0.1F);
			rareHeroSprite.SetSprite("nhero"+rareheroIdNum.ToString());
			SoundManager.Instance.PlaySound(SoundManager.Instance.attackCuteClip);
		}
		yield return new WaitForSeconds(attackSpeed);
		MonsterAttackOrder();
	}
	//monster - Attack
	void BossDamageCall(){
		if(HeroInfoManager.Instance.monsterDefenseMode == true){
			GameObject monster = GameObject.FindGameObjectWithTag("boss");
		    monster.SendMessage ("BossDamage", attackPower);
		}
	}
	
	
	// Update is called once per frame
	void Update () {
		rareHeroSprite = gameObject.GetComponent<tk2dSprite>();
	    // Setting z to y puts heroes higher on screen further back, so lower ones draw in front.
	    Vector3 spriteDepth = new Vector3(transform.position.x,transform.position.y,transform.position.y);
		rareHeroSprite.transform.position = spriteDepth;
	}
}
