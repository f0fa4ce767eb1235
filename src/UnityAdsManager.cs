/*
 * Runs the same rewarded-ad flow for the dungeon stage. ShowRewardedAd plays a video only when
 * speedUpNowNumSaved is exactly 0. HandleShowResult rewards only a finished view: it sets the
 * count to 3 and calls DungeonStageManager.SpeedUpAvailibleCheck.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour 
{

	[SerializeField]
	private string androidGameId = "YOUR_ANDROID_GAME_ID";
	[SerializeField]
	private string iosGameId = "YOUR_IOS_GAME_ID";
	[SerializeField]
	private bool testMode;
	public GameObject AdsViewButtion;

	int speedUpCountNowNum;

	DungeonStageManager dungeonStageManagerScript;

	void Awake()
	{
		// A scene object named DungeonStageManager with that component must exist when this Awake
		// runs, or GetComponent on the null result throws.
		dungeonStageManagerScript = GameObject.Find ("DungeonStageManager").GetComponent<DungeonStageManager> ();
	}

	void Start()
	{
		string gameId = null;
		gameId = androidGameId;

		if (Advertisement.isSupported && !Advertisement.isInitialized)
		{
			Advertisement.Initialize (gameId,testMode);
		}
	}

	public void ShowRewardedAd()
	{
		speedUpCountNowNum = StatController.instance.GetPrefsInt ("speedUpNowNumSaved");

		if(speedUpCountNowNum == 0)
		{
			if(Advertisement.IsReady("rewardedVideo"))
			{
				var options = new ShowOptions {resultCallback = HandleShowResult};
				Advertisement.Show("rewardedVideo", options);
			}
		}
	}

	void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			SpeedUpCountPlus ();
			break;
		// Skipped and failed views only log, and the saved count is left unchanged.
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
		dungeonStageManagerScript.SpeedUpAvailibleCheck ();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
