/*
 * Plays a one-shot attack effect on start. The object hops four units left in local space, and its
 * x and y scale shift by a random relative amount between -0.3 and 0.3 over 0.3 seconds. It
 * destroys itself after one second.
 */
using UnityEngine;
using DG.Tweening;

public class AttackEffectRival : MonoBehaviour
{
	
	// Use this for initialization
	void Start () {
		AttackEffectAction();
	}
	
	private void AttackEffectAction(){
		transform.DOLocalJump(new Vector3(-4f,0f,0f), 1f, 1, 1f).SetEase(Ease.InOutFlash).SetRelative();
	
		float randomScale = Random.Range(-0.3f,0.3f);
		transform.DOScale(new Vector3(randomScale, randomScale, 0), 0.3f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutQuint).SetRelative();
		Invoke("DestroyEffect",1f);
	}
	
	private void DestroyEffect(){
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
