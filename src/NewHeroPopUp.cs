using UnityEngine;
using DG.Tweening;

public class NewHeroPopUp : MonoBehaviour {

    void OnEnable()
    {
        // Plays a scale punch on every enable: 0.2 on x and y, 0.8 s, 10 vibrations.
        transform.DOPunchScale(new Vector3(0.2f, 0.2f, 0f), 0.8f, 10, 1f).SetEase(Ease.InOutCubic);
    }


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
