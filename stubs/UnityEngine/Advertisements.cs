// A stand-in for the ad service: it shows no ad. Every Show reports `result` at once, Skipped
// unless a test sets it, so no ad counts as finished by itself.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        static bool initialized;
        /// <summary>What the next Show reports; only a test sets it.</summary>
        public static ShowResult result = ShowResult.Skipped;

        public static void Initialize(string gameId) { initialized = true; }
        public static bool IsReady(string placementId) { return initialized; }
        public static void Show(string placementId, ShowOptions showOptions) { showOptions.resultCallback?.Invoke(result); }
    }
}
