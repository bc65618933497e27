/*
 * Plays levels of the Play scene through console commands. It checks the countdown, pause,
 * parking, level completion, crashes, lighting, camera and control toggles, mouse look, scene
 * changes and store links. Most cases enter level 1 through PlayLevel, which leaves the clock at
 * 02:09 one second into the countdown. They then advance time with wait, or fire trigger and
 * collision events on the Truck and Trailer. Results come from the PlayUI, Player and camera
 * components and from the ad and link lines written to the console.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Joins the minute and second texts as MM:SS, for example 05:24.
    /// </summary>
    static string Clock(PlayUI ui) => ui.MinText.text + ":" + ui.SecondsText.text;

    [Fact]
    public void ALevelLoadsWithItsObjectStartPointAndCountdown()
    {
        PlayerPrefs.SetInt("LevelCompleted", 3);
        Start("wait 2", "click Canvas OnPlayClick", "click Canvas ShiftUILevels 2");
        MainUI main = Find<MainUI>();
        // Calls Level directly instead of clicking, so the loading overlay can be checked before
        // the wait moves the game into Play.
        main.Level();
        Assert.True(main.Loading.activeSelf);
        Run("wait 1.1");

        Assert.Equal("Play", Engine.Scene);
        Assert.Equal(3, GameManager.LevelToPlay);
        Assert.Contains("AdMob banner Banner at TopLeft: shown", Output);
        PlayUI ui = Find<PlayUI>();
        // ShiftUILevels 2 from index 0 selects index 2. Level 3 is therefore active, and the
        // player is placed at starting point 2.
        Assert.True(ui.Levels[2].activeSelf);
        Assert.False(ui.Levels[0].activeSelf);
        Player player = Find<Player>();
        Assert.Equal(player.PlayerStartingPos[2].position, player.transform.position);
        Assert.Equal(player.PlayerStartingPos[2].localEulerAngles, player.transform.localEulerAngles);
        Assert.Equal("05:24", Clock(ui));
    }

    [Fact]
    public void CountdownTicksAtTenSecondsAndEndsInGameOver()
    {
        PlayLevel(1);
        PlayUI ui = Find<PlayUI>();
        Assert.Equal("02:09", Clock(ui));

        // From 02:09, waiting 119 seconds leaves 00:10, when the tick sound is playing. Another
        // 10.1 seconds run the clock down to 00:00, which ends in game over.
        Run("wait 119");
        Assert.Equal("00:10", Clock(ui));
        Assert.True(ui.TicTocSfx.isPlaying);

        string output = Run("wait 10.1");
        Assert.Equal("00:00", Clock(ui));
        Assert.False(ui.TicTocSfx.isPlaying);
        Assert.True(ui.GameOverSfx.isPlaying);
        Assert.True(ui.GameOverPanel.activeSelf);
        Assert.False(ui.PlayPanel.activeSelf);
        Assert.Contains("AdMob interstitial: shown", output);
    }

    [Fact]
    public void PauseHoldsTheCountdownAndResumeGoesOnFromThere()
    {
        PlayLevel(1);
        PlayUI ui = Find<PlayUI>();
        string output = Run("click Canvas OnPause", "wait 5");
        // Pausing sets the time scale to 0.0001, and five waited seconds leave the clock
        // unchanged. After resuming, one second takes it from 02:09 to 02:08.
        Assert.Equal(0.0001f, Time.timeScale);
        Assert.True(ui.PausePanel.activeSelf);
        Assert.Equal("02:09", Clock(ui));
        Assert.Contains("AdMob banner Banner at BottomRight: shown", output);

        output = Run("click Canvas OnResume", "wait 1");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(ui.PlayPanel.activeSelf);
        Assert.Equal("02:08", Clock(ui));
        Assert.Contains("AdMob banner Banner at BottomRight: hidden", output);
    }

    [Fact]
    public void ParkingFillsInTheStopZoneDrainsOutsideAndCompletesOnce()
    {
        PlayLevel(1);
        PlayUI ui = Find<PlayUI>();
        Run("enter Truck FinalStop", "stay Truck FinalStop 100");
        Assert.True(ui.ParkingImage.activeSelf);
        // A stay of 100 in the stop zone fills the parking image to half, checked to three
        // decimals. A stay of 250 completes the level.
        Assert.Equal(0.5f, ui.ParkingFillImage.fillAmount, 3);

        // Leaving the zone drains the fill back to 0 within a second and hides the image.
        Run("exit Truck FinalStop", "wait 1");
        Assert.Equal(0f, ui.ParkingFillImage.fillAmount);
        Assert.False(ui.ParkingImage.activeSelf);

        // Parked with under ten seconds left: the tick sound stops with the level.
        string output = Run("wait 120", "enter Truck FinalStop", "stay Truck FinalStop 250");
        // With about eight seconds left the tick sound is on when parking completes, and
        // LevelCompleted rises from its default of 1 to 2.
        Assert.True(ui.LevelCompletePanel.activeSelf && ui.NextLevelButton.activeSelf);
        Assert.False(ui.PlayPanel.activeSelf || ui.WaitPanel.activeSelf || ui.TicTocSfx.isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelCompleted"));
        // Exactly one video line shows that completion ran once.
        Assert.Equal(1, Count(output, "Unity Ads video: shown"));
    }

    [Theory]
    [InlineData(1, 5, 5)]
    [InlineData(16, 16, 16)]
    public void LevelCompleteUnlocksOnlyFromTheHighestLevelAndSixteenIsLast(int level, int completed, int after)
    {
        // From level 1 with five completed, the value stays 5, because only finishing the highest
        // completed level unlocks the next. Level 16 keeps 16 and shows no Next button.
        PlayerPrefs.SetInt("LevelCompleted", completed);
        PlayLevel(level);
        Run("enter Truck FinalStop", "stay Truck FinalStop 250");

        PlayUI ui = Find<PlayUI>();
        Assert.True(ui.LevelCompletePanel.activeSelf);
        Assert.Equal(after, PlayerPrefs.GetInt("LevelCompleted"));
        Assert.Equal(level != 16, ui.NextLevelButton.activeSelf);
    }

    [Theory]
    [InlineData("enter Truck GameOver", "enter Truck GameOver")]
    [InlineData("hit Trailer Terrain", "hit Trailer Terrain")]
    public void ACrashEndsTheLevelAfterTwoSecondsOnce(string crash, string again)
    {
        PlayLevel(1);
        PlayUI ui = Find<PlayUI>();
        // Crashed with under ten seconds left: the tick sound stops with the level.
        string output = Run("wait 121", crash, "wait 1.9");
        Assert.True(ui.WaitPanel.activeSelf);
        Assert.False(ui.GameOverPanel.activeSelf || ui.TicTocSfx.isPlaying);

        // The repeated crash after game over adds no second interstitial, and no Chartboost line
        // appears.
        output += Run("wait 0.2", again, "wait 3");
        Assert.True(ui.GameOverPanel.activeSelf);
        Assert.False(ui.WaitPanel.activeSelf);
        Assert.Equal(1, Count(output, "AdMob interstitial: shown"));
        Assert.Equal(0, Count(output, "Chartboost"));
    }

    [Theory]
    [InlineData("Night", 0.2f, "NightSky", true)]
    [InlineData("Day", 1f, "DaySky", false)]
    public void NightDimsTheLightSetsTheSkyAndTurnsTheHeadLightOn(string time, float intensity, string sky, bool headLight)
    {
        PlayerPrefs.SetString("DayOrNight", time);
        PlayLevel(1);
        PlayUI ui = Find<PlayUI>();

        Assert.Equal(intensity, ui.DirectionalLight.intensity);
        Assert.Equal(sky, RenderSettings.skybox.name);
        Assert.Equal(headLight, Find<Player>().HeadLight.activeSelf);
        if (headLight) Assert.Equal(ui.NightLightColor, RenderSettings.ambientLight);
    }

    [Fact]
    public void CameraButtonCyclesModesAndHeightsAndControlButtonTogglesSteering()
    {
        PlayLevel(1);
        RCC_Camera camera = Find<RCC_Camera>();
        PlayUI ui = Find<PlayUI>();
        // The first press switches to Driver mode. The second switches to Top with the height 10
        // above LocalHeight. The third stays in Top and restores LocalHeight.
        Run("click Canvas ChangeCamera");
        Assert.Equal(RCC_Camera.CameraMode.Driver, camera.cameraMode);
        Run("click Canvas ChangeCamera");
        Assert.Equal(RCC_Camera.CameraMode.Top, camera.cameraMode);
        Assert.Equal(camera.LocalHeight + 10, camera.height);
        Run("click Canvas ChangeCamera");
        Assert.Equal(camera.LocalHeight, camera.height);
        Assert.Equal(RCC_Camera.CameraMode.Top, camera.cameraMode);

        // The first press turns steering-wheel steering on and shows the Arrows sprite. The second
        // turns off both wheel and accelerometer steering and shows Steering.
        Run("click Canvas ChangeControl");
        Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
        Assert.Equal(ui.Arrows, ui.ChangeControlBtn.image.sprite);
        Run("click Canvas ChangeControl");
        Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering || RCC_Settings.Instance.useAccelerometerForSteering);
        Assert.Equal(ui.Steering, ui.ChangeControlBtn.image.sprite);
    }

    [Fact]
    public void BrakeButtonsRecolourTheBrakeMaterial()
    {
        PlayLevel(1);
        PlayUI ui = Find<PlayUI>();
        Run("click Canvas OnBrakeDownColor");
        Assert.Equal(ui.BrakeDownColor, ui.BrakeMaterial.color);
        Run("click Canvas OnBrakeUpColor");
        Assert.Equal(ui.BrakeUpColor, ui.BrakeMaterial.color);
    }

    [Fact]
    public void MouseLookTurnsTheCameraWithPitchHeldWithinItsLimits()
    {
        PlayLevel(1);
        Transform camera = Find<MouseLook>().transform;
        // Each mouse unit turns the camera 15 degrees: x 1 gives a yaw of 15, and y 2 pitches to
        // 330, that is -30. Pitch is held between -60 and 60. So y 10 would reach -180 but stops
        // at 300, y -1 then gives 315, and y -20 would reach 255 but stops at 60.
        Run("mouse 1 2");
        Assert.Equal(new Vector3(330, 15, 0), camera.localEulerAngles);
        Run("mouse 0 10");
        Assert.Equal(new Vector3(300, 15, 0), camera.localEulerAngles);
        Run("mouse 0 -1");
        Assert.Equal(new Vector3(315, 15, 0), camera.localEulerAngles);
        Run("mouse 0 -20");
        Assert.Equal(new Vector3(60, 15, 0), camera.localEulerAngles);
    }

    [Fact]
    public void HomeNextAndRestartReloadTheRightScenes()
    {
        PlayLevel(1);
        // Restart reloads Play with the countdown begun again, so the clock reads 02:09 one second
        // later.
        Run("click Canvas OnRestart", "wait 1");
        Assert.Equal("Play", Engine.Scene);
        Assert.Equal("02:09", Clock(Find<PlayUI>()));

        // OnNext leads back to Main with the level browser open, while OnHome leads to Main with
        // the main panel open.
        Run("click Canvas OnNext", "wait 3.2");
        Assert.Equal("Main", Engine.Scene);
        Assert.True(Find<MainUI>().LevelSelectionPanel.activeSelf);

        Run("click Canvas Level", "click Canvas OnHome", "wait 3.2");
        Assert.Equal("Main", Engine.Scene);
        Assert.True(Find<MainUI>().MainPanel.activeSelf);
        Assert.False(Find<MainUI>().LevelSelectionPanel.activeSelf);
    }

    [Fact]
    public void StoreLinksAndShareOpenTheirAddressesOnBothScreens()
    {
        // The menu and the level screen link to different sets of store pages, but both open the
        // same share intent and developer page.
        string menu = Start("wait 2", "click Canvas AdSuperpang", "click Canvas AdJillion", "click Canvas AdCPEC",
            "click Canvas AdAnimal", "click Canvas RateUs", "click Canvas MoreGames", "click Canvas shareText");
        string play = PlayLevel(1) + Run("click Canvas AdClickAnimal", "click Canvas AdClickStickman", "click Canvas AdClickPti",
            "click Canvas AdClickOffroad", "click Canvas RateUs", "click Canvas MoreGames", "click Canvas shareText");

        foreach (string game in new[] { "gameone", "gametwo", "gamethree", "gamefour", "cargotruck" })
            Assert.Contains("open market://details?id=com.example." + game, menu);
        foreach (string game in new[] { "animaltransport", "bubblestickman", "touristbus", "xtremedriving", "cargotruck" })
            Assert.Contains("open market://details?id=com.example." + game, play);
        // Both screens share the same subject and link.
        string[] shares = new[] { menu, play }.Select(screen => screen.Split('\n').Single(l => l.Contains("startActivity"))).ToArray();
        // Single requires exactly one startActivity line per screen before the two lines are
        // compared.
        Assert.Equal(shares[0], shares[1]);
        Assert.Contains("setAction(android.content.Intent.ACTION_SEND); setType(text/plain); putExtra(android.content.Intent.EXTRA_SUBJECT, ", shares[0]);
        Assert.Contains("putExtra(android.content.Intent.EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.example.cargotruck)", shares[0]);
        foreach (string screen in new[] { menu, play })
            Assert.Contains("open https://play.google.com/store/apps/developer?id=Sample+Developer", screen);
    }
}
