using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void EachBannerMethodShowsAndHidesItsOwnSlot()
    {
        Start("wait 2");
        foreach ((string method, string hide, string banner) in new[]
        {
            ("ShowBannerAtTop", "HideBanner", "Banner at TopLeft"), ("ShowBannerAtBottom", "HideBanner", "Banner at Bottom"),
            ("ShowSmartBannerAtTop", "HideBanner", "SmartBanner at Top"), ("ShowSmartBannerAtBottom", "HideBanner", "SmartBanner at Bottom"),
            ("ShowBannerAtTop2", "HideBanner2", "Banner at Top"), ("ShowBannerAtBottom2", "HideBanner2", "Banner at BottomRight"),
            ("ShowSmartBannerAtTop2", "HideBanner2", "SmartBanner at Top"), ("ShowSmartBannerAtBottom2", "HideBanner2", "SmartBanner at Bottom"),
        })
        {
            Assert.Equal($"AdMob banner {banner}: shown\n", Run("click AdsManager " + method).Replace("\r", ""));
            Assert.Equal($"AdMob banner {banner}: hidden\n", Run("click AdsManager " + hide).Replace("\r", ""));
        }
    }

    [Fact]
    public void InterstitialFallsBackToChartboostAndRequestsAnother()
    {
        Start("wait 2");
        Assert.Contains("AdMob interstitial: shown", Run("click AdsManager ShowInterstitial"));
        Assert.Contains("Chartboost interstitial at Home Screen: shown", Run("click AdsManager ShowInterstitial"));
        Assert.Contains("AdMob interstitial: shown", Run("click AdsManager ShowInterstitial"));
    }

    [Fact]
    public void RewardedVideoPaysItsRewardThenFallsBackToChartboost()
    {
        Start("wait 2");
        string output = Run("click AdsManager ShowRewardedVideoAd");
        Assert.Contains("AdMob rewarded video: shown", output);
        Assert.Contains("User rewarded with: 1 reward", output);
        Assert.Contains("Chartboost interstitial at Home Screen: shown", Run("click AdsManager ShowRewardedVideoAd"));
        Assert.Contains("AdMob rewarded video: shown", Run("click AdsManager ShowRewardedVideoAd"));
    }

    [Fact]
    public void UnityAdFallsBackToTheRewardedVideoChain()
    {
        Start("wait 2");
        Assert.Contains("Unity Ads video: shown", Run("click AdsManager ShowUnityAd"));
        Assert.Contains("AdMob rewarded video: shown", Run("click AdsManager ShowUnityAd"));
        Assert.Contains("Chartboost interstitial at Home Screen: shown", Run("click AdsManager ShowUnityAd"));
    }
}
