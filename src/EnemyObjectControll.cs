/*
 * Moves a spawned enemy 8 units sideways over 0.9 to 1.5 s, leftward for enemyType "right" and
 * rightward otherwise; when the move ends it calls HeroDefenseManager.HeroDamage and destroys
 * itself.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyObjectControll : MonoBehaviour {

	public string enemyType;
	private HeroDefenseManager heroDefenseManagerScript;

	void Awake(){
		heroDefenseManagerScript = GameObject.Find ("HeroDefenseManager").GetComponent<HeroDefenseManager>();
	}
	// Use this for initialization
	void Start () {
		RandomScale ();
		EffectMoving ();
	}

	private void RandomScale(){
		// Adds between -0.1 and 0.1 to the scale, so enemies vary a little in size.
		float ranValue = Random.Range (-0.1f,0.1f);
		transform.DOScale (new Vector3(ranValue,ranValue,0.0f),0.3f).SetRelative().SetLoops(1,LoopType.Yoyo).SetEase(Ease.InOutQuint);
	}

	private void EffectMoving(){
		float time = Random.Range (0.9f,1.5f);
		if (enemyType == "right") {
			transform.DOLocalMove (new Vector3 (-8.0f,0.0f,0.0f),time).SetRelative().SetEase(Ease.Linear).OnComplete(DestroyEffect);
		} else {
			transform.DOLocalMove (new Vector3 (8.0f,0.0f,0.0f),time).SetRelative().SetEase(Ease.Linear).OnComplete(DestroyEffect);
		}
	}

	public void DestroyEffect (){
		heroDefenseManagerScript.HeroDamage ();
		Destroy (gameObject);
	}

	void Update () {
	
	}
}
