/*
 * Plays a one-second hit flourish on a spawned effect: a jump, a small random grow and a random
 * spin, then the object destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class AttackEffect : MonoBehaviour {

	private float targetXposition;

	// Use this for initialization
	void Start () {
		targetXposition = gameObject.transform.position.x;
		AttackEffectAction ();
	}

	private void AttackEffectAction(){
		// With SetRelative the jump always lands at world x 3.5, whatever the start; from x 1.0
		// the offset is 2.5.
		float xTarget = 3.5f + -targetXposition;
		transform.DOJump (new Vector3(xTarget,0.0f,0.0f),1.5f,1,1.0f).SetEase(Ease.InOutFlash).SetRelative();
		float scaleValue = Random.Range (1.0f,1.2f);
		transform.DOScale (new Vector3 (scaleValue,scaleValue,0.0f),0.3f).SetRelative().SetLoops(1,LoopType.Yoyo).SetEase(Ease.InOutQuint);
		float rotationValue = Random.Range (-30.0f,-65.0f);
		transform.DORotate (new Vector3 (0.0f,0.0f,rotationValue),0.6f,RotateMode.LocalAxisAdd).SetRelative().SetEase(Ease.InOutQuint);
	
		Invoke ("DestroyEffect",1.0f);
	}

	private void DestroyEffect(){
		Destroy (gameObject);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
