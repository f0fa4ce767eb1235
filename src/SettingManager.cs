using UnityEngine;

// 설정 팝업. 열릴 때 복원 버튼 상태를 서버에 확인합니다.
public class SettingManager : MonoBehaviour {

	private ServerDataManager serverDataManagerScript;

	void Awake(){
		serverDataManagerScript = GameObject.Find("ServerDataManager").GetComponent<ServerDataManager>();
	}

	public void ResetSettingPop(){
		serverDataManagerScript.RestoreButtonCheck();
	}
}
