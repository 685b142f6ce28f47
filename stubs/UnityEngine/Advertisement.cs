// Stand-in for the engine's ad service, not its code: no ad is fetched or shown; Show prints the
// placement, and a rewarded video ends as Finished unless a test has set another result.
using System;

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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static ShowResult result = ShowResult.Finished;
        public static void Initialize(string gameId, bool testMode) => initialized = true;
        public static bool IsReady(string placementId) => initialized;
        public static void Show(string placementId) => Console.WriteLine("Ad: " + placementId);
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Show(placementId);
            showOptions.resultCallback(result);
        }
    }
}
