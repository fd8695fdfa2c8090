// Stand-in for the Unity Ads service (UnityEngine.Advertisements), not its code: no ad is shown;
// Show prints the placement and reports Finished once initialized with a game id, else Failed.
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
        static bool initialized;

        public static void Initialize(string gameId) => initialized = !string.IsNullOrEmpty(gameId);

        public static bool IsReady(string placementId) => initialized;

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            Console.WriteLine("[ad] " + placementId);
            showOptions?.resultCallback?.Invoke(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
