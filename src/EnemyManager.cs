/*
 * Spawns defense enemies 0.2 below this object. Right-side ones appear 7 units to its right every
 * 1.6 s, starting at 0.7 s. Left-side ones appear 8.2 units to its left every 2.2 s, starting at
 * 0.5 s. It also holds the effect prefabs AttackRight uses when it destroys an enemy.
 */
using UnityEngine;
using SA.Common.Pattern;
using UnitySDK;
using DG.Tweening;


public class EnemyManager : MonoBehaviour {

    //10.monster check right to left
    public GameObject[] defenseEnemyRightSet;
    //11.monster check left to right
    public GameObject[] defenseEnemyLeftSet;

    //4.monster effect
    public GameObject[] enemyDestroyRight;
    public GameObject[] enemyDestroyLeft;

    public GameObject attackEffectRight;
    public GameObject attackEffectLeft;
    public GameObject attackEffectAdd;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("EnemyRightInstantiate",0.7f,1.6f);
		InvokeRepeating ("EnemyLeftInstantiate",0.5f,2.2f);
	}

	private void EnemyRightInstantiate(){
		float xtarget = gameObject.transform.position.x + 7.0f;
		float ytarget = gameObject.transform.position.y - 0.2f;
		Vector3 targetPosition = new Vector3 (xtarget,ytarget,0.0f);
		// Only element 0 of each set is spawned.
		Instantiate (defenseEnemyRightSet[0],targetPosition,Quaternion.identity);
	}
	private void EnemyLeftInstantiate(){
		float xtarget = gameObject.transform.position.x - 8.2f;
		float ytarget = gameObject.transform.position.y - 0.2f;
		Vector3 targetPosition = new Vector3 (xtarget,ytarget,0.0f);
		Instantiate (defenseEnemyLeftSet[0],targetPosition,Quaternion.identity);
	}

    
	// Update is called once per frame
	void Update () {

	}
}
