// Stand-in for Unity's built-in components and services: Camera, Animator, AudioSource/AudioClip/AudioListener,
// LineRenderer, NavMeshAgent, Sprite, PlayerPrefs (kept in a file), Application, AsyncOperation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public static Camera main => Engine.Objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        /// <summary>
        /// Returns the point unchanged, unlike Unity, which projects a world point to pixel
        /// coordinates.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, p - transform.position);
        /// <summary>
        /// Ignores the viewport point and always aims along the camera's forward axis, whereas
        /// Unity's ray changes with the point.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 p) => new Ray(transform.position, transform.forward);
        public Vector3 ViewportToWorldPoint(Vector3 p) => transform.position + transform.forward * p.z;
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public string state;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void Play(string stateName) => state = stateName;
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second unless this is set, unlike Unity, where the length comes
        /// from the audio data.
        /// </summary>
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool playOnAwake = true;
        public readonly List<AudioClip> played = new List<AudioClip>();
        float endsAt = -1;
        public bool isPlaying => endsAt >= 0 && Time.time < endsAt;
        public void Play()
        {
            if (!isActiveAndEnabled || clip == null) return;
            played.Add(clip);
            endsAt = Time.time + clip.length;
        }
        public void Stop() => endsAt = -1;
        internal override void Enabled() { if (playOnAwake) Play(); }
        internal override void Disabled() => Stop();
    }

    public class AudioListener : Behaviour { }
    public class LineRenderer : Component { }
    public class Sprite : Object { }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public bool autoBraking = true, isStopped;
        public Vector3 destination;
        bool hasPath;
        public bool pathPending => false;
        public float remainingDistance => hasPath ? Vector3.Distance(transform.position, destination) : 0f;
        /// <summary>
        /// Always succeeds, and Step then moves the agent in a straight line toward the target,
        /// with no navmesh involved.
        /// </summary>
        public bool SetDestination(Vector3 target) { destination = target; hasPath = true; return true; }
        public void Stop() => isStopped = true;
        internal override void Disabled() { hasPath = false; isStopped = false; } // off the navmesh: shown again, it starts afresh
        internal void Step(float dt)
        {
            Vector3 d = destination - transform.position;
            if (!hasPath || isStopped || d.magnitude <= stoppingDistance) return;
            float step = Math.Min(speed * dt, d.magnitude - stoppingDistance);
            transform.position += d.normalized * step;
        }
    }

    public static class PlayerPrefs
    {
        public static string FilePath = "PlayerPrefs.prefs";
        static Dictionary<string, string> values;
        static string loadedFrom;

        static Dictionary<string, string> Values()
        {
            if (values == null || loadedFrom != FilePath)
            {
                loadedFrom = FilePath;
                values = File.Exists(FilePath)
                    ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return values;
        }
        /// <summary>
        /// Each Set rewrites the whole file at once, whereas Unity keeps changes in memory until
        /// Save is called or the application quits.
        /// </summary>
        static void Set(string key, string value) { Values()[key] = value; File.WriteAllLines(FilePath, values.Select(p => p.Key + "\t" + p.Value)); }
        static string Get(string key) => Values().TryGetValue(key, out string v) ? v : null;

        public static bool HasKey(string key) => Get(key) != null;
        public static void DeleteAll() { values = new Dictionary<string, string>(); loadedFrom = FilePath; File.Delete(FilePath); }
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        /// <summary>
        /// Ints and floats share one string store, so GetInt reads a stored 2.7 as 2, where Unity
        /// keeps the two types apart.
        /// </summary>
        public static int GetInt(string key, int fallback = 0) => Get(key) is string v ? (int)float.Parse(v, CultureInfo.InvariantCulture) : fallback;
        public static float GetFloat(string key, float fallback = 0f) => Get(key) is string v ? float.Parse(v, CultureInfo.InvariantCulture) : fallback;
    }

    public static class Application
    {
        public static bool HasQuit { get; internal set; }
        public static void Quit() { HasQuit = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        public float progress;
        public bool isDone;
    }

    // Stand-in for the Android bridge: no device here, so each call made on it is printed.
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Debug.Log($"Android: new {className}"); }
        public void Call(string method, params object[] args) => Debug.Log($"Android: {className}.{method}({string.Join(", ", args)})");
        public T Call<T>(string method, params object[] args)
        {
            Call(method, args);
            return this is T self ? self : default;
        }
        public T GetStatic<T>(string field)
        {
            Debug.Log($"Android: {className}.{field}");
            object value = typeof(T) == typeof(string) ? className + "." + field : new AndroidJavaObject(field);
            return (T)value;
        }
        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
