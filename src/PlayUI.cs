/*
 * Runs one round of the driving scene. Start enables the chosen level object, sets day or night
 * lighting from a saved preference, picks a time limit for that level and starts the Timer
 * coroutine. Timer counts down the shared LevelTime field, and when it reaches zero it plays the
 * game-over sound and starts OnGameOverCo. The pause, resume, level-complete and game-over
 * handlers stop or restart that same named coroutine and switch which panels and banners are
 * shown. The remaining public methods are button handlers for camera and steering changes, brake
 * colour, store links and sharing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayUI : MonoBehaviour
{
    public Color BrakeDownColor, BrakeUpColor;
    public Material BrakeMaterial;


    public AudioSource TicTocSfx, GameOverSfx;

    public GameObject PlayPanel, PausePanel, LevelCompletePanel, GameOverPanel, WaitPanel, NextLevelButton, ParkingImage;

    public GameObject[] Levels;
    public Image ParkingFillImage;

    public Sprite Arrows, Steering;
    public Button ChangeControlBtn;

    public Text MinText, SecondsText;

    public Light DirectionalLight;

    public Color NightLightColor;
    public Material DaySkyBox, NightSkyBox;

    /// <summary>
    /// One-based level number copied from GameManager in Start; it indexes Levels and decides
    /// whether progress is unlocked.
    /// </summary>
    int leveltoplay;

    /// <summary>
    /// Step counter for ChangeCamera; its stored value cycles 0, 1, -1 as the button is pressed.
    /// </summary>
    int cameracount;
    /// <summary>
    /// Remaining seconds in the round; 325 is kept for any level number that Start has no case for.
    /// </summary>
    int LevelTime = 325;

    private void Awake()
    {
        GameManager.FirstPlay = false;
        // Time scale survives scene loads, so restarting after a pause, which sets it near zero,
        // would otherwise leave the new scene slowed.
        Time.timeScale = 1f;
        GameManager.Instance.SetVolume(0.1f);
    }


    void Start()
    {
        leveltoplay = GameManager.LevelToPlay;

        Debug.Log(leveltoplay);

        // Levels is indexed from zero while level numbers start at one, so level 1 enables
        // Levels[0].
        Levels[leveltoplay - 1].SetActive(true);

        // Any stored value other than Night, including a missing key, falls through to the day
        // settings.
        if (PlayerPrefs.GetString("DayOrNight").Equals("Night"))
        {
            DirectionalLight.intensity = 0.2f;
            RenderSettings.ambientLight = NightLightColor;
            RenderSettings.skybox = NightSkyBox;
        }
        else
        {
            RenderSettings.skybox = DaySkyBox;
            DirectionalLight.intensity = 1f;
            RenderSettings.ambientIntensity = 1f;
        }


        if (leveltoplay == 1)
        {
            LevelTime = 130;
        }
        else if (leveltoplay == 2)
        {
            LevelTime = 260;
        }
        else if (leveltoplay == 3)
        {
            LevelTime = 325;
        }
        else if (leveltoplay == 4)
        {
            LevelTime = 400;
        }
        else if (leveltoplay == 5)
        {
            LevelTime = 325;
        }
        else if (leveltoplay == 6)
        {
            LevelTime = 280;

        }
        else if (leveltoplay == 7)
        {
            LevelTime = 475;


        }
        else if (leveltoplay == 8)
        {
            LevelTime = 140;
        }
        else if (leveltoplay == 9)
        {
            LevelTime = 325;
        }
        else if (leveltoplay == 10)
        {
            LevelTime = 300;
        }
        else if (leveltoplay == 11)
        {
            LevelTime = 225;
        }
        else if (leveltoplay == 12)
        {
            LevelTime = 150;
        }
        else if (leveltoplay == 13)
        {
            LevelTime = 380;
        }
        else if (leveltoplay == 14)
        {
            LevelTime = 350;
        }
        else if (leveltoplay == 15)
        {
            LevelTime = 430;
        }
        else if (leveltoplay == 16)
        {
            LevelTime = 430;
        }

        // Started by name so that OnPause, OnLevelComplete and OnGameOverCo can stop it with
        // StopCoroutine("Timer").
        StartCoroutine("Timer");


    }


    /// <summary>
    /// Decrements LevelTime once per scaled second and redraws the clock after each tick. For
    /// example, 130 becomes 129, which is shown as minutes 02 and seconds 09.
    /// </summary>
    IEnumerator Timer()
    {
        while (LevelTime > 0)
        {
            yield return new WaitForSeconds(1f);
            LevelTime--;
            SecondsText.text = (LevelTime % 60).ToString("00");
            MinText.text = ((LevelTime / 60) % 60).ToString("00");

            // The tick sound starts with exactly ten seconds left and runs until the level ends.
            if (LevelTime == 10)
            {
                TicTocSfx.Play();
            }
        }

        // Reached only when the count hits zero; a stopped coroutine never gets here, so
        // completing the level does not lead to game over.
        TicTocSfx.Stop();
        GameOverSfx.Play();

        // Passes a wait of zero, so the panel follows without the delay other callers could
        // request.
        StartCoroutine("OnGameOverCo", 0);

    }

    public void OnPause()
    {
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.ShowBannerAtBottom2();

        PausePanel.SetActive(true);
        PlayPanel.SetActive(false);
        // Any part of a second already waited is discarded; OnResume starts a new Timer that
        // continues from the current LevelTime.
        StopCoroutine("Timer");
        Time.timeScale = 0.0001f;

    }

    public void OnResume()
    {
        AdsManager.Instance.HideBanner2();
        AdsManager.Instance.ShowBannerAtTop();
        StartCoroutine("Timer");
        Time.timeScale = 1f;
        PausePanel.SetActive(false);
        PlayPanel.SetActive(true);
    }

    public void OnLevelComplete()
    {
        StopCoroutine("Timer");
        TicTocSfx.Stop();
        PlayPanel.SetActive(false);
        WaitPanel.SetActive(true);
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.ShowBannerAtBottom2();
        AdsManager.Instance.ShowUnityAd();

        // Level 16 is the last one, so it unlocks nothing and hides the Next button. Otherwise
        // progress advances only when the finished level equals the saved LevelCompleted value:
        // with LevelCompleted at 3, finishing level 3 stores 4, while replaying level 2 leaves it
        // at 3.
        if (leveltoplay != 16)
        {
            if (PlayerPrefs.GetInt("LevelCompleted") == leveltoplay)
            {
                PlayerPrefs.SetInt("LevelCompleted", PlayerPrefs.GetInt("LevelCompleted") + 1);
            }
        }
        else
        {
            NextLevelButton.SetActive(false);
        }

        LevelCompletePanel.SetActive(true);
        WaitPanel.SetActive(false);
    }
    public void OnNext()
    {
        // Differs from OnHome only in this flag, which is set to true before the Loading scene is
        // loaded.
        GameManager.FromNext = true;
        SceneManager.LoadScene("Loading");
    }

    /// <summary>
    /// Shared game-over sequence: stops the clock and tick sound, shows the wait panel for wait
    /// seconds of scaled time, then shows an interstitial ad and the game-over panel.
    /// </summary>
    public IEnumerator OnGameOverCo(float wait)
    {

        StopCoroutine("Timer");
        TicTocSfx.Stop();
        PlayPanel.SetActive(false);
        WaitPanel.SetActive(true);
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.ShowBannerAtBottom2();
        yield return new WaitForSeconds(wait);
        WaitPanel.SetActive(false);

        AdsManager.Instance.ShowInterstitial();

        GameOverPanel.SetActive(true);

    }

    public void OnHome()
    {
        GameManager.FromNext = false;
        SceneManager.LoadScene("Loading");

    }
    public void OnRestart()
    {
        AdsManager.Instance.HideBanner2();
        AdsManager.Instance.ShowBannerAtTop();
        SceneManager.LoadScene("Play");
    }

    public void ChangeCamera()
    {

        // The camera is looked up on every press rather than cached.
        RCC_Camera rccCamera = (RCC_Camera)FindObjectOfType(typeof(RCC_Camera));


        // Starting from 0, the presses give 1 (switch view), then 2 (switch view, reset to -1 and
        // raise the height by 10), then 0 (restore the normal height), and then repeat.
        cameracount++;

        if (cameracount == 0)
        {
            rccCamera.height = rccCamera.LocalHeight;
        }
        else if (cameracount == 1)
        {
            rccCamera.ChangeCamera();

        }
        else if (cameracount == 2)
        {
            cameracount = -1;
            rccCamera.ChangeCamera();
            rccCamera.height = rccCamera.LocalHeight + 10f;
        }



    }

    public void ChangeControl()
    {
        // Toggles steering-wheel steering on or off; accelerometer steering is turned off in both
        // branches, and the button sprite is swapped to match.
        if (RCC_Settings.Instance.useSteeringWheelForSteering)
        {
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            ChangeControlBtn.image.sprite = Steering;
        }
        else if (!RCC_Settings.Instance.useSteeringWheelForSteering)
        {

            RCC_Settings.Instance.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = true;

            ChangeControlBtn.image.sprite = Arrows;

        }


    }

    public void OnBrakeDownColor()
    {
        // Press and release handlers that set the colour on the shared material asset, so every
        // renderer using BrakeMaterial changes with it.
        BrakeMaterial.color = BrakeDownColor;
    }
    public void OnBrakeUpColor()
    {
        BrakeMaterial.color = BrakeUpColor;
    }

    /// <summary>
    /// Each store-link handler opens a fixed listing with Application.OpenURL.
    /// </summary>
    public void AdClickAnimal()
    {
        Application.OpenURL("market://details?id=com.example.animaltransport");
    }

    public void AdClickStickman()
    {
        Application.OpenURL("market://details?id=com.example.bubblestickman");
    }

    public void AdClickPti()
    {
        Application.OpenURL("market://details?id=com.example.touristbus");
    }
    public void AdClickOffroad()
    {
        Application.OpenURL("market://details?id=com.example.xtremedriving");
    }
    public void RateUs()
    {
        Application.OpenURL("market://details?id=com.example.cargotruck");
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");

    }


    /// <summary>
    /// Builds an Android ACTION_SEND intent with a plain-text subject and link and starts it from
    /// the current Unity activity. It goes through the Android Java bridge, so it works only in
    /// Android builds.
    /// </summary>
    public void shareText()
    {
        string shareSub = "Heavy Cargo Truck Driving";
        string shareBody = "https://play.google.com/store/apps/details?id=com.example.cargotruck";

        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        intentObject.Call<AndroidJavaObject>("setType", "text/plain");

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), shareSub);

        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareBody);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("startActivity", intentObject);
    }


}
