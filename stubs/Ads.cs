// Stand-ins for the ad networks (Prime31 AdMob, appnext, Unity Ads) and the analytics client
// (GoogleAnalytics): no service here, so each prints what it was asked.
using UnityEngine;

namespace Prime31
{
    public static class AdMobAndroid
    {
        public static void requestInterstital(string adUnitId) { Debug.Log("admob: request interstitial " + adUnitId); }
        public static void displayInterstital() { Debug.Log("admob: show interstitial"); }
    }
}

namespace appnext
{
    public class Interstitial
    {
        readonly string placementId;
        public Interstitial(string placementId) { this.placementId = placementId; }
        public void loadAd() { Debug.Log("appnext: load interstitial " + placementId); }
        public void showAd() { Debug.Log("appnext: show interstitial " + placementId); }
    }

    public class FullscreenVideo
    {
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId) { Debug.Log("unityads: initialize " + gameId); }
        /// <summary>
        /// Only logs; Unity Ads' real Show displays an ad when one is ready.
        /// </summary>
        public static void Show() { Debug.Log("unityads: show video"); }
    }
}

public class GoogleAnalytics
{
    public static readonly GoogleAnalytics Client = new GoogleAnalytics();

    public void SendEventHit(string category, string action, string label, int value = 0, bool nonInteractive = false)
    {
        Debug.Log("analytics: " + GoogleAnalyticsHitType.EVENT + " " + category + " " + action + " " + label);
    }
}
