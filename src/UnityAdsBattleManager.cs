/*
 * Offers a rewarded video in the battle stage once the saved speed-up count is used up. A fully
 * watched ad refills the count to 3 and tells BattleStageManager to recheck its speed-up state.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsBattleManager : MonoBehaviour {

	[SerializeField]
	private string androidGameId = "YOUR_ANDROID_GAME_ID";
	[SerializeField]
	private string iosGameId = "YOUR_IOS_GAME_ID";
	[SerializeField]
	private bool testMode;
	public GameObject AdsViewButtion;

	int speedUpCountNowNum;

	BattleStageManager battleStageManagerScript;

	void Awake()
	{
		// Needs a scene object named BattleStageManager; if Find returns null, GetComponent throws
		// here.
		battleStageManagerScript = GameObject.Find ("BattleStageManager").GetComponent<BattleStageManager> ();
	}

	void Start()
	{
		string gameId = null;
		gameId = androidGameId;

		// Initializes the ads service only if no manager has done so yet, using the Android id.
		if(Advertisement.isSupported && !Advertisement.isInitialized)
		{
			Advertisement.Initialize (gameId, testMode);
		}
	}

	public void ShowRewardedAd()
	{
		speedUpCountNowNum = StatController.instance.GetPrefsInt ("speedUpNowNumSaved");

		// When the count is above 0 or no ad is ready, the call does nothing and gives no
		// feedback.
		if(speedUpCountNowNum <= 0)		//	speedUpCountNowNum == 0 -> speedUpCountNowNum <= 0, 스피드업 카운팅이 줄어들 여지가 사라졌다.
		{
			if(Advertisement.IsReady("rewardedVideo"))
			{
				var options = new ShowOptions {resultCallback = HandleShowResult}; 		//	ShowResult 함수를 사용할 수 있다.
				Advertisement.Show("rewardedVideo", options);
			}
		}
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result) 
		{
		// Only a finished view grants the refill; skipped and failed views just log.
		case ShowResult.Finished:
			SpeedUpCountPlus ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			//No rreward
			break;
		case ShowResult.Failed:
			{
				Debug.LogError ("The ad failed to be shown.");
			}
			break;
		}
	}

	void SpeedUpCountPlus()
	{
		speedUpCountNowNum = 3;
		StatController.instance.SetPrefs ("speedUpNowNumSaved", speedUpCountNowNum);
		battleStageManagerScript.SpeedUpAvailibleCheck ();
	}

	// Update is called once per frame
	void Update () 
	{

	}
}
