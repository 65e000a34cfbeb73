// Stand-in for the Chartboost SDK (ChartboostSDK): no network. An interstitial or rewarded video is
// there once cached while Fill is on; a show plays it to its end at once and uses it up.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        /// <summary>Host switch: false takes this network's fill away.</summary>
        public static bool Fill = true;
        public const int Reward = 1;
        static bool interstitial, rewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        /// <summary>Host handle: forgets the cached ads and the listeners, as a new run of the app would.</summary>
        public static void Reset()
        {
            interstitial = rewardedVideo = false;
            didCompleteRewardedVideo = null;
        }

        public static void setShouldPauseClickForConfirmation(bool shouldPause) { }
        public static void setAutoCacheAds(bool autoCacheAds) { }
        public static void cacheInterstitial(CBLocation location) { interstitial = Fill; }
        public static void cacheRewardedVideo(CBLocation location) { rewardedVideo = Fill; }
        public static bool hasInterstitial(CBLocation location) { return interstitial && Fill; }
        public static bool hasRewardedVideo(CBLocation location) { return rewardedVideo && Fill; }

        public static void showInterstitial(CBLocation location)
        {
            if (!hasInterstitial(location)) return;
            interstitial = false;
            Debug.Log("[Chartboost] interstitial shown");
        }

        public static void showRewardedVideo(CBLocation location)
        {
            if (!hasRewardedVideo(location)) return;
            rewardedVideo = false;
            Debug.Log("[Chartboost] rewarded video shown");
            didCompleteRewardedVideo?.Invoke(location, Reward);
        }
    }
}
