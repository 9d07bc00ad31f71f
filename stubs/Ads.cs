// Stand-ins for Unity Ads (UnityEngine.Advertisements) and Appodeal (AppodealAds.Unity.*), which
// can't be had here. No ad is fetched: a shown ad is printed, and a rewarded video's outcome is
// Finished unless the host or a test sets Advertisement.Outcome.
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
        private static bool _initialized;

        /// <summary>
        /// What the viewer does with the next videos.
        /// </summary>
        public static ShowResult Outcome = ShowResult.Finished;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode)
        {
            _initialized = true;
        }

        /// <summary>
        /// A show before Initialize fails.
        /// </summary>
        public static void Show(string placementId, ShowOptions options)
        {
            var result = _initialized ? Outcome : ShowResult.Failed;
            Console.WriteLine("rewarded video " + placementId + ": " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        private static int _initializedTypes;

        public static void initialize(string appKey, int adTypes)
        {
            _initializedTypes |= adTypes;
        }

        public static bool isLoaded(int adTypes) => (_initializedTypes & adTypes) == adTypes;

        public static bool show(int adTypes)
        {
            Console.WriteLine("interstitial shown");
            return true;
        }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(int amount, string name);
        void onRewardedVideoClosed();
    }
}
