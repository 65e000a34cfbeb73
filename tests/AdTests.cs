/*
 * Checks the ad manager by capturing what each network writes to the console with Output. The
 * tests cover which network serves a coin video or an interstitial, the order of fallback as each
 * network's Fill is cleared, and how close together ad calls may come. They also check that a
 * watched video adds fifty coins to the saved TotalCurrency and its label only once, even when
 * managers are duplicated or re-enabled.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void NetworksStartOnceAndOneWatchedVideoPaysFiftyCoinsInTheMenu()
    {
        AceAdManager ads = Start("MainMenu");
        InterstitialAd interstitial = ads.interstitial;
        ads.StartADS();
        // Calling StartADS again keeps the same interstitial object, so the networks are not
        // started a second time.
        Assert.Same(interstitial, ads.interstitial);
        Assert.True(WatchvideotoGetcoins.isVideoAvailable);
        Assert.True(Ace_InGameUiController.isVideoAvailable);

        string log = Output(() =>
        {
            Engine.Click("VideoForCoins");
            Engine.Frame();
        });
        Assert.Contains("[Chartboost] rewarded video shown", log);
        // With every network filled, the coin video comes from Chartboost alone, and Unity Ads is
        // not tried.
        Assert.DoesNotContain("[Unity Ads]", log);
        // The label is read one frame after the click's frame.
        Engine.Frame();
        Assert.Equal("50", TotalCurrency.Static.currencyText.text);
    }

    [Fact]
    public void AReEnabledOrSecondManagerPaysOnceAndAFailedAdColonyViewPaysNothing()
    {
        AceAdManager ads = Start("MainMenu");
        ads.gameObject.SetActive(false);
        ads.gameObject.SetActive(true);
        // After a disable and re-enable plus a second manager, the first manager must stay
        // staticInstance and still pay the 50 coins only once.
        Scenes.CreateAdManager();
        Engine.Frame();
        Assert.Same(ads, AceAdManager.staticInstance);
        Engine.Click("VideoForCoins");
        Engine.Frame();
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCurrency"));
        // An AdColony result whose first argument is false leaves the total unchanged.
        AdColony.OnV4VCResult(false, "coins", 50);
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCurrency"));
    }

    [Fact]
    public void MainMenuHidesTheVideoButtonWithoutFillAndShowsCoinsAdded()
    {
        // Only the three video networks are emptied, and with none of them filled the main menu
        // has no WatchvideotoGetcoins.
        Chartboost.Fill = Advertisement.Fill = AdColony.Fill = false;
        Start("MainMenu");
        Assert.Null(Object.FindObjectOfType<WatchvideotoGetcoins>());
        TotalCurrency.Static.AddCurrency(7);
        Engine.Frame();
        Assert.Equal("7", TotalCurrency.Static.currencyText.text);
    }

    [Fact]
    public void InterstitialsFallBackInOrderAcrossTheNetworks()
    {
        AceAdManager ads = Start("MainMenu");
        Assert.Contains("[AdMob] interstitial shown", Output(ads.showFullAD));
        InterstitialAd.Fill = false;
        Assert.Contains("[Chartboost] interstitial shown", Output(ads.showFullAD));
        Chartboost.Fill = false;
        Assert.Contains("[Unity Ads] video shown", Output(ads.showFullAD));
        Advertisement.Fill = false;
        Assert.Contains("[AdColony] video shown", Output(ads.showFullAD));
        AdColony.Fill = false;
        // Here a cache request is made while Chartboost is empty, and then Chartboost is filled
        // again, so the call ends at its rewarded video rather than its interstitial.
        Chartboost.cacheInterstitial(CBLocation.Default);
        Chartboost.Fill = true;
        Assert.Contains("[Chartboost] rewarded video shown", Output(ads.showFullAD));
        Chartboost.Fill = false;
        Assert.DoesNotContain("shown", Output(ads.showFullAD));
    }

    [Fact]
    public void AdCallsUnderThreeSecondsApartAreDroppedEvenAcrossReloads()
    {
        Start();
        Seconds(4);
        Assert.Contains("shown", Output(() => AceEvents.showAdd(null, null)));
        // Seconds(4) is 240 frames. The call 2 s after a shown one is dropped. The next call, 3.1
        // s after that shown one, goes through, so a dropped call does not restart the gap.
        Seconds(2);
        Assert.DoesNotContain("shown", Output(() => AceEvents.showAdd(null, null)));
        Seconds(1.1f);
        Assert.Contains("shown", Output(() => AceEvents.showAdd(null, null)));
        Application.LoadLevel("Game");
        Seconds(3.5f);
        // The reload does not hold back a call made 3.5 s after the last shown one.
        Assert.Contains("shown", Output(() => AceEvents.showAdd(null, null)));
    }

    [Theory]
    [InlineData(true, SleepTimeout.NeverSleep)]
    [InlineData(false, SleepTimeout.SystemSetting)]
    public void ScreenStaysAwakeOnlyWhenAsked(bool stayAwake, int sleepTimeout)
    {
        Screen.sleepTimeout = SleepTimeout.SystemSetting;
        Scenes.CreateAdManager().stayAwakePhone = stayAwake;
        Engine.Frame();
        Assert.Equal(sleepTimeout, Screen.sleepTimeout);
    }

    [Fact]
    public void UnityAdsManagerShowsAdsAndPaysCoinsThroughTotalCurrency()
    {
        Scenes.Make("AdManager").AddComponent<AdManager>();
        Scenes.Make("AdManager").AddComponent<AdManager>(); // as when its scene loads again
        Engine.LoadScene("MainMenu");
        Engine.Frame();
        // With only this AdManager present, a plain ad call goes to a Unity Ads video.
        Assert.Contains("[Unity Ads] video shown", Output(() => AceEvents.showAdd(null, null)));
        string log = Output(() =>
        {
            Engine.Click("VideoForCoins");
            Engine.Frames(2);
        });
        Assert.Contains("[Unity Ads] rewardedVideoZone shown", log);
        Assert.Equal("50", TotalCurrency.Static.currencyText.text);
    }
}
