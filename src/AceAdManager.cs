/*
 * Routes game requests for ads to AdMob, Chartboost, AdColony and Unity Ads from one object that
 * outlives scene loads, and turns a finished rewarded video into an in-game reward. OnEnable
 * subscribes to AceEvents and to SDK callbacks. StartADS runs once, from Start or from the first
 * full-screen request, and loads the AdMob ads and configures the other networks. Full-screen
 * requests pass a time throttle and then a fallback chain across the networks, while rewarded
 * requests try Chartboost, AdColony and Unity Ads in turn. Each network's completion callback ends
 * in playerWatchedVideo, which grants the reward according to the active scene.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.Events;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

using ChartboostSDK;

public class AceAdManager : MonoBehaviour
{
    /// <summary>
    /// When true, StartADS keeps the screen from sleeping for the rest of the run.
    /// </summary>
    public bool stayAwakePhone = true;

    /// <summary>
    /// Holds the first enabled instance; OnEnable compares against it to find and destroy
    /// duplicates.
    /// </summary>
    public static AceAdManager staticInstance;

    public BannerView bannerView;
    public InterstitialAd interstitial;

    private bool showUIButton = false;
    bool notStarted = true;
    public bool showBanners;

    /// <summary>
    /// AdColony zone list handed to AdColony.Configure. StartADS overwrites its first two entries,
    /// so it must hold at least two elements or that step throws.
    /// </summary>
    public string[] ids;

    bool isChartBoostAdAvailable = false;

    int currentIndex;


    /// <summary>
    /// The object survives scene loads, and the static reference points to the first instance; a
    /// later one, as from a scene loaded again, destroys itself. The handlers are added each time
    /// the object is enabled and removed when it is disabled.
    /// </summary>
    void OnEnable()

    {
        if (staticInstance && staticInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        staticInstance = this;
        AceEvents.showAdd += showFullAD;
        AceEvents.showVideo += ShowVideoRewardAd;


        Application.targetFrameRate = 60;
        AdColony.OnV4VCResult = videoViewComplete;

        Chartboost.didCompleteRewardedVideo += Chartboost_didCompleteRewardedVideo;

        unityAdOptions = new ShowOptions();
        unityAdOptions.resultCallback = onUnityVideoView;
        AceEvents.CheckIfVideoAvailable += CheckIfVideoAvailable;
    }

    /// <summary>
    /// A duplicate that destroyed itself in OnEnable never subscribed, and removing its own
    /// unsubscribed delegates leaves the first instance's handlers in place.
    /// </summary>
    void OnDisable()
    {
        AceEvents.showAdd -= showFullAD;
        AceEvents.showVideo -= ShowVideoRewardAd;
        Chartboost.didCompleteRewardedVideo -= Chartboost_didCompleteRewardedVideo;
        AceEvents.CheckIfVideoAvailable -= CheckIfVideoAvailable;
    }

    /// <summary>
    /// Copies the current rewarded-video availability into static flags on two other classes. It
    /// queries the SDKs once for each flag.
    /// </summary>
    void CheckIfVideoAvailable(object obj, EventArgs args)
    {

        Ace_InGameUiController.isVideoAvailable = isVideoAdAvailable();

        WatchvideotoGetcoins.isVideoAvailable = isVideoAdAvailable();

    }


    /// <summary>
    /// Returns true as soon as any network reports a rewarded video ready. The order is Chartboost,
    /// then the AdColony reward zone, then the Unity Ads placement.
    /// </summary>
    public static bool isVideoAdAvailable()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            return true;
        }
        if (AdColony.IsV4VCAvailable(adNetworkIDS.adcolony_RewardVideoID))
        {
            return true;
        }
        if (Advertisement.IsReady(adNetworkIDS.UnityAds))
        {
            return true;
        }
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows from the first ready network, in the same order as isVideoAdAvailable. If none is
    /// ready, nothing is shown and no reward follows.
    /// </summary>
    public void ShowVideoRewardAd(object obj, EventArgs args)
    {
       

        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            showChartBoostVideo();
        }
        else
        if (AdColony.IsV4VCAvailable(adNetworkIDS.adcolony_RewardVideoID))
        {
            AdColony.ShowV4VC(false, adNetworkIDS.adcolony_RewardVideoID);
        }
        else if (Advertisement.IsReady(adNetworkIDS.UnityAds))
        {
            Advertisement.Show(adNetworkIDS.UnityAds, unityAdOptions);
        }
    }

    /// <summary>
    /// The location and the int argument are ignored, so every completed Chartboost rewarded video
    /// grants the same reward.
    /// </summary>
    private void Chartboost_didCompleteRewardedVideo(CBLocation arg1, int arg2)
    {
        playerWatchedVideo();
    }
    /// <summary>
    /// The coin name and amount that AdColony reports are ignored. Only success matters, and the
    /// reward itself is fixed in playerWatchedVideo.
    /// </summary>
    private void videoViewComplete(bool success, string CoinsName, int CoinsAwarded)
    {
        if (success)
            playerWatchedVideo();
    }

    /// <summary>
    /// Only Finished grants the reward; Skipped and Failed are only logged.
    /// </summary>
    public void onUnityVideoView(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log(" unity ads Video completed. User rewarded  credits.");
                playerWatchedVideo();

                break;
            case ShowResult.Skipped:
                Debug.LogWarning("Video was skipped.");
                break;
            case ShowResult.Failed:
                Debug.LogError("Video failed to show.");
                break;
        }
    }

    /// <summary>
    /// The common end point of all three rewarded-video callbacks, so the reward rule lives only
    /// here.
    /// </summary>
    void playerWatchedVideo()
    {
        Debug.Log("********user watched video ***");
        // Any scene whose name contains "MainMenu" counts as the menu. There the reward is
        // currency, and in other scenes it is a restart through WatchVideo.
        if (SceneManager.GetActiveScene().name.Contains("MainMenu"))
        {
            // Adds 50 to the stored total, with 0 when unset. For example, 120 becomes 170, and an
            // empty store becomes 50.
            PlayerPrefs.SetInt("TotalCurrency", PlayerPrefs.GetInt("TotalCurrency", 0) + 50);
        }
        else
        {
            FindObjectOfType<WatchVideo>().PlayerRestart();
        }

    }

    /// <summary>
    /// Returns true only when an interstitial was cached and shown. It then caches the next one at
    /// once, so a later call can find one ready.
    /// </summary>
    public bool showChartBoostInterstial()
    {
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Chartboost.showInterstitial(CBLocation.Default);
            Chartboost.cacheInterstitial(CBLocation.Default);
            return true;
        }
        else
        {
            Debug.Log("no ad available");
        }
        return false;
    }

    /// <summary>
    /// Works like showChartBoostInterstial, but for the rewarded video at the default location.
    /// </summary>
    public bool showChartBoostVideo()
    {
        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            return true;
        }
        else
        {
            Debug.Log("no video available");
        }
        return false;
    }

    public void Start()
    {
        StartADS();
    }

    public void StartADS()
    {
        // The notStarted flag makes initialization run once, whether Start or showFullAD reaches
        // it first.
        if (!notStarted)
        {
            return;
        }
        notStarted = false;

        if (showBanners)
            RequestBanner();

        RequestInterstitial();

        // Fills the zone list before AdColony.Configure reads it.
        ids[0] = adNetworkIDS.adcolony_VideoID;
        ids[1] = adNetworkIDS.adcolony_RewardVideoID;

        AdColony.Configure("5.0", adNetworkIDS.adcolony_APPID, ids);



        if (stayAwakePhone)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }

        // Unity Ads is initialized only on platforms it supports. Elsewhere its IsReady checks
        // later in the chains stay false.
        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize(adNetworkIDS.UnityAds);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
        Chartboost.setShouldPauseClickForConfirmation(true);
        // Auto-caching plus the explicit cache calls below preload both Chartboost formats for the
        // first request.
        Chartboost.setAutoCacheAds(true);

        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.cacheRewardedVideo(CBLocation.Default);
    }

    /// <summary>
    /// Starts at 0, so requests in the first 3 seconds after launch are dropped. For example, a
    /// request at 2.0 s is ignored.
    /// </summary>
    float lastTimeCall = 0f;
    public void showFullAD(object c, System.EventArgs args)
    {
        // Calls closer than 3 seconds apart are dropped. For example, with the last ad at 10.0 s,
        // a call at 12.5 s is ignored and one at 13.1 s shows an ad. The clock is the one that
        // does not restart with each scene, as this object outlives them.
        if ((Time.time - lastTimeCall) > 3)
        {
            lastTimeCall = Time.time;
            showFullAD();
        }

    }

    ShowOptions unityAdOptions;

    public void showFullAD()
    {
        // The first request before initialization only starts the ads and shows nothing.
        if (notStarted)
        {
            StartADS();
            return;
        }

        // Fallback chain: AdMob interstitial, Chartboost interstitial, Unity Ads, AdColony video,
        // and finally the Chartboost rewarded video. The branches with empty bodies rely on the
        // helper methods, which show the ad as a side effect and return whether they did. After an
        // AdMob show, a new interstitial is requested at once, so IsLoaded stays false until it
        // finishes loading, and the next requests fall through to the other networks.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();

        }
        else

        if (showChartBoostInterstial())
        {

        }
        else if (Advertisement.isReady())
        {
            Advertisement.Show();
        }
        else if (AdColony.IsVideoAvailable(adNetworkIDS.adcolony_VideoID))
        {
            AdColony.ShowVideoAd(adNetworkIDS.adcolony_VideoID);
        }
        else if (showChartBoostVideo())
        {

        }
    }

    /// <summary>
    /// Draws a column of buttons, 400 by 120 at y steps of 200. Each one calls a single network
    /// directly, without the fallback chain or the 3-second throttle.
    /// </summary>
    private void OnGUIS()
    {
        if (GUI.Button(new Rect(0, 0, 400, 120), "admob"))
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                RequestInterstitial();
            }
            else
            {
                Debug.Log("Admob is not available");
            }
        }


        if (GUI.Button(new Rect(0,200, 400, 120), "chartboost FullScreen"))
        { 
            showChartBoostInterstial();

        }
        if (GUI.Button(new Rect(0,400, 400, 120), "chartboost video"))
        { 
            showChartBoostVideo();

        }


        if (GUI.Button(new Rect(0, 600, 400, 120), "is video video"))
        {
           var result=isVideoAdAvailable();
            Debug.Log("Video is avialblity :" + result);

        }

        if (GUI.Button(new Rect(0,800, 400, 120), "adcolony video"))
        {
            if (AdColony.IsVideoAvailable(adNetworkIDS.adcolony_VideoID))
            {
                AdColony.ShowVideoAd(adNetworkIDS.adcolony_VideoID);
            }
            else
            {
                Debug.Log("Adcolony  is not  avialble");
            }
        }


        if (GUI.Button(new Rect(0, 1000, 400, 120), "Unity ads video"))
        {
            if (Advertisement.isReady())
            {
                
                    Advertisement.Show();
                
            }
        }
    }

    /// <summary>
    /// Read only when RequestBanner builds the view, so changing it later does not move an existing
    /// banner.
    /// </summary>
    public AdPosition bannerPosition =AdPosition.Top;

    #region Admob


    /// <summary>
    /// Runs only when showBanners is set. It creates the banner, attaches the logging handlers and
    /// starts loading it.
    /// </summary>
    public void RequestBanner()
    {
        string adUnitId = adNetworkIDS.admobBanner_ID;
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, bannerPosition);
        bannerView.AdLoaded += this.HandleAdLoaded;
        bannerView.AdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.AdOpened += this.HandleAdOpened;
        bannerView.AdClosing += this.HandleAdClosing;
        bannerView.AdClosed += this.HandleAdClosed;
        bannerView.AdLeftApplication += this.HandleAdLeftApplication;
        bannerView.LoadAd(createAdRequest());
    }

    public void RequestInterstitial()
    {
        string adUnitId = adNetworkIDS.admobInterstitial_ID;

        // A new InterstitialAd object replaces the old one each time, which is destroyed first, and
        // the handlers are attached to the new object.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);
        interstitial.AdLoaded += HandleInterstitialLoaded;
        interstitial.AdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.AdOpened += HandleInterstitialOpened;
        interstitial.AdClosing += HandleInterstitialClosing;
        interstitial.AdClosed += HandleInterstitialClosed;
        interstitial.AdLeftApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(createAdRequest());
    }

    /// <summary>
    /// The same request settings serve the banner and every interstitial. They register the
    /// simulator and a listed device as test devices and add a keyword, fixed gender and birthday
    /// targeting, the child-directed flag and a background-colour extra.
    /// </summary>
    public AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
                .AddTestDevice(AdRequest.TestDeviceSimulator)
                .AddTestDevice("0123456789ABCDEF0123456789ABCDEF")
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "000000")
                .Build();
    }

    #region Banner callback handlers

    /// <summary>
    /// The banner handlers only log; no banner event changes state or triggers a reload.
    /// </summary>
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    /// <summary>
    /// The interstitial handlers also only log. The reload after a show happens in showFullAD and
    /// OnGUIS, right after Show is called, not on close.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    #endregion
    #endregion
}
