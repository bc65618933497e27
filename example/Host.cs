/*
 * Builds the Loading, Main and Play scenes as object trees, drives the stub engine from text
 * commands, and prints the active hierarchy with the global settings. Start makes the shared
 * assets, registers one builder per scene in Engine.Scenes, asks for Loading and runs a
 * zero-length frame so that load happens at once. Command turns one line into messages, trigger
 * calls or mouse axes and then advances frames of Engine.Step; any exception is printed with the
 * line and the run goes on. Every scene builder makes its roots inactive, fills their fields, then
 * activates them, so behaviours see their fields in Awake.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static System.FormattableString;

/// <summary>
/// The engine's part of the game: what the scenes Loading, Main and Play hold (just the objects and fields
/// that the scripts use), the player's input passed on as commands, and the screen written out as text.
/// </summary>
public static class Host
{
    /// <summary>
    /// Sets the length of every per-level array that PerLevel builds, with objects named 1 to 16.
    /// </summary>
    public const int LevelCount = 16;

    // Assets that the scenes share.
    static AudioMixer mixer;
    /// <summary>
    /// Made once in Start and reused by every scene build, so a change a scene makes to these
    /// objects, such as the brake colour, is still there when a scene is built again.
    /// </summary>
    static Material daySky, nightSky, brake;
    static Sprite arrows, steering;

    public static void Start()
    {
        // The mixer exposes one parameter, "V", starting at 0; Loading and MainUI both get this
        // same object, and Show reads "V" back.
        mixer = new AudioMixer("V") { name = "Master" };
        daySky = new Material { name = "DaySky" };
        nightSky = new Material { name = "NightSky" };
        brake = new Material { name = "Brake", color = new Color(0.4f, 0, 0) };
        arrows = new Sprite { name = "Arrows" };
        steering = new Sprite { name = "Steering" };
        // Engine.Frame calls the builder stored under a scene's name when a requested load takes
        // effect, so these must be in place before the first load.
        Engine.Scenes["Loading"] = LoadingScene;
        Engine.Scenes["Main"] = MainScene;
        Engine.Scenes["Play"] = PlayScene;
        // LoadScene only records the request; with no objects yet, the frame below does nothing
        // but build Loading.
        SceneManager.LoadScene("Loading");
        Engine.Frame(0);
    }

    /// <summary>Runs one command; a wrong object, method or command is reported and the run goes on.</summary>
    public static void Command(string line)
    {
        // Repeated spaces are dropped, so "  wait   1" works and a blank line does nothing; a
        // missing argument throws IndexOutOfRangeException, which the catch below prints.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            // Cases that return run their own frames or none; click and hit break out to share the
            // single frame after the switch.
            switch (words[0])
            {
                case "wait":
                    // Run rounds seconds to whole frames: "wait 1" runs 50 frames of 0.02, "wait
                    // 0.2" runs 10; time still advances by seconds times Time.timeScale.
                    Engine.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
                    return;
                case "show":
                    Show();
                    return;
                case "click":
                    // The optional fourth word is passed as the message argument, and Engine
                    // converts the text to the method's parameter type; with no receiver the
                    // default option throws, and the error is printed.
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "enter":
                case "stay":
                case "exit":
                    GameObject body = Find(words[1]);
                    // Find throws if either object is missing or inactive; an object with no
                    // collider gives null here, and the check below then throws.
                    Collider trigger = Find(words[2]).GetComponent<Collider>();
                    // "enter" becomes "OnTriggerEnter", "stay" "OnTriggerStay", "exit"
                    // "OnTriggerExit".
                    string message = "OnTrigger" + char.ToUpper(words[0][0]) + words[0].Substring(1);
                    // A disabled collider sends no more messages, as in Unity's physics.
                    for (int i = words.Length > 3 ? int.Parse(words[3]) : 1; i > 0; i--)
                    {
                        // "stay Truck GameOver 3" sends the message and runs one frame, three
                        // times over; a count of 0 or less sends nothing and runs no frame.
                        if (trigger.enabled) body.SendMessage(message, trigger, SendMessageOptions.DontRequireReceiver);
                        Engine.Frame(Engine.Step);
                    }
                    return;
                case "hit":
                    // The Collision carries the second object; a body with no handler is not an
                    // error.
                    Find(words[1]).SendMessage("OnCollisionEnter", new Collision(Find(words[2])), SendMessageOptions.DontRequireReceiver);
                    break;
                case "mouse":
                    // The axes hold for exactly one frame and are cleared after it, so later
                    // frames read 0.
                    Input.axes["Mouse X"] = float.Parse(words[1], CultureInfo.InvariantCulture);
                    Input.axes["Mouse Y"] = float.Parse(words[2], CultureInfo.InvariantCulture);
                    Engine.Frame(Engine.Step);
                    Input.axes.Clear();
                    return;
                default:
                    // An unknown command runs no frame.
                    Console.WriteLine("unknown command: " + words[0]);
                    return;
            }
            Engine.Frame(Engine.Step);
        }
        catch (Exception e)
        {
            // An exception skips the shared frame, but frames already run in a loop stay done.
            Console.WriteLine($"{line}: {e.Message}");
        }
    }

    /// <summary>
    /// GameObject.Find returns only active objects; null becomes an exception so Command reports
    /// the name.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    static void Show()
    {
        Console.WriteLine("scene " + Engine.Scene);
        // An inactive root is left out together with all of its children.
        foreach (GameObject root in Engine.Roots()) if (root.activeSelf) Tree(root.transform, "");
        mixer.GetFloat("V", out float volume);
        // Invariant keeps decimal points as dots in any culture.
        Console.WriteLine(Invariant($"time scale {Time.timeScale}, quality {QualitySettings.GetQualityLevel()}, skybox {RenderSettings.skybox}, ambient {RenderSettings.ambientLight} x{RenderSettings.ambientIntensity}, mixer V {volume}, brake {brake.color}, steering wheel {RCC_Settings.Instance.useSteeringWheelForSteering}"));
        // Keys that were never set print as 0 or an empty string.
        Console.WriteLine(Invariant($"PlayerPrefs LevelCompleted {PlayerPrefs.GetInt("LevelCompleted")}, DayOrNight {PlayerPrefs.GetString("DayOrNight")}, Vol {PlayerPrefs.GetFloat("Vol")}, QualitySetting {PlayerPrefs.GetInt("QualitySetting")}"));
    }

    static void Tree(Transform transform, string indent)
    {
        GameObject g = transform.gameObject;
        // Truck, for example, prints "Truck #Player Player": its Transform adds nothing at the
        // origin, and its inactive HeadLight child is skipped.
        Console.WriteLine(indent + g.name + (g.CompareTag("Untagged") ? "" : " #" + g.tag) + string.Concat(g.GetComponents<Component>().Select(Describe)));
        for (int i = 0; i < transform.childCount; i++)
            if (transform.GetChild(i).gameObject.activeSelf) Tree(transform.GetChild(i), indent + "  ");
    }

    /// <summary>
    /// Arm order matters: RCC_Camera must come before the MonoBehaviour arm, and the Transform arm
    /// prints nothing for an object at the origin and unturned.
    /// </summary>
    static string Describe(Component c) => c switch
    {
        Transform t => t.position.Equals(default(Vector3)) && t.localEulerAngles.Equals(default(Vector3)) ? "" : $" at {t.position} turned {t.localEulerAngles}",
        Image i => Invariant($" image({(i.enabled ? "" : "off, ")}fill {i.fillAmount:0.00}{(i.sprite ? ", " + i.sprite.name : "")})"),
        Button b => b.interactable ? " button" : " button(not interactable)",
        Slider s => Invariant($" slider {s.value}"),
        Text t => $" text \"{t.text}\"",
        Light l => Invariant($" light {l.intensity}"),
        AudioSource a => Invariant($" sound(volume {a.volume}{(a.isPlaying ? ", playing" : "")})"),
        RCC_Camera r => $" camera({r.cameraMode}, height {r.height})",
        MonoBehaviour m => " " + m.GetType().Name,
        _ => ""
    };

    // A scene's roots are built inactive, their fields set, then activated: so the fields are there
    // before Awake, as the editor's saved fields are.
    static GameObject Make(string name, GameObject parent, bool active = true)
    {
        // With an inactive parent, setting the child active still puts nothing in the hierarchy,
        // so nothing wakes yet.
        GameObject g = new GameObject(name);
        if (parent) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The component is added after SetActive, so under an inactive root its Awake waits for
    /// Activate; on an active root it would run inside AddComponent.
    /// </summary>
    static T Add<T>(string name, GameObject parent, bool active = true) where T : Component => Make(name, parent, active).AddComponent<T>();

    /// <summary>
    /// make receives 1 to LevelCount, so index 0 of the array holds level 1.
    /// </summary>
    static T[] PerLevel<T>(Func<int, T> make) => Enumerable.Range(1, LevelCount).Select(make).ToArray();

    static void Activate(params GameObject[] roots)
    {
        // Roots wake in argument order: GameManager before Loading, and PlayUI's canvas before
        // Truck, Trailer and Camera.
        foreach (GameObject root in roots) root.SetActive(true);
    }

    static void LoadingScene()
    {
        GameObject manager = Make("GameManager", null, false);
        manager.AddComponent<AudioSource>();
        manager.AddComponent<GameManager>();
        GameObject loading = Make("Loading", null, false);
        // The mixer is set while the root is inactive, so Loading's Awake already has it.
        loading.AddComponent<Loading>().AudioMix = mixer;
        Activate(manager, loading);
    }

    static void MainScene()
    {
        GameObject canvas = Make("Canvas", null, false);
        MainUI ui = canvas.AddComponent<MainUI>();
        ui.MainPanel = Make("MainPanel", canvas);
        ui.LevelSelectionPanel = Make("LevelSelectionPanel", canvas, false);
        ui.SettingPanel = Make("SettingPanel", canvas, false);
        ui.Levels = PerLevel(i => Make("Level" + i, ui.LevelSelectionPanel, false));
        ui.LevelInstructions = PerLevel(i => Make("Instructions" + i, ui.LevelSelectionPanel, false));
        // Every level gets the same truck name.
        ui.LevelTruck = PerLevel(i => "SemiTruck");
        ui.LevelPlayButton = Add<Button>("PlayButton", ui.LevelSelectionPanel);
        ui.LevelPlayButton.gameObject.AddComponent<Image>();
        Add<Image>("Lock", ui.LevelPlayButton.gameObject);
        ui.LeftShiftButton = Make("LeftShiftButton", ui.LevelSelectionPanel, false);
        ui.RightShiftButton = Make("RightShiftButton", ui.LevelSelectionPanel);
        ui.QualityFast = Add<Button>("Fast", ui.SettingPanel);
        ui.QualityNormal = Add<Button>("Normal", ui.SettingPanel);
        ui.QualityAwesome = Add<Button>("Awesome", ui.SettingPanel);
        ui.DayButton = Add<Button>("Day", ui.SettingPanel);
        ui.NightButton = Add<Button>("Night", ui.SettingPanel);
        ui.VolumeSlider = Add<Slider>("Volume", ui.SettingPanel);
        ui.AudioMix = mixer;
        ui.Loading = Make("LoadingOverlay", canvas, false);
        ui.Transition = Add<Image>("Transition", canvas);
        // The transition image starts disabled and empty.
        ui.Transition.enabled = false;
        ui.Transition.fillAmount = 0;
        Activate(canvas);
    }

    static void PlayScene()
    {
        // The scene's own lighting.
        RenderSettings.skybox = daySky;
        // Render settings are static, so each build of Play resets them to the day sky and grey
        // ambient light, whatever an earlier play left.
        RenderSettings.ambientLight = new Color(0.5f, 0.5f, 0.5f);
        RenderSettings.ambientIntensity = 1;

        GameObject canvas = Make("Canvas", null, false);
        PlayUI ui = canvas.AddComponent<PlayUI>();
        ui.BrakeMaterial = brake;
        // Copies the brake's colour as it is at build time; because the material is shared, a
        // colour left on it by an earlier play is what gets copied.
        ui.BrakeUpColor = brake.color;
        ui.BrakeDownColor = new Color(1, 0, 0);
        ui.PlayPanel = Make("PlayPanel", canvas);
        ui.MinText = Add<Text>("Minutes", ui.PlayPanel);
        ui.SecondsText = Add<Text>("Seconds", ui.PlayPanel);
        ui.ChangeControlBtn = Add<Button>("ControlButton", ui.PlayPanel);
        ui.ChangeControlBtn.gameObject.AddComponent<Image>().sprite = steering;
        ui.Arrows = arrows;
        ui.Steering = steering;
        ui.ParkingImage = Make("ParkingImage", ui.PlayPanel, false);
        ui.ParkingFillImage = Add<Image>("ParkingFill", ui.ParkingImage);
        ui.ParkingFillImage.fillAmount = 0;
        ui.PausePanel = Make("PausePanel", canvas, false);
        ui.LevelCompletePanel = Make("LevelCompletePanel", canvas, false);
        ui.NextLevelButton = Make("NextButton", ui.LevelCompletePanel);
        ui.GameOverPanel = Make("GameOverPanel", canvas, false);
        ui.WaitPanel = Make("WaitPanel", canvas, false);
        ui.TicTocSfx = Add<AudioSource>("TicToc", canvas);
        ui.GameOverSfx = Add<AudioSource>("GameOverSound", canvas);
        // The level objects are inactive roots, not children of the canvas.
        ui.Levels = PerLevel(i => Make("Level" + i, null, false));
        // Active at once with no Activate call; a Light is not a MonoBehaviour, so it gets no
        // Awake.
        ui.DirectionalLight = Add<Light>("DirectionalLight", null);
        ui.NightLightColor = new Color(0.1f, 0.1f, 0.3f);
        ui.DaySkyBox = daySky;
        ui.NightSkyBox = nightSky;

        GameObject truck = Make("Truck", null, false);
        truck.tag = "Player";
        Player player = truck.AddComponent<Player>();
        player.HeadLight = Add<Light>("HeadLight", truck, false).gameObject;
        // StartPoints is never activated, so Find and Show never see its children; Player reaches
        // them only through PlayerStartingPos: Start1 at (100, 0, 50) turned (0, 20, 0), Start16
        // at (1600, 0, 50) turned (0, 320, 0).
        GameObject starts = Make("StartPoints", null, false);
        player.PlayerStartingPos = PerLevel(i =>
        {
            Transform start = Make("Start" + i, starts).transform;
            start.position = new Vector3(100 * i, 0, 50);
            start.localEulerAngles = new Vector3(0, 20 * i, 0);
            return start;
        });
        GameObject trailer = Make("Trailer", null, false);
        trailer.AddComponent<OnFall>();
        // Terrain is active at once and holds only its Transform.
        Make("Terrain", null).tag = "Terrain";
        foreach (string trigger in new[] { "GameOver", "FinalStop" })
            Add<BoxCollider>(trigger, null).gameObject.tag = trigger;
        GameObject camera = Make("Camera", null, false);
        RCC_Camera rcc = camera.AddComponent<RCC_Camera>();
        rcc.height = rcc.LocalHeight = 5;
        camera.AddComponent<MouseLook>();
        // StartPoints is left out on purpose of the order above: it stays inactive.
        Activate(canvas, truck, trailer, camera);
    }
}
