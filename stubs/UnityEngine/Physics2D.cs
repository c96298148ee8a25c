// Stand-in for the Unity engine's 2D physics: a plain step that moves bodies by their forces and
// velocity and reports box overlaps as trigger and collision messages, and a ray cast against boxes.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        internal Vector2 force;

        public void AddForce(Vector2 force) { this.force += force; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;

        public override Bounds bounds
        {
            get
            {
                var s = transform.localScale;
                var p = transform.position;
                return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z),
                    new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), 0));
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public static class Physics2D
    {
        // Pairs of colliders that overlapped at the last step, lower id first.
        internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            return EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var d = direction.normalized;
            var hit = new RaycastHit2D { distance = distance };
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                var b = c.bounds;
                float near = 0, far = hit.distance;
                if (Slab(origin.x, d.x, b.center.x, b.extents.x, ref near, ref far) &&
                    Slab(origin.y, d.y, b.center.y, b.extents.y, ref near, ref far))
                    hit = new RaycastHit2D { collider = c, distance = near };
            }
            return hit;
        }

        static bool Slab(float o, float d, float center, float extent, ref float near, ref float far)
        {
            if (Mathf.Abs(d) < 1e-8f) return Mathf.Abs(o - center) <= extent;
            float t1 = (center - extent - o) / d, t2 = (center + extent - o) / d;
            if (t1 > t2) (t1, t2) = (t2, t1);
            near = System.Math.Max(near, t1);
            far = System.Math.Min(far, t2);
            return near <= far;
        }

        internal static void Step(float dt)
        {
            foreach (var rb in EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                // No gravity or collision response is applied here, so bodies keep their velocity
                // and pass through solid colliders; Unity's Rigidbody2D falls under
                // Physics2D.gravity and is pushed out of solid colliders.
                rb.velocity += rb.force / rb.mass * dt;
                rb.force = Vector2.zero;
                var p = rb.transform.position;
                rb.transform.position = new Vector3(p.x + rb.velocity.x * dt, p.y + rb.velocity.y * dt, p.z);
            }
            var colliders = Colliders();
            var moving = new HashSet<Collider2D>(colliders.Where(c => c.GetComponent<Rigidbody2D>() != null));
            var overlapping = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var a = colliders[i].id < colliders[j].id ? colliders[i] : colliders[j];
                    var b = a == colliders[i] ? colliders[j] : colliders[i];
                    if (a.gameObject == b.gameObject || (!moving.Contains(a) && !moving.Contains(b))) continue;
                    Bounds ba = a.bounds, bb = b.bounds;
                    if (Mathf.Abs(ba.center.x - bb.center.x) < ba.extents.x + bb.extents.x &&
                        Mathf.Abs(ba.center.y - bb.center.y) < ba.extents.y + bb.extents.y)
                        overlapping.Add((a, b));
                }
            // This stub never sends OnTriggerExit2D, OnCollisionStay2D or OnCollisionExit2D, all
            // of which Unity sends.
            foreach (var (a, b) in overlapping)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!contacts.Contains((a, b)))
                {
                    if (trigger)
                    {
                        Message(a, "OnTriggerEnter2D", b);
                        Message(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Message(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Message(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
                else if (trigger)
                {
                    Message(a, "OnTriggerStay2D", b);
                    Message(b, "OnTriggerStay2D", a);
                }
            }
            contacts.Clear();
            contacts.UnionWith(overlapping);
        }

        // Every script on the collider's object gets the message, disabled ones too.
        static void Message(Collider2D to, string message, object arg)
        {
            if (!to || !to.gameObject.activeInHierarchy) return;
            foreach (var c in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                if (c.awoken && !c.destroyed) EngineLoop.Send(c, message, arg);
        }
    }
}
