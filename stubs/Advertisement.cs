// Stand-in for Unity Ads (UnityEngine.Advertisements), which cannot be reached here: no ad is ready
// unless a test's own call sets `ready`; when ready, each shown video is reported watched to the end.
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
		public static bool ready;

		public static bool isReady() { return ready; }

		public static void Show(string zoneId, ShowOptions options)
		{
			options.resultCallback(ready ? ShowResult.Finished : ShowResult.Failed);
		}
	}
}
