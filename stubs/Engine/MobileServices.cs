// Stand-in for the mobile-services plug-ins (Stan's Assets' Android Native / Ultimate Mobile): Google Play sign-in
// (player id from PLAYER_ID), game services, analytics, AdMob ads and push notifications. Everything succeeds and
// logs what it is asked; the answers that come back later (connection, interstitial, push id) arrive on the next frame.
using System;
using UnityEngine;

namespace SA.Common.Pattern
{
	/// <summary>One shared instance of T, made when first asked for.</summary>
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
		static T instance;
		public static T Instance { get { return instance ?? (instance = new T()); } }
	}
}

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	public class Player
	{
		/// <summary>PLAYER_ID, read when asked; "player1" when unset.</summary>
		public string playerId
		{
			get { var id = Environment.GetEnvironmentVariable("PLAYER_ID"); return string.IsNullOrEmpty(id) ? "player1" : id; }
		}
	}

	/// <summary>The signed-in player (sign-in always succeeds here).</summary>
	public Player player { get; } = new Player();
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess { get; internal set; }
	/// <summary>0 for success.</summary>
	public int code { get; internal set; }
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	/// <summary>Connects; the successful result comes on the next frame.</summary>
	public void Connect()
	{
		Debug.Log("GooglePlayConnection.Connect");
		Engine.NextFrame(() => ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = true, code = 0 }));
	}
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	public void Connect() { Debug.Log("UM_GameServiceManager.Connect"); }
	public void SubmitScore(string leaderboardId, long score) { Debug.Log("SubmitScore " + leaderboardId + " " + score); }
	public void UnlockAchievement(string achievementId) { Debug.Log("UnlockAchievement " + achievementId); }
	public void ShowLeaderBoardsUI() { Debug.Log("ShowLeaderBoardsUI"); }
	public void ShowAchievementsUI() { Debug.Log("ShowAchievementsUI"); }
}

public class AndroidGoogleAnalytics : SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking() { Debug.Log("Analytics StartTracking"); }
	public void SendView(string appScreen) { Debug.Log("Analytics SendView " + appScreen); }
}

/// <summary>AdMob: banners log; an interstitial reports loaded on the frame after it is asked to load, and closed on the
/// frame after it is shown.</summary>
public static class UM_AdManager
{
	public static event Action OnInterstitialLoaded;
	public static event Action OnInterstitialLoadFail;
	public static event Action OnInterstitialClosed;

	static UM_AdManager() { Engine.resetHooks.Add(ResetActions); }

	public static void ShowBanner() { Debug.Log("UM_AdManager.ShowBanner"); }
	public static void HideBanner() { Debug.Log("UM_AdManager.HideBanner"); }

	public static void LoadInterstitialAd()
	{
		Debug.Log("UM_AdManager.LoadInterstitialAd");
		Engine.NextFrame(() => OnInterstitialLoaded?.Invoke());
	}

	public static void ShowInterstitialAd()
	{
		Debug.Log("UM_AdManager.ShowInterstitialAd");
		Engine.NextFrame(() => OnInterstitialClosed?.Invoke());
	}

	/// <summary>Drops every handler of the interstitial events.</summary>
	public static void ResetActions() { OnInterstitialLoaded = null; OnInterstitialLoadFail = null; OnInterstitialClosed = null; }
}

public class GoogleCloudMessageService : SA.Common.Pattern.Singleton<GoogleCloudMessageService>
{
	public void Init() { Debug.Log("GoogleCloudMessageService.Init"); }
}

public class UM_PushRegistrationResult
{
	public bool IsSucceeded { get; internal set; }
	public string deviceId { get; internal set; }
}

public class UM_NotificationController : SA.Common.Pattern.Singleton<UM_NotificationController>
{
	public static event Action<UM_PushRegistrationResult> OnPushIdLoadResult;

	static UM_NotificationController() { Engine.resetHooks.Add(() => OnPushIdLoadResult = null); }

	/// <summary>Asks for the push id; "push-" + the player id comes back on the next frame.</summary>
	public void RetrieveDevicePushId()
	{
		Debug.Log("UM_NotificationController.RetrieveDevicePushId");
		var id = "push-" + GooglePlayManager.Instance.player.playerId;
		Engine.NextFrame(() => OnPushIdLoadResult?.Invoke(new UM_PushRegistrationResult { IsSucceeded = true, deviceId = id }));
	}
}
