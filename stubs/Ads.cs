// Stand-ins for the three ad networks' SDKs (AdMob, Unity Ads, Chartboost): no network; each ad shown or
// hidden is a line on standard output. A load fills at once; a shown interstitial, rewarded video or Unity ad
// is used up until loaded again; a Chartboost interstitial is there once cached, until shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public sealed class AdSize
    {
        readonly string name;
        AdSize(string name) => this.name = name;
        public static readonly AdSize Banner = new AdSize("Banner"), SmartBanner = new AdSize("SmartBanner");
        public override string ToString() => name;
    }

    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public sealed class AdRequest
    {
        public sealed class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly string description;
        bool loaded;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => description = $"AdMob banner {adSize} at {position}";
        public void LoadAd(AdRequest request) => loaded = true;
        public void Show() { if (loaded) Debug.Log(description + ": shown"); }
        public void Hide() => Debug.Log(description + ": hidden");
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("AdMob interstitial: shown");
        }
    }

    public class NativeExpressAdView { }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loaded = true;
            // OnAdLoaded fires at once inside LoadAd; the real SDK raises it later, after a
            // network request.
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("AdMob rewarded video: shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // A reward of type "reward" and amount 1 always fires during Show; in the real SDK the
            // reward comes from the ad unit's settings, once the user has watched the video.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool ready;
        public static bool isInitialized { get; private set; }

        // Unity Ads fills its one ad when it is initialized.
        public static void Initialize(string gameId) => isInitialized = ready = true;
        public static bool IsReady() => ready;
        public static void Show()
        {
            if (!ready) return;
            ready = false;
            Debug.Log("Unity Ads video: shown");
        }

        internal static void End() => isInitialized = ready = false;
    }
}

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        readonly string name;
        CBLocation(string name) => this.name = name;
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
        public override string ToString() => name;
    }

    public static class Chartboost
    {
        internal static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        public static void cacheInterstitial(CBLocation location) => cached.Add(location);
        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);
        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location)) Debug.Log($"Chartboost interstitial at {location}: shown");
        }
    }
}
