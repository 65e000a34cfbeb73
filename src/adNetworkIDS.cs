/// <summary>
/// The ad networks' ids. Placeholders: each publisher puts its own here.
/// </summary>
public static class adNetworkIDS
{
    public const string admobBanner_ID = "admob-banner-id";
    public const string admobInterstitial_ID = "admob-interstitial-id";
    public const string adcolony_APPID = "adcolony-app-id";
    public const string adcolony_VideoID = "adcolony-video-zone";
    public const string adcolony_RewardVideoID = "adcolony-reward-zone";
    public const string UnityAds = "unity-ads-game-id";
}
