// Plain stand-ins for the ad and reward plug-ins: each call prints one line naming it and its
// arguments; no network, nothing else.
using UnityEngine;

public enum AdMobAndroidAd { ADMOB_BANNER }

public enum AdMobAdPlacement { BOTTOM_CENTER }

public static class ChartBoostAndroid
{
    public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) =>
        Debug.Log($"ChartBoostAndroid.init({appId}, {appSignature}, {shouldRequestInterstitialsInFirstSession})");
    public static void onStart() => Debug.Log("ChartBoostAndroid.onStart()");
    public static void cacheInterstitial(string location) => Debug.Log($"ChartBoostAndroid.cacheInterstitial({location})");
    public static void cacheMoreApps() => Debug.Log("ChartBoostAndroid.cacheMoreApps()");
    public static void showMoreApps() => Debug.Log("ChartBoostAndroid.showMoreApps()");
}

public static class AdBuddizBinding
{
    public static void showAd() => Debug.Log("AdBuddizBinding.showAd()");
}

public static class AdMobAndroid
{
    public static void init(string publisherId) => Debug.Log($"AdMobAndroid.init({publisherId})");
    public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement) => Debug.Log($"AdMobAndroid.createBanner({type}, {placement})");
}

public static class GiftizBinding
{
    public static void missionComplete() => Debug.Log("GiftizBinding.missionComplete()");
}
