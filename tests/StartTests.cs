/*
 * Checks the splash scene: how long it stays before Main opens, the defaults it writes on a first
 * run, and the saved settings it keeps and applies. It also checks the Chartboost interstitial on
 * a later launch and that only one GameManager remains across scene loads.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashSetsFirstRunDefaultsHidesBannersAndOpensMainAfterTwoSeconds()
    {
        string output = Start("wait 1.98");
        Assert.Equal("Loading", Engine.Scene);
        // The switch to Main happens between 1.98 and 2.0 seconds.
        output += Run("wait 0.02");

        Assert.Equal("Main", Engine.Scene);
        MainUI main = Find<MainUI>();
        Assert.True(main.MainPanel.activeInHierarchy);
        Assert.True(main.Levels[0].activeSelf);
        Assert.True(main.LevelPlayButton.interactable);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal("Day", PlayerPrefs.GetString("DayOrNight"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("Vol"));
        main.AudioMix.GetFloat("V", out float volume);
        Assert.Equal(0f, volume);
        Assert.Equal(0.75f, GameObject.Find("GameManager").GetComponent<AudioSource>().volume);
        // On a first run the splash hides the top smart banner twice and shows no Chartboost ad.
        Assert.Equal(2, Count(output, "AdMob banner SmartBanner at Top: hidden"));
        Assert.Equal(0, Count(output, "Chartboost"));
    }

    [Fact]
    public void SavedSettingsAreKeptAndTheSplashAppliesTheVolume()
    {
        PlayerPrefs.SetInt("LevelCompleted", 5);
        PlayerPrefs.SetString("DayOrNight", "Night");
        PlayerPrefs.SetFloat("Vol", -20);
        Start("wait 1");

        Find<Loading>().AudioMix.GetFloat("V", out float volume);
        Assert.Equal(-20f, volume);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal("Night", PlayerPrefs.GetString("DayOrNight"));
    }

    [Fact]
    public void ALaterSplashShowsTheChartboostInterstitialAndWaitsOneSecondMore()
    {
        // A launch that is not the first shows one Chartboost interstitial and stays on Loading
        // until somewhere between 2.5 and 3 seconds.
        GameManager.FirstPlay = false;
        string output = Start("wait 2.5");

        Assert.Equal(1, Count(output, "Chartboost interstitial at Home Screen: shown"));
        Assert.Equal("Loading", Engine.Scene);
        Run("wait 0.5");
        Assert.Equal("Main", Engine.Scene);
    }

    [Fact]
    public void TheGameManagerStaysOneAcrossSceneLoads()
    {
        PlayLevel(1);
        Run("click Canvas OnHome", "wait 0.1");

        Assert.Equal("Loading", Engine.Scene);
        // Going home passes through Loading again, and a single root named GameManager shows that
        // the one carried over was not duplicated.
        Assert.Single(Engine.Roots(), g => g.name == "GameManager");
        Assert.Equal(0.75f, Find<GameManager>().GetComponent<AudioSource>().volume);
    }
}
