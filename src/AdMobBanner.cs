using UnityEngine;

// 하단 배너 광고. adCheck 가 "on" 일 때만 배너를 보여줍니다.
public class AdMobBanner : MonoBehaviour {

	public string adCheck;

	public void ShowBanner(){
		if(adCheck == "on")
			UM_AdManager.ShowBanner();
	}

	public void HideBanner(){
		UM_AdManager.HideBanner();
	}
}
