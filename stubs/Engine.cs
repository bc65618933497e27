// Stand-in only, for the host program in place of Unity's player loop: the scene table, frames that run
// Start, Update and coroutines as Unity orders them, scene loading, and ending everything.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public double until;
            public int frame;
            public bool stopped;
        }

        public const double Step = 0.02;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static double time;
        static int frame;
        internal static string pending;

        /// <summary>What each scene holds: the host builds it when the scene is loaded.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene { get; private set; }
        public static List<GameObject> Roots() => objects.Where(g => g.transform.parent == null).ToList();

        /// <summary>One frame: Start for new behaviours, Update, then coroutines whose wait is over, then a
        /// scene load asked for during the frame.</summary>
        public static void Frame(double seconds)
        {
            foreach (MonoBehaviour b in Behaviours()) if (!b.started && Running(b)) { b.started = true; Message(b, "Start", null); }
            foreach (MonoBehaviour b in Behaviours()) if (b.started && Running(b)) Message(b, "Update", null);
            frame++;
            time += seconds * Time.timeScale;
            foreach (Routine r in routines.ToList()) if (!r.stopped && frame > r.frame && time >= r.until - 1e-9) Resume(r);
            routines.RemoveAll(r => r.stopped);
            if (pending != null)
            {
                Scene = pending;
                pending = null;
                foreach (GameObject root in Roots()) if (!root.kept) root.Destroy();
                Scenes[Scene]();
            }
        }

        public static void Run(double seconds)
        {
            for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame(Step);
        }

        /// <summary>Destroys every object and puts the engine and the stand-ins back as at launch.</summary>
        public static void End()
        {
            foreach (GameObject root in Roots()) root.Destroy();
            routines.Clear();
            pending = Scene = null;
            time = frame = 0;
            Time.timeScale = 1;
            QualitySettings.SetQualityLevel(0);
            RenderSettings.ambientLight = default;
            RenderSettings.ambientIntensity = 1;
            RenderSettings.skybox = null;
            Input.axes.Clear();
            RCC_Settings.Instance = new RCC_Settings();
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
            Advertisement.End();
            Chartboost.cached.Clear();
        }

        static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
        static bool Running(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour b && !b.awoken && !b.destroyed)
            {
                b.awoken = true;
                Message(b, "Awake", null);
            }
        }

        static MethodInfo Method(MonoBehaviour b, string name) =>
            b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);

        // Calls a method with the value converted to its parameter's type (an int widens to a float,
        // text from the host becomes a number).
        static object Call(MonoBehaviour b, MethodInfo m, object value)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0) return m.Invoke(b, null);
            Type type = ps[0].ParameterType;
            return m.Invoke(b, new[] { type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture) });
        }

        /// <summary>Calls a message by name, private ones too; an error in it is written out, as Unity logs it,
        /// and the frame goes on. False when the behaviour has no such method.</summary>
        internal static bool Message(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Method(b, name);
            if (m == null) return false;
            try { Call(b, m, value); }
            catch (Exception e) { Report(e); }
            return true;
        }

        static void Report(Exception e)
        {
            Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            Console.WriteLine(cause.GetType().Name + ": " + cause.Message);
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name, object value)
        {
            MethodInfo m = Method(owner, name);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Console.WriteLine($"Coroutine '{name}' couldn't be started!");
                return;
            }
            Routine r = new Routine { owner = owner, name = name, body = (IEnumerator)Call(owner, m, value) };
            routines.Add(r);
            Resume(r);
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines) if (r.owner == owner && r.name == name) r.stopped = true;
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds that many scaled seconds.
        static void Resume(Routine r)
        {
            try
            {
                if (r.owner.destroyed || !r.body.MoveNext() || r.stopped) { r.stopped = true; return; }
            }
            catch (Exception e)
            {
                Report(e);
                r.stopped = true;
                return;
            }
            r.frame = frame;
            r.until = time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }
}
