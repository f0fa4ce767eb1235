/*
 * Counts app launches in protected prefs. After half a second it loads the Village scene
 * asynchronously, and once that finishes, SceneMovingAction calls LoadScene for Village again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class IntroManager : MonoBehaviour {

	void Start () 
	{
		AddSaveDataCheck();
		Invoke("CoroutineStart",0.5f);
	}
	
	private void CoroutineStart()
	{
		StartCoroutine("PreloadingScene");
	}
	
	IEnumerator PreloadingScene(){
		AsyncOperation async = SceneManager.LoadSceneAsync ("Village");
		yield return async;
		SceneMovingAction();
	}
	
	private void SceneMovingAction(){
		SceneManager.LoadScene("Village");
	}
	
	
	private void AddSaveDataCheck(){
		// The first launch stores 0 and each later launch adds one, so the value equals launches
		// minus one.
		if(ObscuredPrefs.HasKey("PackageOpenCount")){
			int currentPackageOpenCount = ObscuredPrefs.GetInt("PackageOpenCount");
			int newPackageOpenCount = currentPackageOpenCount + 1;
			ObscuredPrefs.SetInt("PackageOpenCount", newPackageOpenCount);
		}else{
			ObscuredPrefs.SetInt("PackageOpenCount", 0);
		}
	}
	

	void Update () 
	{
	}
}
