// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service these machines can't reach:
// once initialized a video is ready, and showing it ends at once as Finished; nothing is drawn.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		internal static bool initialized;

		public static bool isSupported => true;

		public static void Initialize(string gameId, bool testMode) => initialized = true;
		public static bool IsReady(string placementId) => initialized;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Video " + placementId + (initialized ? " played" : " not ready"));
			showOptions.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
