// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): ready once initialised, and each
// video plays to its end. No ad network is reached.
namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported => true;
		public static bool isInitialized { get; internal set; }
		public static void Initialize (string gameId, bool testMode) => isInitialized = true;
		public static bool IsReady () => isInitialized;

		public static void Show (ShowOptions options)
		{
			Debug.Log ("[ads] video shown");
			options.resultCallback (ShowResult.Finished);
		}
	}
}
