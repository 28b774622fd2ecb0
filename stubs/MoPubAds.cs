// Stand-in for the MoPub ad service: it loads and shows no ad, it only logs what it would do.
using UnityEngine;

public static class MoPubAds
{
    public static string _interstitialOnGpEndId = "interstitial-game-end";
    public static string _interstitialOnSelectionId = "interstitial-selection";

    public static void loadAd(string adUnitId) => Debug.Log("Ads stand-in: load " + adUnitId);

    public static void showAd(string adUnitId) => Debug.Log("Ads stand-in: show " + adUnitId);

    public static void showBanner() => Debug.Log("Ads stand-in: show banner");

    public static void hideBanner() => Debug.Log("Ads stand-in: hide banner");
}
