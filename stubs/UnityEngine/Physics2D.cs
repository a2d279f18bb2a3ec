// Stands in for the Unity engine: plain 2D physics on axis-aligned boxes, raycasts and layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        internal Vector2 force;

        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        /// <summary>Kept only: nothing rotates.</summary>
        public bool fixedAngle;

        /// <summary>Force: applied over the next physics step. Impulse: at once.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
                velocity += force / Math.Max(mass, 1e-4f);
            else
                this.force += force;
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            // Torque is divided by mass here rather than by the body's rotational inertia as in
            // Unity, and Step never applies angularVelocity to the transform.
            angularVelocity += torque / Math.Max(mass, 1e-4f) * (mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
        }
    }

    /// <summary>An axis-aligned box: world position plus offset, plus or minus half its size.</summary>
    public abstract class Collider2D : Behaviour
    {
        internal Rigidbody2D body;
        internal Vector2 min;
        internal Vector2 max;

        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 HalfSize { get; }

        /// <summary>The Rigidbody2D on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentT)
                {
                    Rigidbody2D r = t.gameObject.GetComponent<Rigidbody2D>();
                    if (r != null)
                        return r;
                }
                return null;
            }
        }

        internal bool Takes
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy; }
        }

        internal void Measure()
        {
            Vector2 center = (Vector2)transform.position + offset;
            min = center - HalfSize;
            max = center + HalfSize;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 HalfSize { get { return size / 2f; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 HalfSize { get { return new Vector2(radius, radius); } }
    }

    /// <summary>Kept only: it joins nothing.</summary>
    public class DistanceJoint2D : Behaviour
    {
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
        /// <summary>The receiver's velocity before the stop minus the other's.</summary>
        public Vector2 relativeVelocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class LayerMask
    {
        /// <summary>
        /// The layer names are a fixed table here rather than the project's layer settings, so
        /// NameToLayer only knows these entries; an unknown name gives -1, as in Unity.
        /// </summary>
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "minik_shadow" };

        public static int NameToLayer(string layerName) => Array.IndexOf(names, layerName);

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                    mask |= 1 << layer;
            }
            return mask;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        const float Touch = 1e-4f;

        public static Vector2 gravity = new Vector2(0f, -9.81f);

        static Dictionary<(long, long), (Collider2D a, Collider2D b)> triggers = new Dictionary<(long, long), (Collider2D, Collider2D)>();
        static HashSet<(long, long)> contacts = new HashSet<(long, long)>();

        internal static void Reset()
        {
            gravity = new Vector2(0f, -9.81f);
            Physics.gravity = new Vector3(0f, -9.81f, 0f);
            triggers.Clear();
            contacts.Clear();
        }

        static List<Collider2D> Taking()
        {
            var list = new List<Collider2D>();
            foreach (Collider2D c in Engine.colliders)
            {
                if (c.Takes)
                {
                    c.body = c.attachedRigidbody;
                    c.Measure();
                    list.Add(c);
                }
            }
            return list;
        }

        static (long, long) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a.id, b.id) : (b.id, a.id);

        static bool Apart(Collider2D a, Collider2D b)
        {
            return a.gameObject == b.gameObject || (a.body != null && a.body == b.body);
        }

        /// <summary>Moves the bodies, stops them at solid colliders, then sends the trigger messages.</summary>
        internal static void Step(float dt)
        {
            List<Collider2D> cols = Taking();
            var newContacts = new HashSet<(long, long)>();
            var enters = new List<(Collider2D a, Collider2D b, Vector2 va, Vector2 vb)>();
            foreach (Rigidbody2D body in Engine.bodies.ToArray())
            {
                // A kinematic body is not moved here at all, unlike Unity, where a kinematic
                // Rigidbody2D still moves by its velocity; its pending force is dropped.
                if (body.destroyed || body.isKinematic || !body.gameObject.activeInHierarchy)
                {
                    body.force = Vector2.zero;
                    continue;
                }
                body.velocity += body.force / Math.Max(body.mass, 1e-4f) * dt + gravity * body.gravityScale * dt;
                body.force = Vector2.zero;
                body.transform.position += (Vector3)(body.velocity * dt);
                Vector2 moving = body.velocity;
                foreach (Collider2D s in cols)
                {
                    if (s.isTrigger || s.body != body)
                        continue;
                    s.Measure();
                    foreach (Collider2D o in cols)
                    {
                        if (o.isTrigger || Apart(s, o))
                            continue;
                        if (o.body != null)
                            o.Measure();
                        float ox = Math.Min(s.max.x - o.min.x, o.max.x - s.min.x);
                        float oy = Math.Min(s.max.y - o.min.y, o.max.y - s.min.y);
                        if (ox < -Touch || oy < -Touch)
                            continue;
                        if (ox > 0f && oy > 0f)
                        {
                            bool left = s.min.x + s.max.x < o.min.x + o.max.x;
                            bool below = s.min.y + s.max.y < o.min.y + o.max.y;
                            if (ox < oy)
                            {
                                body.transform.position += new Vector3(left ? -ox : ox, 0f, 0f);
                                if (left ? body.velocity.x > 0f : body.velocity.x < 0f)
                                    body.velocity.x = 0f;
                            }
                            else
                            {
                                body.transform.position += new Vector3(0f, below ? -oy : oy, 0f);
                                if (below ? body.velocity.y > 0f : body.velocity.y < 0f)
                                    body.velocity.y = 0f;
                            }
                        }
                        s.Measure();
                        (long, long) key = Key(s, o);
                        if (newContacts.Add(key) && !contacts.Contains(key))
                        {
                            Vector2 other = o.body != null ? o.body.velocity : Vector2.zero;
                            enters.Add((s, o, moving, other));
                        }
                    }
                }
            }
            contacts = newContacts;
            // Only OnCollisionEnter2D is sent, for pairs touching this step and not the last;
            // Unity also sends OnCollisionStay2D and OnCollisionExit2D, which this stub never
            // does.
            foreach ((Collider2D a, Collider2D b, Vector2 va, Vector2 vb) e in enters)
            {
                Collide(e.a, e.b, e.va - e.vb);
                Collide(e.b, e.a, e.vb - e.va);
            }
            Triggers();
        }

        static void Collide(Collider2D self, Collider2D other, Vector2 relative)
        {
            if (!self.destroyed && !other.destroyed)
                Engine.SendTo(self.gameObject, "OnCollisionEnter2D", new Collision2D { collider = other, gameObject = other.gameObject, relativeVelocity = relative });
        }

        static void Triggers()
        {
            List<Collider2D> cols = Taking();
            cols.Sort((a, b) => a.min.x != b.min.x ? a.min.x.CompareTo(b.min.x) : a.id.CompareTo(b.id));
            var now = new Dictionary<(long, long), (Collider2D a, Collider2D b)>();
            for (int i = 0; i < cols.Count; i++)
            {
                Collider2D a = cols[i];
                for (int j = i + 1; j < cols.Count && cols[j].min.x < a.max.x; j++)
                {
                    Collider2D b = cols[j];
                    // No Rigidbody2D is needed here, so two colliders without bodies still get
                    // trigger messages, whereas Unity reports no contacts between two static
                    // colliders.
                    if ((a.isTrigger || b.isTrigger) && !Apart(a, b) && b.min.y < a.max.y && a.min.y < b.max.y)
                        now[Key(a, b)] = a.id < b.id ? (a, b) : (b, a);
                }
            }
            Dictionary<(long, long), (Collider2D a, Collider2D b)> before = triggers;
            triggers = now;
            foreach (KeyValuePair<(long, long), (Collider2D a, Collider2D b)> p in before)
            {
                if (!now.ContainsKey(p.Key))
                    Pair("OnTriggerExit2D", p.Value.a, p.Value.b);
            }
            foreach (KeyValuePair<(long, long), (Collider2D a, Collider2D b)> p in now)
                Pair(before.ContainsKey(p.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D", p.Value.a, p.Value.b);
        }

        /// <summary>Each object gets the other collider; nothing goes to or about destroyed ones.</summary>
        static void Pair(string message, Collider2D a, Collider2D b)
        {
            if (a.destroyed || b.destroyed)
                return;
            Engine.SendTo(a.gameObject, message, b);
            if (!a.destroyed && !b.destroyed)
                Engine.SendTo(b.gameObject, message, a);
        }

        /// <summary>Segment against the boxes; a box holding the origin is hit at distance 0. Triggers count.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = Cast(origin, 0f, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default(RaycastHit2D);
        }

        /// <summary>The swept circle as a box; with a zero direction an overlap test.</summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = Cast(origin, radius, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default(RaycastHit2D);
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, radius, direction, distance, layerMask);
        }

        static RaycastHit2D[] Cast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Taking())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                    continue;
                Vector2 min = c.min - new Vector2(radius, radius);
                Vector2 max = c.max + new Vector2(radius, radius);
                float t = Enter(origin.x, d.x, min.x, max.x, out float exit);
                float ty = Enter(origin.y, d.y, min.y, max.y, out float exitY);
                t = Math.Max(Math.Max(t, ty), 0f);
                exit = Math.Min(exit, exitY);
                if (t <= exit && t <= distance)
                    hits.Add(new RaycastHit2D { collider = c, point = origin + d * t, distance = t });
            }
            hits.Sort((a, b) => a.distance != b.distance ? a.distance.CompareTo(b.distance) : a.collider.id.CompareTo(b.collider.id));
            return hits.ToArray();
        }

        // Slab test on one axis: the parameter range in which the ray is inside [min, max].
        static float Enter(float o, float d, float min, float max, out float exit)
        {
            if (Math.Abs(d) < 1e-9f)
            {
                bool inside = o >= min && o <= max;
                exit = inside ? float.PositiveInfinity : float.NegativeInfinity;
                return inside ? float.NegativeInfinity : float.PositiveInfinity;
            }
            float t1 = (min - o) / d;
            float t2 = (max - o) / d;
            exit = Math.Max(t1, t2);
            return Math.Min(t1, t2);
        }
    }
}
