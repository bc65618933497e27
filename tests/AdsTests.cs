/*
 * Drives the ad manager through its click commands and checks the log lines it prints. Each banner
 * method shows one slot and its hide method hides it. Repeated clicks on a full-screen ad method
 * step through a fixed sequence of networks.
 */
using Xunit;

public class AdsTests : GameTest
{
    [Fact]
    public void EachBannerMethodShowsAndHidesItsOwnSlot()
    {
        // Two seconds after launch, the start-up path has already shown the top smart banner
        // twice, before any click.
        Assert.Equal(2, Count(Start("wait 2"), "AdMob banner SmartBanner at Top: shown"));
        foreach ((string method, string hide, string banner) in new[]
        {
            ("ShowBannerAtTop", "HideBanner", "Banner at TopLeft"), ("ShowBannerAtBottom", "HideBanner", "Banner at Bottom"),
            ("ShowSmartBannerAtTop", "HideBanner", "SmartBanner at Top"), ("ShowSmartBannerAtBottom", "HideBanner", "SmartBanner at Bottom"),
            ("ShowBannerAtTop2", "HideBanner2", "Banner at Top"), ("ShowBannerAtBottom2", "HideBanner2", "Banner at BottomRight"),
            ("ShowSmartBannerAtTop2", "HideBanner2", "SmartBanner at Top"), ("ShowSmartBannerAtBottom2", "HideBanner2", "SmartBanner at Bottom"),
        })
        {
            // Exact equality means each click prints one log line. Stripping carriage returns lets
            // the comparison hold when lines end in CR LF.
            Assert.Equal($"AdMob banner {banner}: shown\n", Run("click AdsManager " + method).Replace("\r", ""));
            Assert.Equal($"AdMob banner {banner}: hidden\n", Run("click AdsManager " + hide).Replace("\r", ""));
        }
    }

    [Theory]
    [InlineData("ShowInterstitial", "AdMob interstitial: shown", "Chartboost interstitial at Home Screen: shown", "AdMob interstitial: shown")]
    [InlineData("ShowRewardedVideoAd", "User rewarded with: 1 reward", "Chartboost interstitial at Home Screen: shown", "AdMob rewarded video: shown")]
    [InlineData("ShowUnityAd", "Unity Ads video: shown", "AdMob rewarded video: shown", "Chartboost interstitial at Home Screen: shown")]
    public void EachAdWalksItsFallbackChain(string method, params string[] shown)
    {
        Start("wait 2");
        // Each click moves one step along the list. For ShowInterstitial, the first click logs the
        // AdMob interstitial, the second the Chartboost one and the third AdMob again.
        foreach (string ad in shown) Assert.Contains(ad, Run("click AdsManager " + method));
    }
}
