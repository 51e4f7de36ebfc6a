// Stand-in for Unity Ads (UnityEngine.Advertisements): the rewarded video "plays" at once and reports Finished.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Engine.Output("[Ads] rewarded video: " + placementId + " finished");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
