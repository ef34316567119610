// Stand-in for the Unity engine, which is not rebuilt here: the host's part that the engine does and
// no script calls (frames, scene loading, keys), and the engine's small static services.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int? sceneToLoad;
        static bool building;
        internal static readonly List<Job> jobs = new List<Job>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();

        /// Set when the game's activity is asked to quit.
        public static bool QuitRequested;

        public static void AddScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// Presses key now and holds it for the frames of the next seconds (one frame at least).
        public static void Hold(KeyCode key, float seconds)
        {
            Input.pressed.Add(key);
            Input.held[key] = seconds;
        }

        internal static void Load(int buildIndex)
        {
            if (!scenes.ContainsKey(buildIndex))
                throw new ArgumentException("Scene " + buildIndex + " is not in the build");
            sceneToLoad = buildIndex;
        }

        /// Runs one frame of the given length: a scene load asked for, Start, Update, invokes and
        /// coroutines on scaled time, LateUpdate, then the objects destroyed in the frame go.
        public static void Frame(float seconds)
        {
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null && !g.kept).ToList())
                    root.Remove();
                building = true;
                scenes[index]();
                building = false;
                AwakeNew();
            }
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = new HashSet<KeyCode>(Input.pressed);
            Input.pressed.Clear();
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
                body.transform.position += body.velocity * Time.deltaTime;

            foreach (MonoBehaviour script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                script.Message("Start");
            }
            Send("Update");
            // A wait that ends within a tenth of a millisecond of this frame ends in it, so that float
            // sums of frame lengths do not put it off by a frame.
            foreach (Job job in jobs.ToList())
                if (job.due <= Time.time + 0.0001f && jobs.Contains(job) && !job.Run())
                    jobs.Remove(job);
            Send("LateUpdate");

            foreach (GameObject gone in destroyed.ToList())
                gone.Remove();
            destroyed.Clear();
            foreach (KeyCode key in Input.held.Keys.ToList())
                if ((Input.held[key] -= seconds) <= 0.0001f)
                    Input.held.Remove(key);
        }

        /// Awake for every script of an active object that has not had it, unless a scene is being built.
        internal static void AwakeNew()
        {
            if (building)
                return;
            foreach (MonoBehaviour script in GameObject.all.Where(g => g.activeInHierarchy)
                         .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(s => !s.awoken).ToList())
            {
                script.awoken = true;
                script.Message("Awake");
            }
        }

        static List<MonoBehaviour> Scripts() => Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToList();

        static void Send(string message)
        {
            foreach (MonoBehaviour script in Scripts())
                if (script.enabled && script.started && script.gameObject.activeInHierarchy)
                    script.Message(message);
        }

        internal class Job
        {
            public readonly MonoBehaviour owner;
            public readonly string method;
            public readonly float repeat;
            public IEnumerator routine;
            public float due;

            public Job(MonoBehaviour owner, string method, float delay, float repeat)
            {
                this.owner = owner;
                this.method = method;
                this.repeat = repeat;
                due = Time.time + delay;
            }

            /// Runs the job once; false when it is done.
            public bool Run()
            {
                if (routine != null)
                    return Advance();
                owner.Message(method);
                due += repeat;
                return repeat >= 0;
            }

            public bool Advance()
            {
                if (!routine.MoveNext())
                    return false;
                due = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
                return true;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        internal static float time;
    }

    public enum KeyCode { Backspace, Escape, UpArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly Dictionary<KeyCode, float> held = new Dictionary<KeyCode, float>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.ContainsKey(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// Saved values, kept in memory.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> saved = new Dictionary<string, object>();

        /// The host's part: what the device holds.
        public static IReadOnlyDictionary<string, object> Saved => saved;

        public static int GetInt(string key, int defaultValue = 0) => saved.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => saved.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        /// An int from min up to, not including, max.
        public static int Range(int min, int max) => generator.Next(min, max);
        public static void InitState(int seed) => generator = new System.Random(seed);
    }

    public static class Mathf
    {
        public static int Min(int a, int b) => Math.Min(a, b);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// Takes effect at the next frame.
        public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
    }
}
