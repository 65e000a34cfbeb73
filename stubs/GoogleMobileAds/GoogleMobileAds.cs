// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no network. An ad loads when asked
// for while Fill is on; showing an interstitial plays it to its end at once and uses it up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }
    public enum Gender { Unknown, Male, Female }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            public Builder AddTestDevice(string deviceId) { return this; }
            public Builder AddKeyword(string keyword) { return this; }
            public Builder SetGender(Gender gender) { return this; }
            public Builder SetBirthday(DateTime birthday) { return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public Builder AddExtra(string key, string value) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    /// <summary>What banners and interstitials share: the events, and loading while Fill is on.</summary>
    public abstract class AdView
    {
        /// <summary>Host switch: false takes this network's fill away.</summary>
        public static bool Fill = true;
        protected bool loaded;
        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = Fill;
            if (loaded) AdLoaded?.Invoke(this, EventArgs.Empty);
            else AdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        protected void Play(string what)
        {
            Debug.Log("[AdMob] " + what + " shown");
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class BannerView : AdView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
    }

    public class InterstitialAd : AdView
    {
        public InterstitialAd(string adUnitId) { }
        public bool IsLoaded() { return loaded && Fill; }

        public void Show()
        {
            if (!IsLoaded()) return;
            loaded = false;
            Play("interstitial");
        }

        /// <summary>Frees the ad; it can no longer be shown.</summary>
        public void Destroy() { loaded = false; }
    }
}
