using UnityEngine;

/// <summary>
/// Package launcher.
/// 패키지 버튼 오브젝트의 스크립트입니다.
/// </summary>
public class PackageLauncher : MonoBehaviour {

    private NavigationManager navigationManagerScript;      //네비게이션 매니저 스크립트
    private PvpLauncher pvpLauncherScript;                  //PVP 버튼 스크립트

    /// <summary>
    /// Both objects are found by name, so the scene must contain "NavigationManager" and
    /// "PvpLauncher".
    /// </summary>
    private void Awake()
    {
        //스크립트를 자동으로 가져옵니다
        navigationManagerScript = GameObject.Find("NavigationManager").GetComponent<NavigationManager>();
        pvpLauncherScript = GameObject.Find("PvpLauncher").GetComponent<PvpLauncher>();
    }

    // Use this for initialization
    void Start () {
	}

    //오브젝트를 클릭하면, 패키지 팝업을 엽니다
    void OnMouseDown()
    {
        // The package popup opens only when no other popup is open, so a tap behind an open popup
        // does nothing.
        if (!navigationManagerScript.checkPopupOpened)
        {
            navigationManagerScript.PackagePopOpen();
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
