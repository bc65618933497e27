/*
 * Checks the main menu after the splash has handed over to it. It covers browsing levels and their
 * lock state, and the volume, quality and day-or-night settings that are saved to PlayerPrefs and
 * applied again on the next launch. It also covers the panel transitions. Each case drives Canvas
 * commands, then reads fields of the MainUI found in the scene.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
    /// <summary>
    /// Waits 2.1 seconds because the splash switches to Main at two seconds, so Main is open before
    /// the commands run.
    /// </summary>
    MainUI Menu(params string[] commands)
    {
        Start("wait 2.1");
        Run(commands);
        return Find<MainUI>();
    }

    /// <summary>
    /// A level counts as locked only when its play button is not interactable and the image on its
    /// Lock child is enabled.
    /// </summary>
    static bool Locked(MainUI main) =>
        !main.LevelPlayButton.interactable && main.LevelPlayButton.transform.Find("Lock").GetComponent<UnityEngine.UI.Image>().enabled;

    [Fact]
    public void LevelBrowserShiftsAndLocksLevelsBeyondTheCompletedOne()
    {
        // With two levels completed, index 1 (level 2) is open and index 2 (level 3) is locked.
        PlayerPrefs.SetInt("LevelCompleted", 2);
        MainUI main = Menu("click Canvas OnPlayClick", "click Canvas ShiftUILevels 1");
        Assert.True(main.Levels[1].activeSelf && main.LevelInstructions[1].activeSelf);
        Assert.False(main.Levels[0].activeSelf || main.LevelInstructions[0].activeSelf);
        Assert.False(Locked(main));
        Assert.True(main.LeftShiftButton.activeSelf);

        Run("click Canvas ShiftUILevels 1");
        Assert.True(Locked(main));

        // Shifting by -2 from index 2 returns to index 0, where the left arrow is hidden.
        Run("click Canvas ShiftUILevels -2");
        Assert.True(main.Levels[0].activeSelf);
        Assert.False(main.LeftShiftButton.activeSelf);
        Assert.False(Locked(main));
    }

    [Fact]
    public void UnlockingAllReachesLevelSixteenPlayableWithTheRightShiftHidden()
    {
        // After the Canvas method d, fifteen shifts from index 0 reach index 15, the last level,
        // which is playable and hides the right arrow.
        MainUI main = Menu("click Canvas OnPlayClick", "click Canvas d");
        for (int i = 0; i < 15; i++) Run("click Canvas ShiftUILevels 1");

        Assert.True(main.Levels[15].activeSelf);
        Assert.False(main.RightShiftButton.activeSelf);
        Assert.False(Locked(main));
        Run("click Canvas ShiftUILevels -1");
        Assert.True(main.RightShiftButton.activeSelf && main.LeftShiftButton.activeSelf);
    }

    [Fact]
    public void VolumeIsSavedAndTheNextSplashAppliesIt()
    {
        MainUI main = Menu("click Canvas Volume -30");
        main.AudioMix.GetFloat("V", out float volume);
        Assert.Equal(-30f, volume);
        Assert.Equal(-30f, PlayerPrefs.GetFloat("Vol"));

        // Engine.End followed by a new start stands for a relaunch. Within one second the splash
        // has read the saved value back into its own mixer.
        Engine.End();
        Start("wait 1");
        Find<Loading>().AudioMix.GetFloat("V", out volume);
        Assert.Equal(-30f, volume);
    }

    [Fact]
    public void QualityChoicesSetLevelsButtonsAndAreRestoredWhenMainOpens()
    {
        MainUI main = Menu();
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.False(main.QualityNormal.interactable);

        // Choice 3 maps to quality level 4, choice 1 to level 0, and the default Normal choice is
        // level 2. Choice 4 changes neither the level nor the saved value 3.
        Run("click Canvas QualitySetting 3");
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.False(main.QualityAwesome.interactable);
        Assert.True(main.QualityNormal.interactable);

        Run("click Canvas QualitySetting 4");
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        Assert.Equal(3, PlayerPrefs.GetInt("QualitySetting"));

        Run("click Canvas QualitySetting 1");
        // Reopening Main restores saved choice 1 as level 0 and disables only the Fast button.
        Engine.End();
        main = Menu();
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.False(main.QualityFast.interactable);
        Assert.True(main.QualityNormal.interactable && main.QualityAwesome.interactable);
    }

    [Fact]
    public void DayOrNightIsSavedAndSwitchesTheButtons()
    {
        MainUI main = Menu("click Canvas DayOrNight Night");
        Assert.Equal("Night", PlayerPrefs.GetString("DayOrNight"));
        Assert.False(main.NightButton.interactable);
        Assert.True(main.DayButton.interactable);

        Run("click Canvas DayOrNight Day");
        Assert.Equal("Day", PlayerPrefs.GetString("DayOrNight"));
        Assert.True(main.NightButton.interactable);
        Assert.False(main.DayButton.interactable);
    }

    [Fact]
    public void TransitionsShowTheRightPanelsAndEndWithTheTransitionOff()
    {
        MainUI main = Menu("click Canvas OnPlayClick", "wait 0.2");
        Assert.True(main.LevelSelectionPanel.activeSelf);
        Assert.False(main.MainPanel.activeSelf);
        // Within 0.2 seconds the transition has finished: its image ends disabled with a fill of
        // 0.
        Assert.False(main.Transition.enabled);
        Assert.Equal(0f, main.Transition.fillAmount);

        Run("click Canvas BackFromLevelSelection", "wait 0.2");
        Assert.True(main.MainPanel.activeSelf);
        Assert.False(main.LevelSelectionPanel.activeSelf);

        Run("click Canvas OnSettingClick", "wait 0.2");
        Assert.True(main.SettingPanel.activeSelf);

        Run("click Canvas BackFromSettingsToMain", "wait 0.2");
        Assert.False(main.SettingPanel.activeSelf);
        Assert.True(main.MainPanel.activeSelf);
        Assert.False(main.Transition.enabled);
    }
}
