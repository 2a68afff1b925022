// Stand-in for the Unity engine: the Unity Ads SDK (UnityEngine.Advertisements); no ad is shown, a shown ad reports `result`.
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
        public static ShowResult result = ShowResult.Finished; // stand-in: what the next ads report
        public static bool ready = true;                        // stand-in
        public static bool isInitialized { get; private set; }
        public static string gameId { get; private set; }
        public static bool testMode { get; private set; }

        public static void Initialize(string gameId, bool testMode = false)
        {
            Advertisement.gameId = gameId;
            Advertisement.testMode = testMode;
            isInitialized = true;
            Host.Write("Advertisement.Initialize " + gameId);
        }

        /// <summary>
        /// The placement argument is ignored here, so every placement reports the same readiness;
        /// in Unity Ads, readiness is reported per placement.
        /// </summary>
        public static bool IsReady(string placementId = null) { return isInitialized && ready; }

        public static void Show(string placementId, ShowOptions options)
        {
            Host.Write("Advertisement.Show " + placementId + " -> " + result);
            options?.resultCallback?.Invoke(result);
        }

        internal static void Reset()
        {
            result = ShowResult.Finished;
            ready = true;
            isInitialized = false;
            gameId = null;
            Banner.Hide();
        }

        public static class Banner
        {
            public static bool isShown { get; private set; }
            public static void Show(string placementId) { isShown = true; Host.Write("Advertisement.Banner.Show " + placementId); }
            public static void Hide() { isShown = false; }
        }
    }
}
