/*
 * Holds game-wide choices in static fields that scenes share, and keeps one persistent object that
 * writes default preferences the first time the game runs. MainUI writes the level and truck
 * choice, Player reads the level, and Loading reads FirstPlay and sets this object's volume.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    /// <summary>
    /// One-based level number; Player indexes its start positions with LevelToPlay - 1, so level 1
    /// uses index 0.
    /// </summary>
    public static int LevelToPlay=1;
    /// <summary>
    /// When false, Loading shows a Chartboost interstitial before opening the main scene.
    /// </summary>
    public static bool FirstPlay=true;
    public static string Truck = "SemiTruck";
    private static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("GameManager").AddComponent<GameManager>();
            }
            return instance;
        }
    }
    public static bool Splashad;

    public static bool Restart;

    /// <summary>
    /// When true, MainUI opens level selection as soon as the main scene starts.
    /// </summary>
    public static bool FromNext;

    private void Awake()
    {
        // Keeps the screen awake; this runs even on copies that then destroy themselves.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // Each default is written only when its key is missing, so saved choices survive:
            // level 1 unlocked, day mode and mixer value 0.
            if (!PlayerPrefs.HasKey("LevelCompleted"))
            {
                PlayerPrefs.SetInt("LevelCompleted",1);
            }
            if (!PlayerPrefs.HasKey("DayOrNight"))
            {
                PlayerPrefs.SetString("DayOrNight","Day");
            }
            if (!PlayerPrefs.HasKey("Vol"))
            {
                PlayerPrefs.SetFloat("Vol", 0.0f);
            }
        }
    }
    
    public void SetVolume(float v)
    {
        // Sets the AudioSource on this same GameObject.
        GetComponent<AudioSource>().volume = v;
    }
}
