/*
 * Controls a slime in the dungeon. From Start it spawns a random attack effect every
 * monsterAttackSpeed seconds while the dungeon is in "play". SlimeDamage shows a hit number,
 * shakes once per burst of hits, sometimes spawns a damage effect and passes the damage to
 * SlimeManager. Objects whose monsterType isn't "monster" also pulse in scale.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyControl : MonoBehaviour {

	public string monsterType;
	private bool damageIng;
	public tk2dTextMesh damageNumLabel;
	private SlimeManager slimeManagerScript;
	private DungeonStageManager dungeonStageManagerScript;
	void Awake(){
		slimeManagerScript = GameObject.Find ("SlimeManager").GetComponent<SlimeManager>();
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager>();
	}
	// Use this for initialization
	void Start () {
		// The first attack fires at once, and the interval is read only here, so later changes to
		// monsterAttackSpeed don't reach this slime.
		InvokeRepeating ("SlimeAttack",0.0f,dungeonStageManagerScript.monsterAttackSpeed);
		damageIng = false;
		if (monsterType != "monster") {
			SlimeLiveMotion ();
		}
	}
	private void SlimeAttack(){
		if (dungeonStageManagerScript.dungeonCondition == "play") {
			float xtarget = gameObject.transform.position.x;
			float ytarget = gameObject.transform.position.y - 0.2f;
			Vector3 targetPosition = new Vector3 (xtarget, ytarget, 0.0f);
			// Integer Random.Range excludes its max, so indices 0 to 2 pick one of the first three
			// effects.
			int effectNum = Random.Range (0, 3);
			Instantiate (slimeManagerScript.slimeAttackEffect [effectNum], targetPosition, Quaternion.identity);
		}
	}
	public void SlimeDamage(int heroAttack){
		damageNumLabel.text = "-"+heroAttack.ToString ();
		// damageIng lets only one shake run at a time; hits during it still show numbers and deal
		// damage.
		if (!damageIng) {
			damageIng = true;
			transform.DOShakePosition (0.08f,0.08f,1,2,false,false).SetEase(Ease.InOutCubic).SetRelative().OnComplete(DamageClear);
		}
		float xtarget = gameObject.transform.position.x;
		float ytarget = gameObject.transform.position.y;
		Vector3 targetPosition = new Vector3 (xtarget,ytarget-0.2f,0.0f);
		int effectNum = Random.Range (0, 4);
		// At speeds 2 and 3 the damage effect is skipped; otherwise it appears when ranNum is 0 of
		// 0 to 6, about one hit in seven.
		if (dungeonStageManagerScript.gameSpeed > 1 && dungeonStageManagerScript.gameSpeed < 4) {
		} else {
			int ranNum = Random.Range (0,7);
			if (ranNum == 0) {
				Instantiate (slimeManagerScript.damageEffect, targetPosition, Quaternion.identity);
			}
		}
		float xtarget2 = gameObject.transform.position.x - 0.35f;
		float ytarget2 = gameObject.transform.position.y + 0.6f;
		Vector3 targetPosition2 = new Vector3 (xtarget2,ytarget2,0.0f);
		// Spawns a copy of the label, carrying the text just set, up and left at (-0.35, +0.6).
		Instantiate (damageNumLabel, targetPosition2, Quaternion.identity);
		if (dungeonStageManagerScript.dungeonCondition != "stop") {
			slimeManagerScript.SlimeReduceEnergy (heroAttack);
		}
	}
	private void DamageClear(){
		damageIng = false;
	}
	private void SlimeLiveMotion(){
		transform.DOScale (0.05f,0.6f).SetLoops(30,LoopType.Yoyo).SetEase(Ease.InOutQuad).SetRelative();
	}

	// Update is called once per frame
	void Update () {
	
	}

    
}
