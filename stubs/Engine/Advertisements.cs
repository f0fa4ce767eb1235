// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): ads are supported, ready once initialized, and every
// ad shown is watched to the end: its result callback gets ShowResult.Finished on the next frame, never inside Show.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static Advertisement() { Engine.resetHooks.Add(() => isInitialized = false); }

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			Debug.Log("Advertisement.Initialize " + gameId + (testMode ? " (test mode)" : ""));
			isInitialized = true;
		}

		public static bool IsReady(string placementId) { return isInitialized; }

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Advertisement.Show " + placementId);
			var callback = showOptions?.resultCallback;
			if (callback != null) Engine.NextFrame(() => callback(ShowResult.Finished));
		}
	}
}
