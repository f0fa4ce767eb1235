using UnityEngine;

// 마을의 PVP 버튼. 열린 팝업이 없을 때 누르면 PVP 입장을 확인합니다.
public class PvpLauncher : MonoBehaviour {

	private NavigationManager navigationManagerScript;
	private ServerDataManager serverDataManagerScript;

	void Awake(){
		navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
		serverDataManagerScript = GameObject.Find("ServerDataManager").GetComponent<ServerDataManager>();
	}

	void OnMouseDown(){
		if (!navigationManagerScript.checkPopupOpened)
			serverDataManagerScript.PvpEnterButton();
	}
}
