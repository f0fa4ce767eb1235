/*
 * An opponent's attack effect arcs from its spawn point onto the user hero in targetSeatNum, then
 * destroys itself after one second. The spawning hero sets targetSeatNum and heroIdNum before
 * Start runs, and Start uses them to pick the sprite and the target.
 */
using UnityEngine;
using DG.Tweening;

public class PvpAttackOpp : MonoBehaviour {

	public int targetSeatNum;
	public int heroIdNum;
	private float targetPosition;
	private GameObject heroObject;
	private tk2dSprite effectSprite;

	void Start () {
		effectSprite = this.GetComponent<tk2dSprite>();
		SpriteChange ();
		AttackEffectAction ();
	}
	void SpriteChange(){
		// Hero ids below 6 have their own effect sprite; any other id gets a random effect from 1
		// to 4.
		if (heroIdNum < 6) {
			effectSprite.SetSprite ("rhero_attack_effect" + heroIdNum.ToString());
		} else {
			int ranNum = UnityEngine.Random.Range (1, 5);
			effectSprite.SetSprite ("hero_attack_effect" + ranNum.ToString());
		}
	}
	void AttackEffectAction(){
		if (HeroInfoManager.Instance.pvpPlayMode) {
			ObjectFind ();
			if (heroObject == null) {
				DestroyEffect ();
				return;
			}
			float heroPositionX = heroObject.transform.position.x;
			float heroPositionY = heroObject.transform.position.y;
			float effectPositionX = gameObject.transform.position.x;
			float effectPositionY = gameObject.transform.position.y;
			// The offset is the target position minus the effect's own position, lowered by 0.3,
			// so it lands just under the hero. For example, a hero at (3, 1) and an effect at (-2,
			// 0.5) give a jump of (5, 0.2).
			gameObject.transform.DOJump (new Vector3 (heroPositionX - effectPositionX, heroPositionY - effectPositionY - 0.3f, 0f), 1.5f, 1, 0.8f, false).SetEase (Ease.InOutFlash).SetRelative (true);
			float ScaleNum = UnityEngine.Random.Range (-0.3f, 0.6f);
			gameObject.transform.DOScale (new Vector3 (ScaleNum, ScaleNum, 0f), 0.3f).SetEase (Ease.InOutQuint).SetLoops(1, LoopType.Yoyo).SetRelative (true);
			float RotateNum = UnityEngine.Random.Range (-30f, -65f);
			gameObject.transform.DORotate (new Vector3 (0f, 0f, RotateNum), 0.6f, RotateMode.LocalAxisAdd).SetEase (Ease.InOutQuint).SetRelative(true);
			// Destruction comes 1 second in, after the 0.8-second jump has finished.
			Invoke("DestroyEffect", 1f);
		} else {
			DestroyEffect();
		}
	}
	void ObjectFind(){
		heroObject = GameObject.FindGameObjectWithTag ("userhero" + targetSeatNum.ToString ());
	}
	void DestroyEffect(){
		Destroy (gameObject);
	}
	void Update () {

	}
}
