/*
 * Drives the main menu: level browsing, quality, day or night, volume, store and share links, and
 * panel switching. The displayed level is LevelShowing, a one-based index into the parallel
 * Levels, LevelInstructions and LevelTruck arrays. ShiftUILevels moves that index and locks the
 * play button based on the saved LevelCompleted. Level copies the chosen level and truck into
 * GameManager's statics before loading the play scene. Settings are saved to PlayerPrefs so Start
 * can restore them, and the disabled button in each group marks the active option.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class MainUI : MonoBehaviour {

    /// <summary>
    /// Indexed by LevelShowing - 1, so these need an entry for every level the arrows can reach, up
    /// to 16.
    /// </summary>
    public GameObject[] Levels;
    public GameObject[] LevelInstructions;
    public Button LevelPlayButton;
    public string[] LevelTruck;
    public GameObject LeftShiftButton;
    public GameObject RightShiftButton;

    public GameObject LevelSelectionPanel;
    public GameObject MainPanel;
    public GameObject SettingPanel;

    public Button[] LevelBtn;
    public Button QualityFast, QualityNormal, QualityAwesome;
    public Button DayButton, NightButton;

    public GameObject Loading;
    public AudioMixer AudioMix;
    public Slider VolumeSlider;

    public Image Transition;

    /// <summary>
    /// One-based level on display; it starts at 1 to match the entry Awake enables.
    /// </summary>
    private int LevelShowing = 1;

    private bool soundcallfrominside = false;

    private void Awake()
    {
        Time.timeScale = 1;
        // Level 1 is shown unlocked without reading saved progress, matching the LevelCompleted
        // value of 1 that GameManager seeds.
        Levels[0].SetActive(true);
        LevelInstructions[0].SetActive(true);
        LevelPlayButton.interactable = true;
        LevelPlayButton.transform.Find("Lock").GetComponent<Image>().enabled = false;
    }

    private void Start()
    {
        VolumeSlider.value = PlayerPrefs.GetFloat("Vol");
        AudioMix.SetFloat("V", VolumeSlider.value);
        // A saved value of 1, 2 or 3 maps to Unity quality level 0, 2 or 4. With no saved value,
        // level 2 is applied but not saved, and a saved value outside 1 to 3 changes neither
        // quality nor buttons.
        if (PlayerPrefs.HasKey("QualitySetting"))
        {
            if (PlayerPrefs.GetInt("QualitySetting") == 1)
            {
                QualitySettings.SetQualityLevel(0);
                QualityFast.interactable = false;
                QualityNormal.interactable = true;
                QualityAwesome.interactable = true;
            }
            else if (PlayerPrefs.GetInt("QualitySetting") == 2)
            {
                QualitySettings.SetQualityLevel(2);
                QualityFast.interactable = true;
                QualityNormal.interactable = false;
                QualityAwesome.interactable = true;
            }
            else if (PlayerPrefs.GetInt("QualitySetting") == 3)
            {
                QualitySettings.SetQualityLevel(4);
                QualityFast.interactable = true;
                QualityNormal.interactable = true;
                QualityAwesome.interactable = false;
            }
        }
        else
        {
            QualitySettings.SetQualityLevel(2);
            QualityFast.interactable = true;
            QualityNormal.interactable = false;
            QualityAwesome.interactable = true;
        }
        // Any saved value other than Night is treated as day.
        if (PlayerPrefs.GetString("DayOrNight").Equals("Night"))
        {
            NightButton.interactable = false;
            DayButton.interactable = true;
        }else
        {
            NightButton.interactable = true;
            DayButton.interactable = false;
        }
        
        // Preselects the truck for level 1 to match the starting LevelShowing.
        Truck(LevelTruck[0]);
        if (GameManager.FromNext)
        {
            OnPlayClick();
        }
    }

    public void Level()  
    {
        print(LevelShowing);
        // For example, with LevelShowing 3 the play scene gets level 3 and the truck at
        // LevelTruck[2].
        GameManager.LevelToPlay = LevelShowing;
        Truck(LevelTruck[LevelShowing-1]);
        print(LevelTruck[LevelShowing - 1]);
        StartCoroutine("LoadingLvl");
    }
    public void Truck(string truck)  
    {
        GameManager.Truck = truck;
    }

    IEnumerator LoadingLvl()
    {
        // Rebuilds the first banner slot at the top before the play scene loads.
        AdsManager.Instance.ShowBannerAtTop();
        Loading.SetActive(true);
        SceneManager.LoadScene("Play");
        yield break;
    }

    /// <summary>
    /// i is the step, such as +1 or -1. Nothing clamps the result, so callers must keep
    /// LevelShowing between 1 and the array length.
    /// </summary>
    public void ShiftUILevels(int i)
    {
        Levels[LevelShowing-1].SetActive(false);
        LevelInstructions[LevelShowing-1].SetActive(false);
        LevelShowing = LevelShowing + i;
        // Edge buttons are hidden only at 1 and 16; for example, stepping from 2 to 1 hides the
        // left arrow and leaves the right one as it was.
        if (LevelShowing == 1)
            LeftShiftButton.SetActive(false);
        else if (LevelShowing == 16)
            RightShiftButton.SetActive(false);
        else
        {
            RightShiftButton.SetActive(true);
            LeftShiftButton.SetActive(true);
        }
        Levels[LevelShowing - 1].SetActive(true);
        LevelInstructions[LevelShowing - 1].SetActive(true);
        // A level is playable only when the saved LevelCompleted is at least its number; with
        // LevelCompleted 3, level 3 is open and level 4 shows the lock.
        if (PlayerPrefs.GetInt("LevelCompleted")>=LevelShowing)
        {
            LevelPlayButton.interactable = true;
            LevelPlayButton.transform.Find("Lock").GetComponent<Image>().enabled = false;
        }else
        {
            LevelPlayButton.interactable = false;
            LevelPlayButton.transform.Find("Lock").GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// The slider value goes straight to the exposed mixer parameter V and is saved, so Start and
    /// Loading can restore it.
    /// </summary>
    public void Volume(float Volume)
    {
        AudioMix.SetFloat("V", Volume);
        PlayerPrefs.SetFloat("Vol", Volume);
    }

    /// <summary>
    /// Each of these opens a fixed store page through the market scheme, which needs an app on the
    /// device that handles it.
    /// </summary>
    public void AdSuperpang()
    {
        Application.OpenURL("market://details?id=com.example.gameone");
    }
    public void AdJillion()
    {
        Application.OpenURL("market://details?id=com.example.gametwo");       
    }
    public void AdCPEC()
    {
        Application.OpenURL("market://details?id=com.example.gamethree");
    }
    public void AdAnimal()
    {
        Application.OpenURL("market://details?id=com.example.gamefour");
    }
    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.example.cargotruck");
    }

    /// <summary>
    /// The argument Night selects night and any other string selects day; Player reads the saved
    /// value to turn on its headlight.
    /// </summary>
    public void DayOrNight(string time)
    {
        if (time.Equals("Night"))
        {
            PlayerPrefs.SetString("DayOrNight", "Night");
            NightButton.interactable = false;
            DayButton.interactable = true;
        }
        else
        {
            PlayerPrefs.SetString("DayOrNight", "Day");
            NightButton.interactable = true;
            DayButton.interactable = false;
        }
    }

    /// <summary>
    /// Uses the same mapping as Start: 1 to quality 0, 2 to 2 and 3 to 4, each saved. Other values
    /// change nothing.
    /// </summary>
    public void QualitySetting(int quality)
    {
        if (quality == 1)
        {
            QualityFast.interactable = false;
            QualityNormal.interactable = true;
            QualityAwesome.interactable = true;
            QualitySettings.SetQualityLevel(0);
            PlayerPrefs.SetInt("QualitySetting", 1);
        }
        else if (quality == 2)
        {
            QualityFast.interactable = true;
            QualityNormal.interactable = false;
            QualityAwesome.interactable = true;
            QualitySettings.SetQualityLevel(2);
            PlayerPrefs.SetInt("QualitySetting", 2);
        }
        else if (quality == 3)
        {
            QualityFast.interactable = true;
            QualityNormal.interactable = true;
            QualityAwesome.interactable = false;
            QualitySettings.SetQualityLevel(4);
            PlayerPrefs.SetInt("QualitySetting", 3);
        }
    }

    public void OnPlayClick()
    {
        // Started by name, so the transition name is passed as the coroutine's single argument.
        StartCoroutine("TransitionCo", "MainToLevelSelection");
    }

    /// <summary>
    /// Fills the Transition image, swaps panels, waits 0.1 seconds, then empties the image. Steps
    /// of 0.1 snap to 1 once the fill reaches 0.95, and to 0 once it falls to 0.05, so each loop
    /// ends on an exact bound.
    /// </summary>
    IEnumerator TransitionCo(string TransitionTo)
    {
        Transition.enabled = true;
        while (Transition.fillAmount < 1)
        {
            Transition.fillAmount += 0.1f;
            if (Transition.fillAmount >= 0.95f)
            {
                Transition.fillAmount = 1;
            }
        }
        TransitionToPanel(TransitionTo);
        yield return new WaitForSeconds(0.1f);
        while (Transition.fillAmount > 0)
        {
            Transition.fillAmount -= 0.1f;
            if (Transition.fillAmount <= 0.05f)
            {
                Transition.fillAmount = 0;
            }
        }
        Transition.enabled = false;
        yield break;
    }

    /// <summary>
    /// MainToSettings only turns on the settings panel and leaves the main panel active beneath it;
    /// an unknown name changes nothing.
    /// </summary>
    void TransitionToPanel(string FromPanelToPanel)
    {
        if (FromPanelToPanel.Equals("MainToLevelSelection"))
        {
            MainPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
        }
        else if (FromPanelToPanel.Equals("LevelSelectionToMain"))
        {
            MainPanel.SetActive(true);
            LevelSelectionPanel.SetActive(false);
        }
        else if (FromPanelToPanel.Equals("MainToSettings"))
        {
            SettingPanel.SetActive(true);
        }
        else if (FromPanelToPanel.Equals("SettingsToMain"))
        {
            MainPanel.SetActive(true);
            SettingPanel.SetActive(false);
        }
    }
    public void BackFromSettingsToMain()
    {
        StartCoroutine("TransitionCo", "SettingsToMain");
    }
    public void OnSettingClick()
    {
        StartCoroutine("TransitionCo", "MainToSettings");
    }
    public void BackFromLevelSelection()
    {
        StartCoroutine("TransitionCo", "LevelSelectionToMain");
    }
    public void d()
    {
        PlayerPrefs.SetInt("LevelCompleted", 19);
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
    }

    /// <summary>
    /// Builds an Android ACTION_SEND intent carrying a plain-text subject and body, then starts it
    /// from Unity's current activity so another app can take the text. It uses Android Java
    /// classes, so it works only on an Android device.
    /// </summary>
    public void shareText()
    {
        string shareSubject = "Heavy Cargo Truck Driving";
        string shareBody = "https://play.google.com/store/apps/details?id=com.example.cargotruck";
        
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), shareSubject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareBody);
        
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("startActivity", intentObject);
    }
}
