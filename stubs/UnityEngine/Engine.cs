// Stand-in for the Unity player loop: the host's side (not Unity API). Keeps the scene's objects, wakes them,
// runs frames (FixedUpdate, Update, coroutines, LateUpdate, physics, destroys), loads the registered scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame advances time by exactly this step, unlike Unity, whose frame time varies;
        /// Run(1) with the 1/30 default runs 30 frames.
        /// </summary>
        public static float FixedStep = 1f / 30f;
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<(Object obj, float due)> doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static int frameCount, pendingScene = -1;
        internal static AsyncOperation pendingLoad;
        static bool building, inFrame;

        public static IReadOnlyList<GameObject> Objects => all;

        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            all.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FixedStep) && !Application.HasQuit; i++) Frame();
        }

        public static void Reset()
        {
            foreach (GameObject go in all.ToList()) DestroyNow(go);
            all.Clear(); doomed.Clear();
            Time.time = 0; Time.timeScale = 1; frameCount = 0; pendingScene = -1; pendingLoad = null;
            Application.HasQuit = false;
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.Clear();
            Physics.contacts.Clear();
        }

        public static void Frame()
        {
            inFrame = true;
            frameCount++;
            Time.deltaTime = FixedStep * Time.timeScale;
            Time.time += Time.deltaTime;
            List<Behaviour> behaviours = Behaviours();
            foreach (Behaviour b in behaviours)
                if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
            // FixedUpdate runs exactly once per frame, or not at all when timeScale is 0, whereas
            // Unity may run it several times or none in one frame.
            if (Time.deltaTime > 0) Each(behaviours, "FixedUpdate");
            Each(behaviours, "Update");
            foreach (var (m, c) in behaviours.OfType<MonoBehaviour>().SelectMany(m => m.coroutines.Select(c => (m, c))).OrderBy(p => p.c.waitBegan).ToList())
                if (m.gameObject.activeInHierarchy && !m.destroyed) c.Step();
            foreach (MonoBehaviour m in behaviours.OfType<MonoBehaviour>()) m.coroutines.RemoveAll(c => c.done);
            Each(behaviours, "LateUpdate");
            // Physics steps after LateUpdate here, whereas Unity simulates physics in its
            // fixed-update phase before Update.
            Physics.Step(Time.deltaTime);
            foreach (var d in doomed.Where(d => Time.time >= d.due).ToList()) { doomed.Remove(d); DestroyNow(d.obj); }
            inFrame = false;
            if (pendingLoad != null && (pendingLoad.progress += 0.1f) >= 0.9f) pendingScene = pendingLoad.scene;
            if (pendingScene >= 0) Load();
        }

        static void Each(List<Behaviour> behaviours, string message)
        {
            foreach (Behaviour b in behaviours)
                if (b.live && b.started) Call(b, message);
        }

        static List<Behaviour> Behaviours() => all.SelectMany(o => o.components.OfType<Behaviour>()).ToList();

        internal static void RequestLoad(int index)
        {
            pendingScene = index;
            // Outside a frame the scene is built at once, while Unity's SceneManager.LoadScene
            // completes on the next frame.
            if (!inFrame) Load();
        }

        static void Load()
        {
            int index = pendingScene;
            AsyncOperation op = pendingLoad;
            pendingScene = -1; pendingLoad = null;
            foreach (GameObject go in all.Where(o => o.transform.parent == null && !o.kept).ToList()) DestroyNow(go);
            doomed.RemoveAll(d => d.obj == null);
            int first = all.Count;
            building = true;
            try { scenes[index](); }
            finally { building = false; }
            Debug.Log($"Scene {index} loaded");
            List<GameObject> made = all.Skip(first).ToList();
            foreach (Behaviour b in made.SelectMany(o => o.components.OfType<Behaviour>()).ToList())
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy) { b.awoken = true; Call(b, "Awake"); }
            foreach (GameObject go in made) Refresh(go);
            if (op != null) { op.progress = 1f; op.isDone = true; }
        }

        internal static void Register(GameObject go) => all.Add(go);

        internal static void Added(Component c)
        {
            if (c is Behaviour b) Refresh(b);
        }

        internal static void Refresh(GameObject go)
        {
            foreach (Behaviour b in Tree(go).SelectMany(o => o.components.OfType<Behaviour>()).ToList()) Refresh(b);
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

        internal static void Refresh(Behaviour b)
        {
            if (building || b.destroyed || b.gameObject.asset) return;
            bool active = b.gameObject.activeInHierarchy;
            if (active && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            active = b.gameObject.activeInHierarchy;
            bool shouldLive = active && b.enabled && b.awoken && !b.destroyed;
            if (shouldLive && !b.live) { b.live = true; b.Enabled(); Call(b, "OnEnable"); }
            else if (!shouldLive && b.live) { b.live = false; b.Disabled(); Call(b, "OnDisable"); }
            if (!b.gameObject.activeInHierarchy && b is MonoBehaviour m) m.coroutines.Clear();
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        internal static bool Call(Behaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                Exception x = e.InnerException;
                Console.WriteLine($"{x.GetType().Name}: {x.Message} (in {b.GetType().Name}.{name}{Where(x)})");
            }
            return true;
        }

        static string Where(Exception x)
        {
            string line = x.StackTrace?.Split('\n').FirstOrDefault(l => l.Contains(":line "));
            return line == null ? "" : ", " + line.Substring(line.LastIndexOf('/') + 1).Trim();
        }

        internal static bool Send(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object arg = ps.Length == 1 && value != null ? Convert.ChangeType(value, ps[0].ParameterType) : null;
            return Call(b, name, arg);
        }

        internal static void DestroyLater(Object obj, float t)
        {
            if (!inFrame && t <= 0) DestroyNow(obj);
            else doomed.Add((obj, Time.time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (GameObject o in Tree(go).ToList())
                {
                    foreach (Component c in o.components.ToList()) DestroyNow(c);
                    o.destroyed = true;
                    all.Remove(o);
                }
                go.transform.parent?.children.Remove(go.transform);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.live) { b.live = false; b.Disabled(); Call(b, "OnDisable"); }
                if (c is MonoBehaviour m) m.coroutines.Clear();
                c.destroyed = true;
                if (!(c is Transform)) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c)); // not Remove: two destroyed objects are Equal
            }
        }

        internal static GameObject Clone(GameObject source, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject root = Copy(source, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, map);
            building = wasBuilding;
            root.name = source.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            Refresh(root);
            return root;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelfFlag = source.activeSelfFlag;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children.ToList()) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Clone copies every instance field, private ones included, except readonly fields and
        /// those Behaviour declares; Unity's Instantiate copies only serialized fields.
        /// </summary>
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.DeclaringType == typeof(Behaviour)) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        v = copy;
                    }
                    f.SetValue(to, v);
                }
            if (from is Behaviour fb) ((Behaviour)to).enabled = fb.enabled;
        }
    }
}
