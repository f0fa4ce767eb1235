/*
 * Drives a hero attack effect on start. It records its world x, then jumps, grows and spins at
 * once. It pushes its own depth by a random amount and removes itself after one second.
 */
using UnityEngine;
using DG.Tweening;

public class BattleAttackHero : MonoBehaviour 
{
	private float targetXposition;
	private tk2dSprite effectSprite;

	// Use this for initialization
	void Start () 
	{
		targetXposition = gameObject.transform.position.x;
		// targetXposition must be set before this call, because the jump offset is computed from
		// it.
		AttackEffectAction();
		effectSprite = gameObject.GetComponent<tk2dSprite>();
		
		// Lowers z by a random 0.5 to 2.5, so overlapping effects get differing depths.
		float zDepth = Random.Range(0.5f,2.5f);
		Vector3 position = new Vector3(transform.position.x, transform.position.y, transform.position.z - zDepth);
		effectSprite.transform.position = position;
		
	}
	
	private void AttackEffectAction(){
		
		// The relative jump always lands at world x 4.2 wherever the effect starts. For example,
		// from x = -2 the offset is 4.2 + 2 = 6.2.
		float xValue = 4.2f + -targetXposition;
		transform.DOJump(new Vector3(xValue,0f,0f), 1.5f, 1, 1f).SetEase(Ease.InOutFlash).SetRelative();
	
		float randomScale = Random.Range(1f,1.2f);
		transform.DOScale(new Vector3(randomScale, randomScale, 0), 0.3f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutQuint).SetRelative();
		
		// The z rotation added lies between -65 and -30 degrees.
		float zValue = Random.Range(-30f,-65f);
        transform.DORotate(new Vector3(0, 0, zValue), 0.6f, RotateMode.LocalAxisAdd).SetEase(Ease.InOutQuint).SetRelative();
		
		Invoke("DestroyEffect",1f);
	}
	
	private void DestroyEffect(){
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
