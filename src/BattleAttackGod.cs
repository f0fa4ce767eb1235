/*
 * Animates a god attack projectile on start. Its x and y scale shift by a random relative amount,
 * and it slides 12 units left in local space over 1.4 seconds. It destroys itself at 1.5 seconds,
 * just after the slide ends.
 */
using UnityEngine;
using DG.Tweening;

public class BattleAttackGod : MonoBehaviour
{
	void Start ()
	{
		RandomScale();
		EffectMoving();
	}
	
	
	private void RandomScale(){
		float xScaleValue = Random.Range(-0.4f,0.2f);
		transform.DOScale(new Vector3(xScaleValue, xScaleValue, 0), 0.3f).SetLoops(1, LoopType.Yoyo).SetEase(Ease.InOutQuint).SetRelative();
	}
	
	
	private void EffectMoving(){
		transform.DOLocalMove(new Vector3(-12f,0f,0f), 1.4f).SetEase(Ease.InOutFlash).SetRelative();
		Invoke("DestroyEffect",1.5f);
	}
	
	public void DestroyEffect(){
		Destroy(gameObject);
	}
	
	
	void Update ()
	{
	
	}
}
