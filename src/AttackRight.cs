/*
 * Acts as the right-hand hit zone: while enemyCheckCondition is "check", any overlapping collider
 * tagged EnemyRight is destroyed and replaced by three effect prefabs from the scene's
 * EnemyManager.
 */
using UnityEngine;

public class AttackRight : MonoBehaviour {

	public string enemyCheckCondition;
	private EnemyManager enemyManagerScript;

	void Awake(){
		enemyManagerScript = GameObject.Find ("EnemyManager").GetComponent<EnemyManager>();
	}
	// Use this for initialization
	void Start () {
		// Starts idle; HeroDefenseManager sets "check" for 0.1 s per right attack, so enemies die
		// only in that window.
		enemyCheckCondition = "ready";
	}
	
	void OnTriggerStay2D(Collider2D other){
		if (enemyCheckCondition == "check") {
			if (other.tag == "EnemyRight") {
				Destroy (other.gameObject);
				float xtarget = gameObject.transform.position.x + 0.2f;
				float ytarget = gameObject.transform.position.y - 0.2f;
				Vector3 targetPosition = new Vector3 (xtarget,ytarget,0.0f);
				// The destruction effect goes at (+0.2, -0.2) from this object, the hit effect at
				// (+0.1, 0) and the extra effect at its centre.
				Instantiate (enemyManagerScript.enemyDestroyRight [0], targetPosition, Quaternion.identity);
				float xtarget2 = gameObject.transform.position.x + 0.1f;
				float ytarget2 = gameObject.transform.position.y;
				Vector3 targetPosition2 = new Vector3 (xtarget2,ytarget2,0.0f);
				Instantiate (enemyManagerScript.attackEffectRight, targetPosition2, Quaternion.identity);
				float xtarget3 = gameObject.transform.position.x;
				float ytarget3 = gameObject.transform.position.y;
				Vector3 targetPosition3 = new Vector3 (xtarget3,ytarget3,0.0f);
				Instantiate (enemyManagerScript.attackEffectAdd, targetPosition3, Quaternion.identity);
			}
		}
	}

	
	// Update is called once per frame
	void Update () {
	
	}
}
