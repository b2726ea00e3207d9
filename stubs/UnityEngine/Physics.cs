// Stand-in for Unity's physics: sphere and box colliders around the transform, CharacterController, Rigidbody
// velocity, raycasts, OverlapSphere, layers and trigger/collision contacts between moving bodies and the rest.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity physics with axis-aligned boxes and spheres: Step moves rigidbodies, steps
    /// agents, then pairs moving bodies with overlapping colliders and sends enter, stay and exit
    /// messages against the previous step's contacts.
    /// </summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        internal Vector3 Center => transform.TransformPoint(center);
        internal virtual Vector3 Extent => Vector3.zero; // the shape is a box around the center, unless overridden
        internal virtual Vector3 Closest(Vector3 p)
        {
            Vector3 c = Center, h = Extent;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }
        internal virtual bool Hit(Ray ray, out float distance)
        {
            Vector3 c = Center, h = Extent;
            float near = 0, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - h.x, c.y - h.y, c.z - h.z }, hi = { c.x + h.x, c.y + h.y, c.z + h.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-6f) { if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; } continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
        internal bool Contains(Vector3 p) => (Closest(p) - p).magnitude < 1e-4f;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.asset;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// Only the x scale counts, while Unity scales the radius by the largest absolute axis of
        /// the lossy scale.
        /// </summary>
        internal float R => radius * Math.Abs(transform.lossyScale.x);
        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 d = p - Center;
            return d.magnitude <= R ? p : Center + d.normalized * R;
        }
        internal override bool Hit(Ray ray, out float distance)
        {
            Vector3 oc = ray.origin - Center;
            float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - R * R, disc = b * b - c;
            distance = -b - (float)Math.Sqrt(Math.Max(disc, 0));
            return disc >= 0 && distance >= 0;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Extent => Abs(Vector3.Scale(size, transform.lossyScale) / 2);
        static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f, height = 2f;
        public bool isGrounded { get; private set; }
        /// <summary>
        /// A fixed box that ignores the transform's scale, where Unity uses a scaled capsule.
        /// </summary>
        internal override Vector3 Extent => new Vector3(radius, height / 2, radius);
        public void Move(Vector3 motion)
        {
            // Unlike Unity, Move sweeps against no colliders: it only stops at the plane y = 0 and
            // calls that ground.
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;
        public bool isKinematic;
        public float mass = 1f;
        public Vector3 position => transform.position;
        public void MovePosition(Vector3 p) { transform.position = p; }
        /// <summary>
        /// Velocity changes by force / mass at once, with no time step and no torque from the
        /// offset, unlike Unity's default force mode.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 at) { velocity += force / mass; }
        public void AddExplosionForce(float force, Vector3 at, float radius)
        {
            Vector3 d = transform.position - at;
            if (d.magnitude < radius) velocity += d.normalized * force * (1 - d.magnitude / radius) / mass;
        }
        /// <summary>
        /// Empty: no rotation results, unlike Unity.
        /// </summary>
        public void AddTorque(float x, float y, float z) { }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Shootable", "Friendly" };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static int GetMask(params string[] layers) => layers.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        const int DefaultRaycastLayers = ~(1 << 2);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders() => Engine.Objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.Live).ToList();

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = DefaultRaycastLayers) =>
            Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            Ray ray = new Ray(origin, direction);
            hit = default;
            float best = maxDistance;
            foreach (Collider c in Colliders())
                if ((layerMask & 1 << c.gameObject.layer) != 0 && !c.Contains(origin) && c.Hit(ray, out float d) && d <= best)
                {
                    best = d;
                    hit = new RaycastHit { collider = c, distance = d, point = origin + ray.direction * d };
                }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Colliders().Where(c => (c.Closest(position) - position).magnitude <= radius).ToArray();

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider s) return (b.Closest(s.Center) - s.Center).magnitude <= s.R;
            if (b is SphereCollider) return Overlap(b, a);
            Vector3 d = a.Center - b.Center, e = a.Extent + b.Extent;
            return Math.Abs(d.x) <= e.x && Math.Abs(d.y) <= e.y && Math.Abs(d.z) <= e.z;
        }

        static bool Body(Collider c) => c is CharacterController || c.gameObject.GetComponent<Rigidbody>() != null;
        static bool Related(Collider a, Collider b)
        {
            for (Transform t = a.transform; t != null; t = t.parent) if (t == b.transform) return true;
            for (Transform t = b.transform; t != null; t = t.parent) if (t == a.transform) return true;
            return false;
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
                if (!rb.isKinematic)
                {
                    Vector3 v = rb.velocity;
                    // Gravity is never applied here, and of the freeze flags only FreezePositionY
                    // is honoured, unlike Unity.
                    if ((rb.constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
                    rb.transform.position += v * dt;
                }
            foreach (NavMeshAgent agent in Engine.Objects.SelectMany(o => o.components.OfType<NavMeshAgent>()).Where(a => a.live).ToList())
                agent.Step(dt);

            List<Collider> colliders = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider a in colliders.Where(Body))
                foreach (Collider b in colliders)
                    if (a != b && !Related(a, b) && !(Body(b) && b.GetHashCode() < a.GetHashCode()) && Overlap(a, b))
                        now.Add((a, b));
            // exits first: a body that leaves one trigger for another (a teleport) ends the old contact before the new
            foreach (var (a, b) in contacts.Where(p => !now.Contains(p)).ToList())
                if (a.Live && b.Live && (a.isTrigger || b.isTrigger)) { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); }
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                // Trigger pairs that stay get no OnTriggerStay here, while Unity sends one each
                // physics step.
                if (contacts.Contains((a, b))) { if (!trigger) { Tell(a, "OnCollisionStay", b); Tell(b, "OnCollisionStay", a); } continue; }
                if (!a.Live || !b.Live) continue;
                Tell(a, trigger ? "OnTriggerEnter" : "OnCollisionEnter", b);
                if (b.Live && a.Live) Tell(b, trigger ? "OnTriggerEnter" : "OnCollisionEnter", a);
            }
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Tell(Collider to, string message, Collider other)
        {
            object arg = message.StartsWith("OnTrigger") ? other : new Collision { collider = other };
            foreach (MonoBehaviour m in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (!m.destroyed && to.gameObject.activeInHierarchy) Engine.Call(m, message, arg);
        }
    }
}
