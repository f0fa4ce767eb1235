/*
 * Floats a damage label upward and destroys it after one second; targetType "slime" rises higher
 * and longer (0.8 over 0.6 s) than anything else (0.5 over 0.5 s).
 */
using UnityEngine;
using DG.Tweening;

public class DamageTextObject : MonoBehaviour {

	public string targetType;

	// Use this for initialization
	void Start () {
		LabelMotion ();
		Invoke ("DestroyDamageLabel",1.0f);
	
	}

	private void LabelMotion(){
		if (targetType == "slime") {
			transform.DOMove (new Vector3 (0.0f, 0.8f, 0.0f), 0.6f).SetRelative ().SetEase (Ease.OutCirc);
		} else {
			transform.DOMove (new Vector3 (0.0f, 0.5f, 0.0f), 0.5f).SetRelative ().SetEase (Ease.OutCirc);
		}
	}

	private void DestroyDamageLabel(){
		Destroy (gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
