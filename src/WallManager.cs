/*
 * Keeps objects inside an area. While another 2D collider stays in this trigger, it tweens that
 * object 0.7 units back inward over 0.2 seconds, in the direction chosen by wallName. A wallName
 * other than "top", "bottom", "right" or "left" does nothing. A new tween starts on every physics
 * step that the overlap lasts.
 */
using UnityEngine;
using DG.Tweening;

public class WallManager : MonoBehaviour {
	public string wallName;	
	
	private void OnTriggerStay2D(Collider2D other){
		if(wallName=="top"){
			other.gameObject.transform.DOLocalMove(new Vector3(0f,-0.7f,0f), 0.2f,false).SetEase(Ease.InOutCubic).SetRelative();
		}else if(wallName=="bottom"){
			other.gameObject.transform.DOLocalMove(new Vector3(0f,0.7f,0f), 0.2f,false).SetEase(Ease.InOutCubic).SetRelative();
		}else if(wallName=="right"){
			other.gameObject.transform.DOLocalMove(new Vector3(-0.7f,0f,0f), 0.2f,false).SetEase(Ease.InOutCubic).SetRelative();
		}else if(wallName=="left"){
			other.gameObject.transform.DOLocalMove(new Vector3(0.7f,0f,0f), 0.2f,false).SetEase(Ease.InOutCubic).SetRelative();
		}
		
	}
	

}
