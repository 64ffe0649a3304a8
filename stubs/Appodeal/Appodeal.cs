// Stand-in for the Appodeal ad SDK (AppodealAds.Unity.Api and .Common): not its code; no network
// and no ads. An initialised ad type counts as loaded one second of game time later; showing it
// calls the listener's callbacks at once, and it loads again one second later.
using System.Collections.Generic;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IInterstitialAdListener
    {
        void onInterstitialShown();
        void onInterstitialClosed();
    }

    public interface IVideoAdListener
    {
        void onVideoShown();
        void onVideoFinished();
        void onVideoClosed();
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int VIDEO = 2;

        static IInterstitialAdListener interstitialListener;
        static IVideoAdListener videoListener;
        static readonly Dictionary<int, double> loadedAt = new Dictionary<int, double>();

        public static void setTesting(bool testing) { }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener) => interstitialListener = listener;

        public static void setVideoCallbacks(IVideoAdListener listener) => videoListener = listener;

        public static void initialize(string appKey, int adTypes)
        {
            foreach (int adType in new[] { INTERSTITIAL, VIDEO })
                if ((adTypes & adType) != 0)
                    loadedAt[adType] = Engine.GameTime + 1;
        }

        public static bool isLoaded(int adType) => loadedAt.TryGetValue(adType, out var time) && Engine.Reached(time);

        public static bool show(int adType)
        {
            if (!isLoaded(adType))
                return false;
            loadedAt[adType] = Engine.GameTime + 1;
            if (adType == VIDEO)
            {
                videoListener.onVideoShown();
                videoListener.onVideoFinished();
                videoListener.onVideoClosed();
            }
            else
            {
                interstitialListener.onInterstitialShown();
                interstitialListener.onInterstitialClosed();
            }
            return true;
        }
    }
}
