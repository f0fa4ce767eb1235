/*
 * Throws a destroyed enemy away: a one-second relative jump to the side named by destroyType, with
 * a random scale change and a fast random spin, after which the object destroys itself.
 */
using UnityEngine;
using DG.Tweening;

public class EnemyDestroyEffect : MonoBehaviour {

	public string destroyType;

	// Use this for initialization
	void Start () {
		DestroyMotion ();
	}

	private void DestroyMotion(){
		// "right" jumps 3 to 8 units right and spins clockwise (negative z); any other value
		// mirrors this to the left, counter-clockwise. Jump height is 3 to 5.
		if (destroyType == "right") {
			float xValue = Random.Range (3.0f,8.0f);
			float yValue = Random.Range (3.0f,5.0f);
			transform.DOJump (new Vector3 (xValue,0.0f,0.0f),yValue,1,1.0f).SetRelative().SetEase(Ease.OutCubic).OnComplete(DestroyEffect);

			float scaleValue = Random.Range (0.0f,2.0f);
			transform.DOScale (new Vector3 (scaleValue,scaleValue,0.0f),0.3f).SetRelative().SetLoops(1,LoopType.Yoyo).SetEase(Ease.InOutQuint);
			// Between 500 and 900 degrees in 0.5 s, roughly one and a half to two and a half
			// turns.
			float rotationValue = Random.Range (-500.0f,-900.0f);
			transform.DORotate (new Vector3 (0.0f,0.0f,rotationValue),0.5f,RotateMode.LocalAxisAdd).SetRelative().SetEase(Ease.InOutQuint);
		} else {
			float xValue = Random.Range (-3.0f, -8.0f);
			float yValue = Random.Range (3.0f,5.0f);
			transform.DOJump (new Vector3 (xValue,0.0f,0.0f),yValue,1,1.0f).SetRelative().SetEase(Ease.OutCubic).OnComplete(DestroyEffect);

			float scaleValue = Random.Range (0.0f,2.0f);
			transform.DOScale (new Vector3 (scaleValue,scaleValue,0.0f),0.3f).SetRelative().SetLoops(1,LoopType.Yoyo).SetEase(Ease.InOutQuint);
			float rotationValue = Random.Range (500.0f,900.0f);
			transform.DORotate (new Vector3 (0.0f,0.0f,rotationValue),0.5f,RotateMode.LocalAxisAdd).SetRelative().SetEase(Ease.InOutQuint);
		}
	}

	private void DestroyEffect(){
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
