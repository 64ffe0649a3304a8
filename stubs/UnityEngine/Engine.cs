// Stand-in for the Unity engine's player loop and its static services (Time, Application,
// Resources, PlayerPrefs, Input, Random, Mathf, WaitForSeconds): not Unity's code. Engine holds the
// loaded scene, builds scenes with the host's builders and runs frames of 1/60 s.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const double FrameLength = 1.0 / 60;
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static string LoadedScene, PendingScene;
        public static bool Quitting;
        public static KeyCode HeldKey;
        /// <summary>Scaled game time in seconds: it stands still while Time.timeScale is 0.</summary>
        public static double GameTime;
        static int frameCount;

        class Routine
        {
            public IEnumerator Steps;
            public int Frame;
            public double ResumeAt;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        public static bool Reached(double time) => GameTime + 1e-6 >= time;

        /// <summary>One frame: a pending scene load, then Start, Update, coroutines, animation
        /// events and 2D physics.</summary>
        public static void RunFrame()
        {
            if (PendingScene != null)
                Load();
            frameCount++;
            GameTime += Time.deltaTime;
            foreach (var behaviour in All<MonoBehaviour>())
                if (!behaviour.startCalled && behaviour.Live)
                {
                    behaviour.startCalled = true;
                    Send(behaviour, "Start");
                }
            foreach (var behaviour in All<MonoBehaviour>())
                if (behaviour.startCalled && behaviour.Live)
                    Send(behaviour, "Update");
            foreach (var routine in routines.ToArray())
                if (routine.Frame < frameCount && Reached(routine.ResumeAt))
                    Step(routine);
            foreach (var animator in All<Animator>())
                animator.Advance(Time.deltaTime);
            foreach (var body in All<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy))
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
            var colliders = All<Collider2D>().Where(c => c.Live).ToArray();
            // Only the trigger's own object gets OnTriggerEnter2D, and no Rigidbody2D is needed.
            // Unity sends it to the scripts of both objects and needs a body on one of them.
            foreach (var trigger in colliders.Where(c => c.isTrigger))
                foreach (var other in colliders.Where(c => c != trigger))
                {
                    if (!trigger.Overlaps(other))
                        touching.Remove((trigger, other));
                    else if (touching.Add((trigger, other)))
                        SendToObject(trigger.gameObject, "OnTriggerEnter2D", other);
                }
        }

        /// <summary>Drops the old scene and its coroutines, builds the pending one and wakes it.</summary>
        static void Load()
        {
            LoadedScene = PendingScene;
            PendingScene = null;
            Objects.Clear();
            routines.Clear();
            touching.Clear();
            Builders[LoadedScene]();
            foreach (var behaviour in All<MonoBehaviour>().Where(b => b.gameObject.activeInHierarchy))
                Awake(behaviour);
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awakeCalled)
                return;
            behaviour.awakeCalled = true;
            Send(behaviour, "Awake");
        }

        static IEnumerable<T> All<T>() => Objects.ToArray().SelectMany(o => o.GetComponents<T>());

        internal static void StartRoutine(IEnumerator steps) => Step(new Routine { Steps = steps });

        static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.Steps.MoveNext())
                return;
            routine.Frame = frameCount;
            routine.ResumeAt = routine.Steps.Current is WaitForSeconds wait ? GameTime + wait.seconds : 0;
            routines.Add(routine);
        }

        /// <summary>Calls the method of that name, public or not, on each script of the object.</summary>
        internal static void SendToObject(GameObject target, string method, params object[] args)
        {
            foreach (var behaviour in target.GetComponents<MonoBehaviour>())
                Send(behaviour, method, args);
        }

        static void Send(object target, string method, params object[] args)
        {
            var key = (target.GetType(), method);
            if (!messages.TryGetValue(key, out var found))
                messages[key] = found = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            found?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at 1/60 s times timeScale, unlike Unity, which measures the real time of the last
        /// frame.
        /// </summary>
        public static float deltaTime => (float)Engine.FrameLength * timeScale;
        /// <summary>
        /// Equal to deltaTime in this stub; Unity smooths it over recent frames.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
    }

    public static class Application
    {
        public static string loadedLevelName => Engine.LoadedScene;

        /// <summary>The scene is swapped at the start of the next frame.</summary>
        public static void LoadLevel(string name) => Engine.PendingScene = name;

        public static void Quit() => Engine.Quitting = true;
    }

    public static class Resources
    {
        /// <summary>
        /// Does nothing and returns nothing here, unlike Unity, which unloads unreferenced assets
        /// and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>
    /// Only three keys exist here; Unity's KeyCode covers every key and button.
    /// </summary>
    public enum KeyCode { None, LeftArrow, RightArrow }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.HeldKey == key;
    }

    /// <summary>Saved values, kept in PlayerPrefs.txt in the working folder, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static SortedDictionary<string, string> values;

        public static SortedDictionary<string, string> All
        {
            get
            {
                if (values == null)
                {
                    values = new SortedDictionary<string, string>(StringComparer.Ordinal);
                    if (File.Exists(FileName))
                        foreach (var line in File.ReadAllLines(FileName).Where(l => l.Contains('=')))
                            values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) =>
            All.TryGetValue(key, out var value) && int.TryParse(value, out var number) ? number : defaultValue;

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static string GetString(string key) => All.TryGetValue(key, out var value) ? value : "";

        public static void SetString(string key, string value)
        {
            All[key] = value;
            Save();
        }

        public static bool HasKey(string key) => All.ContainsKey(key);

        public static void DeleteAll()
        {
            All.Clear();
            Save();
        }

        /// <summary>
        /// Every set or DeleteAll rewrites the whole file at once, unlike Unity, which keeps
        /// changes in memory until PlayerPrefs.Save or quitting.
        /// </summary>
        static void Save() => File.WriteAllLines(FileName, All.Select(p => p.Key + "=" + p.Value));
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The top value is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>Both ends can come up.</summary>
        public static float Range(float min, float max) => min + (max - min) * random.Next((1 << 24) + 1) / (1 << 24);
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Max(params float[] values) => values.Max();
        public static float Abs(float value) => Math.Abs(value);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
