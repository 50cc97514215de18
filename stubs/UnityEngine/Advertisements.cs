// Stand-in for the engine's ads service (not the service): initialising makes it ready, and Show
// answers at once with the result that it is set to. No ad is fetched or shown.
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
		public static bool isSupported = true;
		public static bool isInitialized { get; private set; }
		// What Show answers.
		public static ShowResult result = ShowResult.Finished;

		internal static void SetDefaults()
		{
			isSupported = true;
			isInitialized = false;
			result = ShowResult.Finished;
		}

		public static void Initialize(string appId, bool testMode) => isInitialized = true;
		public static bool IsReady() => isInitialized;
		public static void Show(string zoneId, ShowOptions options) => options?.resultCallback?.Invoke(result);
	}
}
