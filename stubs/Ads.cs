// Stand-ins for the ad networks (AdMob, Unity Ads, AppLovin, Heyzap, StartApp), which are not rebuilt:
// no network is ready unless a test or the example says so, and each show is recorded in Ads.shown
// and logged, so that a run can tell which network showed. AdMob keeps which named banners are up.
using System.Collections.Generic;

namespace Stubs
{
    public static class Ads
    {
        public static readonly List<string> shown = new List<string>();

        internal static void Show(string network)
        {
            shown.Add(network);
            UnityEngine.Debug.Log("[ad] " + network + " shows an ad");
        }
    }
}

namespace admob
{
    public enum AdSize { Banner }
    public enum AdPosition { TOP_CENTER }

    public class Admob
    {
        static readonly Admob instance = new Admob();
        public bool interstitialReady;
        public readonly HashSet<string> banners = new HashSet<string>();

        public static Admob Instance() { return instance; }
        public bool isInterstitialReady() { return interstitialReady; }
        public void showInterstitial() { Stubs.Ads.Show("AdMob"); }
        public void loadInterstitial() { }
        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName) { banners.Add(instanceName); }
        public void removeBanner(string instanceName) { banners.Remove(instanceName); }
        public void removeNativeBanner(string instanceName) { banners.Remove(instanceName); }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool ready;
        public static bool IsReady() { return ready; }
        public static void Show() { Stubs.Ads.Show("Unity Ads"); }
    }
}

public static class AppLovin
{
    public static bool incentInterstitialReady;
    public static bool IsIncentInterstitialReady() { return incentInterstitialReady; }
    public static void ShowInterstitial() { Stubs.Ads.Show("AppLovin"); }
}

namespace Heyzap
{
    public static class HZInterstitialAd
    {
        public static bool available;
        public static bool IsAvailable() { return available; }
    }

    public static class HZIncentivizedAd
    {
        public static void Show() { Stubs.Ads.Show("Heyzap"); }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void showAd() { Stubs.Ads.Show("StartApp"); }
        public static void loadAd() { }
    }
}
