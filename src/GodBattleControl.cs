/*
 * Controls the god monster in battle. It walks in, then idles and starts two separate loops: one
 * toggles the attack animation, and one spawns attack effects at GodManager's speed. Both loops
 * check BattleStageManager.battleCondition, which IdleCondition sets to "play". MonsterDamage
 * shows a damage number, shakes the god and passes the damage to GodManager.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class GodBattleControl : MonoBehaviour {

	private Animator anim;
	public string monsterType;
	private bool damageIng;
	public tk2dTextMesh damageNumLabel; 
	
	private BattleStageManager battleStageManagerScript;
	private GodManager godManagerScript;

	private void Awake(){
		battleStageManagerScript = GameObject.Find("BattleStageManager").GetComponent<BattleStageManager>();
		godManagerScript = GameObject.Find("GodManager").GetComponent<GodManager>();
	}

	void Start () 
	{
		anim = GetComponent<Animator> ();
		anim.SetBool("Idle", false);
		anim.SetBool("Walk", true);
		
		MovingToReady();
	}
	
	private void MovingToReady(){
		// Walks 1.8 units left over 1.2 seconds. IdleCondition runs only after the move completes,
		// so the battle stays stopped until the god arrives.
		transform.DOMove(new Vector3(-1.8f, 0f, 0f), 1.2f,false).OnComplete(IdleCondition).SetRelative();
	}
		
	private void IdleCondition(){
		anim.SetBool("Walk", false);
		anim.SetBool("Idle", true);
		godManagerScript.godEnergySet.SetActive(true);
		
		Invoke("AttackLoop", 1f);
		
		battleStageManagerScript.battleCondition = "play";
		// godSpeedNumFinal is read once, so later changes do not alter the attack interval. The
		// first effect spawns without delay.
		InvokeRepeating("GodAttack", 0f, godManagerScript.godSpeedNumFinal);
	}	
	
	private void GodAttack(){
		if(battleStageManagerScript.battleCondition=="play")
		{
			float xPosition = gameObject.transform.position.x;
			float yPosition = gameObject.transform.position.y+0.7f;	
			Vector3 position = new Vector3(xPosition, yPosition, 0f);
			// The int Range excludes 3, so one of the first three effects in godAttackEffect is
			// picked; the array needs at least three entries.
			int randomEffect = UnityEngine.Random.Range(0,3);
			Instantiate(godManagerScript.godAttackEffect[randomEffect], position, Quaternion.identity);
			
			
		}
	}
	
	private void AttackLoop(){
		StartCoroutine("AttackCondition");
	}
		
		
	/// <summary>
	/// One cycle lasts 0.5 seconds: 0.3 in attack, then 0.2 idle. It restarts itself only while
	/// battleCondition is still "play", so the loop ends once the battle stops.
	/// </summary>
	IEnumerator AttackCondition(){
		anim.SetBool("Idle", false);
		anim.SetBool("Attack", true);
		yield return new WaitForSeconds(0.3f);
		anim.SetBool("Attack", false);
		anim.SetBool("Idle", true);
		yield return new WaitForSeconds(0.2f);
		if(battleStageManagerScript.battleCondition=="play"){
			AttackLoop();
			}
		}
		
	public void DeadCondition(){
		anim.SetBool("Idle", false);
		anim.SetBool("Dead", true);
	}
		
		
	public void MonsterDamage(int heroAttack){
		// The label text is set before the label is cloned below, so the copy shows this hit's
		// value.
		damageNumLabel.text = "-"+heroAttack.ToString();
		
		// damageIng prevents stacking shakes. Hits during the 0.08-second shake still show numbers
		// and deal damage, but start no new shake.
		if(!damageIng){
			damageIng = true;
			transform.DOShakePosition(0.08f, 0.08f, 1, 2.0f, false, false).SetEase(Ease.InOutCubic).OnComplete(DamageClear).SetRelative();
		
		}
		
		float textXPosition =	gameObject.transform.position.x-0.8f;
		float textYPosition = gameObject.transform.position.y+1.4f;	
		Vector3 textPosition = new Vector3(textXPosition, textYPosition, 0f);
		Instantiate (damageNumLabel, textPosition, Quaternion.identity);
		
		
		// Energy drops only while the battle is not stopped. Hits that land after the result, or
		// before the god arrives, are shown but not counted.
		if(battleStageManagerScript.battleCondition!="stop"){
			godManagerScript.MonsterEnergyReduce(heroAttack);
		}
	}
	
	private void DamageClear(){
		damageIng = false;
	}
	
	private void SlimeLiveMotion(){
		transform.DOScale(0.05f, 0.6f).SetLoops(30, LoopType.Yoyo).SetEase(Ease.InOutQuad).SetRelative();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
