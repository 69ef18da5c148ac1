// Stand-in for Unity's ad service: shows no video; the host chooses what the next rewarded video does.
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
		// What the next video does; null: none is ready.
		public static ShowResult? result = ShowResult.Finished;

		public static bool IsReady(string placementId) => result != null;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Console.WriteLine("video " + placementId + " " + result.ToString().ToLower());
			showOptions.resultCallback(result.Value);
		}
	}
}
