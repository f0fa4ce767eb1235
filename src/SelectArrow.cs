using UnityEngine;
using DG.Tweening;

public class SelectArrow : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		RewardScaleMotion();
	}
	
	void RewardScaleMotion(){		
		gameObject.transform.DOScale(0.1f,0.6f).SetRelative().SetEase(Ease.InOutQuad).SetLoops(100, LoopType.Yoyo);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
