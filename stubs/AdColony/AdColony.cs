// Stand-in for the AdColony SDK (class AdColony): no network. The zones given to Configure have a
// video while Fill is on; a show plays to its end at once.
using System;
using System.Linq;
using UnityEngine;

public static class AdColony
{
    /// <summary>Host switch: false takes this network's fill away.</summary>
    public static bool Fill = true;
    public const string RewardName = "Coins";
    public const int RewardAmount = 1;
    static string[] zones = new string[0];
    public static Action<bool, string, int> OnV4VCResult;

    public static void Configure(string appVersion, string appId, params string[] zoneIds) { zones = zoneIds.ToArray(); }
    public static bool IsVideoAvailable(string zoneId) { return Fill && zones.Contains(zoneId); }
    public static bool IsV4VCAvailable(string zoneId) { return IsVideoAvailable(zoneId); }

    public static void ShowVideoAd(string zoneId)
    {
        if (IsVideoAvailable(zoneId)) Debug.Log("[AdColony] video shown");
    }

    public static void ShowV4VC(bool popup, string zoneId)
    {
        if (!IsV4VCAvailable(zoneId)) return;
        Debug.Log("[AdColony] rewarded video shown");
        OnV4VCResult?.Invoke(true, RewardName, RewardAmount);
    }
}
