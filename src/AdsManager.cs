/*
 * Sets up one ad controller that persists across scenes. When its first copy wakes, it creates two
 * AdMob banners from inspector choices, loads an AdMob interstitial and rewarded video, starts
 * Unity Ads and caches a Chartboost interstitial. Other scripts reach it through Instance and call
 * its Show and Hide methods. When a network has nothing ready, each show method falls back to
 * another: Unity Ads to the rewarded video, and the rewarded video or the interstitial to
 * Chartboost. A Chartboost miss only caches an ad for a later call, and the AdMob formats request
 * a fresh load after a miss.
 */
using UnityEngine;
using ChartboostSDK;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Returns the registered copy, or builds a new GameObject with this component when none
    /// exists. AddComponent runs Awake at once, so that Awake registers the new copy and starts the
    /// ad setup before the getter returns.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("AdsManager").AddComponent<AdsManager>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Set by the Awake of the first copy. Any later copy sees it set and destroys itself.
    /// </summary>
    private static AdsManager instance = null;

    /// <summary>
    /// Ad unit ids for the two banners, the interstitial and the rewarded video, plus the Unity Ads
    /// game id, all read from the inspector.
    /// </summary>
    [SerializeField]  string BannerAdId;
    [SerializeField] string BannerAdId2;
    [SerializeField] string InterstitialAdId;
    [SerializeField] string RewardedVideoId;
    [SerializeField] string UnityAdId;

    /// <summary>
    /// Read once in Awake to pick which of the four banner builders runs for the first slot.
    /// </summary>
    public BannerSize Banner_Size;
    public BannerAt Banner_Position;
    /// <summary>
    /// Reassigned by every Init method for the first slot, so HideBanner acts on the view created
    /// most recently.
    /// </summary>
    BannerView AdmobBanner;

    /// <summary>
    /// Second banner slot, with its own enums, id and view, chosen the same way in Awake.
    /// </summary>
    public BannerSize2 Banner_Size2;
    public BannerAt2 Banner_Position2;
    BannerView AdmobBanner2;

    InterstitialAd AdmobInterstitial;
    NativeExpressAdView NativeSmallView, NativeLargeView;
    RewardBasedVideoAd rewardBasedVideo;
    public enum BannerSize
    {
        Smart,Simple
    }
    public enum BannerSize2
    {
        Smart, Simple
    }
    public enum BannerAt
    {
        Top, Bottom
    }
    public enum BannerAt2
    {
        Top, Bottom
    }
    void Awake()
    {
        // A second copy, such as one placed in a later scene, destroys itself at once. This keeps
        // ad setup and the rewarded video subscriptions from running twice.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // Each enum has two values, so exactly one of the four pairs matches and the first
            // slot always shows one banner; for example, Smart with Bottom calls
            // ShowSmartBannerAtBottom.
            if (Banner_Size == BannerSize.Simple && Banner_Position==BannerAt.Top)
            {
                Debug.Log("Simple top");
                ShowBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Simple && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("Simple Bottom");
                ShowBannerAtBottom();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Top)
            {
                Debug.Log("smart top");
                ShowSmartBannerAtTop();
            }
            else if (Banner_Size == BannerSize.Smart && Banner_Position == BannerAt.Bottom)
            {
                Debug.Log("smart Bottom");
                ShowSmartBannerAtBottom();
            }

            // Same choice for the second slot, so two banners are on screen after startup until
            // Loading hides both.
            if (Banner_Size2 == BannerSize2.Simple && Banner_Position2 == BannerAt2.Top)
            {
                Debug.Log("Simple top");
                ShowBannerAtTop2();
            }
            else if (Banner_Size2 == BannerSize2.Simple && Banner_Position2 == BannerAt2.Bottom)
            {
                Debug.Log("Simple Bottom");
                ShowBannerAtBottom2();
            }
            else if (Banner_Size2 == BannerSize2.Smart && Banner_Position2 == BannerAt2.Top)
            {
                Debug.Log("smart top");
                ShowSmartBannerAtTop2();
            }
            else if (Banner_Size2 == BannerSize2.Smart && Banner_Position2 == BannerAt2.Bottom)
            {
                Debug.Log("smart Bottom");
                ShowSmartBannerAtBottom2();
            }
            InitInterstitial();
            InitUnity();
            // Handlers are attached to the shared rewarded video object before the first LoadAd,
            // so events from that first request reach them.
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            RequestRewardBasedVideo();
            // Cached at startup so that a Chartboost interstitial may already be available the
            // first time a fallback asks for one.
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        }
    }

    public void InitSmartBannerAtTop()
    {
        // Builds a smart-size view with the first id and starts a fresh request; the matching Show
        // method calls this right before Show.
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }

    public void InitSmartBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }

    public void InitBannerAtTop()
    {
        // The simple top banner of this slot is anchored at TopLeft, while the smart one uses Top.
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.TopLeft);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
        
    }

    public void InitBannerAtBottom()
    {
        AdmobBanner = new BannerView(BannerAdId, AdSize.Banner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner.LoadAd(request);
    }

    /// <summary>
    /// Each Show method rebuilds its view before showing it, so calling it again requests a new ad
    /// rather than reusing the last one.
    /// </summary>
    public void ShowSmartBannerAtTop()
    {
        InitSmartBannerAtTop();
        AdmobBanner.Show();
    }
    public void ShowSmartBannerAtBottom()
    {
        InitSmartBannerAtBottom();
        AdmobBanner.Show();
    }

    public void ShowBannerAtTop()
    {
        InitBannerAtTop();
        AdmobBanner.Show();
    }

    public void ShowBannerAtBottom()
    {
        InitBannerAtBottom();
        AdmobBanner.Show();
    }


    /// <summary>
    /// Acts on whatever view the first slot holds, so one of the Init or Show methods must have run
    /// first, as Awake does.
    /// </summary>
    public void HideBanner()
    {
        AdmobBanner.Hide();
    }

    public void InitSmartBannerAtTop2()
    {
        AdmobBanner2 = new BannerView(BannerAdId2, AdSize.SmartBanner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner2.LoadAd(request);
    }

    public void InitSmartBannerAtBottom2()
    {
        AdmobBanner2 = new BannerView(BannerAdId2, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner2.LoadAd(request);
    }

    public void InitBannerAtTop2()
    {
        AdmobBanner2 = new BannerView(BannerAdId2, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner2.LoadAd(request);

    }

    public void InitBannerAtBottom2()
    {
        // The simple bottom banner of the second slot is anchored at BottomRight.
        AdmobBanner2 = new BannerView(BannerAdId2, AdSize.Banner, AdPosition.BottomRight);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobBanner2.LoadAd(request);
    }

    public void ShowSmartBannerAtTop2()
    {
        InitSmartBannerAtTop2();
        AdmobBanner2.Show();
    }
    public void ShowSmartBannerAtBottom2()
    {
        InitSmartBannerAtBottom2();
        AdmobBanner2.Show();
    }

    public void ShowBannerAtTop2()
    {
        InitBannerAtTop2();
        AdmobBanner2.Show();
    }

    public void ShowBannerAtBottom2()
    {
        InitBannerAtBottom2();
        AdmobBanner2.Show();
    }
    public void HideBanner2()
    {
        AdmobBanner2.Hide();
    }

    /// <summary>
    /// Google Interstitiial APIs
    /// </summary>

    public void InitInterstitial()
    {
        // Each call builds a new interstitial with a fresh request. ShowInterstitial calls it
        // again after a miss, so a later call may find an ad loaded.
        AdmobInterstitial = new InterstitialAd(InterstitialAdId);
        AdRequest request = new AdRequest.Builder().Build();
        AdmobInterstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        // With no AdMob ad loaded, the player gets a cached Chartboost interstitial instead, if
        // one exists, while a new AdMob load starts for the next call.
        if (AdmobInterstitial.IsLoaded())
        {
            AdmobInterstitial.Show();
        }
        else
        {
            ShowChartBoostInterstitial();
            InitInterstitial();
        }
    }

    /// <summary>
    /// Admob RewardedVideo APIs
    /// </summary>

    void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        // Loads into the shared rewarded video object using the inspector id. Runs at startup and
        // again after each miss in ShowRewardedVideoAd.
        rewardBasedVideo.LoadAd(request, RewardedVideoId);
    }
    
    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }
    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
     
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    /// <summary>
    /// Only logs the reward; for example, Amount 10 with Type coins prints "User rewarded with: 10
    /// coins".
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "User rewarded with: " + amount.ToString() + " " + type);
    }

    public void ShowRewardedVideoAd()
    {
        // If the video is not loaded yet, this falls back to a Chartboost interstitial and asks
        // AdMob to load again.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            ShowChartBoostInterstitial();
            RequestRewardBasedVideo();
        }
    }

    /// <summary>
    /// Admob Reward APIs
    /// </summary>
    public event EventHandler<EventArgs> OnAdLoaded;

    public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    public event EventHandler<EventArgs> OnAdOpening;

    public event EventHandler<EventArgs> OnAdStarted;

    public event EventHandler<EventArgs> OnAdClosed;

    public event EventHandler<Reward> OnAdRewarded;

    public event EventHandler<EventArgs> OnAdLeavingApplication;

    #region Unity ADS
    /// <summary>
    /// Unity Ads APIs
    /// </summary>
    public void InitUnity()
    {
        // Initializes only once; later calls, such as the retry in ShowUnityAd, do nothing after
        // the SDK reports it is initialized.
        if (!Advertisement.isInitialized)
        {
            Advertisement.Initialize(UnityAdId);
        }
    }

    public void ShowUnityAd()
    {
        // When Unity Ads has nothing ready, control passes to the AdMob rewarded video, which can
        // itself fall to Chartboost, so one call may end up showing any of three networks.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            ShowRewardedVideoAd();
            InitUnity();
        }
    }
    #endregion Unity ADS

    #region ChartBoost
    public void ShowChartBoostInterstitial()
    {
        // Shows a cached home-screen interstitial if there is one; otherwise it only starts
        // caching, so this call shows nothing and a later call may succeed.
        if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
        {
            Chartboost.showInterstitial(CBLocation.HomeScreen);
        } else
        {
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        }
    }
    #endregion ChartBoost
}
