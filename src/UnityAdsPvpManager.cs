/*
 * Offers a rewarded video in PvP when HeroInfoManager's fireCount is 0 or less, freezing game time
 * while the ad plays. A finished view sets fireCharge and fireCount to 5 and calls DracarysButton
 * on the PvpBattleManager found in Awake.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsPvpManager : MonoBehaviour {

	[SerializeField]
	private string androidGameId = "YOUR_ANDROID_GAME_ID";
	[SerializeField]
	private string iosGameId = "YOUR_IOS_GAME_ID";
	[SerializeField]
	private bool testMode;

	PvpBattleManager pvpBattleManagerScript;

	void Awake()
	{
		pvpBattleManagerScript = GameObject.Find ("PvpBattleManager").GetComponent<PvpBattleManager> ();
	}

	void Start()
	{
		string gameId = null;
		gameId = androidGameId;

		if(Advertisement.isSupported && !Advertisement.isInitialized)
		{
			Advertisement.Initialize (gameId, testMode);
		}
	}

	public void ShowRewardedAd()
	{
		if(HeroInfoManager.Instance.fireCount<= 0)
		{
			if(Advertisement.IsReady("rewardedVideo"))
			{
				var options = new ShowOptions {resultCallback = HandleShowResult}; 		//	ShowResult 함수를 사용할 수 있다.
				Advertisement.Show("rewardedVideo", options);
				// Time freezes only when an ad is actually shown, and the callback below unfreezes
				// it.
				Time.timeScale = 0f;
			}
		}
	}

	void HandleShowResult (ShowResult result)
	{
		switch (result) 
		{
		case ShowResult.Finished:
			FireCharge ();
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			{
				Debug.LogError ("The ad failed to be shown.");
			}
			break;
		}
		// Runs for every result, including skipped and failed, and sets the scale to 1 rather than
		// to its value before the ad.
		Time.timeScale = 1f;
	}

	void FireCharge()
	{
		HeroInfoManager.Instance.fireCharge = 5;
		HeroInfoManager.Instance.fireCount = 5;
		pvpBattleManagerScript.DracarysButton ();
	}

	// Update is called once per frame
	void Update () 
	{
	}
}
