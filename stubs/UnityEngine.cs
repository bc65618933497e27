// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Audio): objects,
// components and their life cycle as Unity runs them, scenes, values and settings. Unity is not rebuilt:
// nothing is rendered and no physics is simulated. Only the members the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in Unity, a destroyed object compares equal to null and is false as a bool.
        static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Gone(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal virtual void Destroy() => destroyed = true;
        public static void DestroyImmediate(Object obj) => obj.Destroy();
        /// <summary>
        /// Marks even a child object, but Engine keeps only marked roots; Unity warns and keeps
        /// nothing when the target is not a root.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
        public static Object FindObjectOfType(Type type) =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            // The name is copied when the component is added; in Unity a component's name is its
            // GameObject's name, so renaming either renames both.
            component.name = name;
            components.Add(component);
            if (activeInHierarchy) Engine.Awake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Unity also sends OnEnable and OnDisable on activation changes; this stub only runs
        /// Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy) Wake();
        }

        // Awake, in hierarchy order, every behaviour that has just become active in the hierarchy.
        void Wake()
        {
            foreach (Component component in components.ToList()) if (!destroyed) Engine.Awake(component);
            foreach (Transform child in transform.children.ToList()) if (child.gameObject.activeSelf) child.gameObject.Wake();
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) received |= Engine.Message(behaviour, methodName, value);
            // Unity logs an error when no receiver is found; this stub throws
            // MissingMethodException instead.
            if (!received && options == SendMessageOptions.RequireReceiver) throw new MissingMethodException(name, methodName);
        }

        /// <summary>
        /// Matches whole names only; Unity also reads a name containing "/" as a path through the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        internal override void Destroy()
        {
            base.Destroy();
            foreach (Component component in components) component.destroyed = true;
            foreach (Transform child in transform.children.ToList()) child.gameObject.Destroy();
            transform.parent = null;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(string methodName, object value = null) => Engine.StartCoroutine(this, methodName, value);
        public void StopCoroutine(string methodName) => Engine.StopCoroutine(this, methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform up;
        Vector3 angles;
        public Vector3 position;

        public Transform parent
        {
            get => up;
            set { up?.children.Remove(this); up = value; value?.children.Add(this); }
        }
        public Quaternion rotation { get => new Quaternion { eulerAngles = angles }; set => localEulerAngles = value.eulerAngles; }
        public Vector3 localEulerAngles { get => angles; set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        public void Rotate(float x, float y, float z) => localEulerAngles = new Vector3(angles.x + x, angles.y + y, angles.z + z);
        public Transform Find(string childName) => children.FirstOrDefault(c => c.name == childName);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public override string ToString() => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => FormattableString.Invariant($"RGBA({r:0.00}, {g:0.00}, {b:0.00}, {a:0.00})");
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Min(Math.Max(value, min), max);
    }

    public class Material : Object { public Color color; }
    public class Sprite : Object { }

    public class Light : Behaviour { public float intensity = 1; }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Rigidbody : Component { public bool freezeRotation; }
    public class Collider : Component { public bool enabled = true; }
    public class BoxCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static float ambientIntensity = 1;
        public static Material skybox;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for the run; Unity saves PlayerPrefs to disk, so they survive
        /// a restart.
        /// </summary>
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void DeleteAll() => values.Clear();
    }

    public static class Time { public static float timeScale = 1; }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen { public static int sleepTimeout; }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class Input
    {
        // Stand-in only: the host sets the axes for a frame.
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        /// <summary>
        /// An unknown axis reads 0 here; Unity throws an ArgumentException for an axis that is not
        /// set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame, as in Unity.
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed;
        // Stand-in only: a mixer asset with its exposed parameters, each at 0 dB.
        public AudioMixer(params string[] parameters) => exposed = parameters.ToDictionary(p => p, p => 0f);
        public bool SetFloat(string parameter, float value)
        {
            if (!exposed.ContainsKey(parameter)) return false;
            exposed[parameter] = value;
            return true;
        }
        public bool GetFloat(string parameter, out float value) => exposed.TryGetValue(parameter, out value);
    }
}
