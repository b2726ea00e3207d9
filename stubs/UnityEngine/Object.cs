// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour,
// coroutines and the attributes the scripts use. The frame loop and scenes are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model: objects compare equal to null once destroyed, each GameObject
    /// keeps its Transform first among its components, transforms carry a parent chain, and a
    /// coroutine runs its first step when it starts.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            Engine.DestroyLater(obj, t);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Unity applies this only to root objects or their components and warns otherwise;
            // this stub instead keeps the whole hierarchy under the root above any object.
            if (go != null) go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Engine.Clone(source, position, rotation);
            if (original is GameObject) return copy as T;
            return copy.GetComponent(original.GetType()) as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, kept, asset;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.Register(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;
        public T[] GetComponents<T>() where T : class => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        /// <summary>
        /// Unity returns a component here only from active objects, the caller included; this stub
        /// returns the caller's own component even when its object is inactive and checks activity
        /// only for children.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            foreach (Transform child in transform.children)
                if (child.gameObject.activeInHierarchy)
                {
                    T found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null) return found;
                }
            return null;
        }
        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string t) => Engine.Objects.FirstOrDefault(o => o.tag == t && o.activeInHierarchy);

        public void SendMessage(string method) => SendMessage(method, null);
        public void SendMessage(string method, object value)
        {
            bool found = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
                found |= Engine.Send(b, method, value);
            // Unity logs a missing receiver as an error; here it is a plain log line.
            if (!found) Debug.Log($"SendMessage {method} has no receiver on {name}");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public void SetParent(Transform p)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            position = pos; rotation = rot;
        }

        internal Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }
        public void LookAt(Vector3 target) { if (target != position) rotation = Quaternion.LookRotation(target - position); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true;
        internal bool awoken, live, started;
        public bool enabled
        {
            get => enabledFlag;
            set { if (enabledFlag == value) return; enabledFlag = value; Engine.Refresh(this); }
        }
        public bool isActiveAndEnabled => enabledFlag && gameObject.activeInHierarchy;
        internal virtual void Enabled() { }
        internal virtual void Disabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(routine);
            coroutines.Add(c);
            c.Step();
            return c;
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        internal bool done;
        internal long waitBegan; // coroutines that come due in one frame resume in the order their waits began
        static long waits;
        internal Coroutine(IEnumerator r) { routine = r; }

        internal bool Ready
        {
            get
            {
                object current = routine.Current;
                if (current is WaitForSeconds w) return Time.time >= w.until;
                if (current is AsyncOperation a) return a.isDone;
                if (current is Coroutine c) return c.done;
                return true;
            }
        }

        internal void Step()
        {
            if (!done && Ready) { done = !routine.MoveNext(); waitBegan = ++waits; }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float until;
        /// <summary>
        /// The deadline is fixed when the object is created, whereas Unity starts the wait when the
        /// coroutine yields it, so a WaitForSeconds built early and yielded later ends sooner here.
        /// </summary>
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: unlike Unity, AddComponent here never adds the required components.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Empty: nothing is drawn, where Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
