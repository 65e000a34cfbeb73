// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no network. Once initialized, every
// placement is ready while Fill is on; a show plays to its end at once.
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
        /// <summary>Host switch: false takes this network's fill away.</summary>
        public static bool Fill = true;
        static bool initialized;
        public static bool isSupported { get { return true; } }
        public static bool allowPrecache;

        public static void Initialize(string gameId) { initialized = true; }
        public static bool IsReady(string placementId = null) { return initialized && Fill; }
        public static bool isReady() { return IsReady(); }

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            if (!IsReady(placementId)) return;
            Debug.Log("[Unity Ads] " + (placementId ?? "video") + " shown");
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }

        /// <summary>Host handle: forgets the Initialize call, as a new run of the app would.</summary>
        public static void Reset() { initialized = false; }
    }
}
