// Stand-in for Unity's 2D physics (UnityEngine.Physics2D, Collider2D, CircleCollider2D,
// BoxCollider2D, Rigidbody2D, ContactFilter2D, RaycastHit2D): overlap, point, ray and line queries
// over the active colliders (circle radius, box size, offset, layer masks; boxes stay axis-aligned),
// OnTriggerEnter2D/OnTriggerExit2D when two colliders of different objects start or stop
// overlapping and one is a trigger, and Rigidbody2D moving its transform. Also the 3D Physics query
// the scripts make, which finds nothing (there are no 3D colliders).
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 Centre
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                return new Vector2(p.x + offset.x * s.x, p.y + offset.y * s.y);
            }
        }

        // Half extents of the collider's axis-aligned box in world units.
        internal abstract Vector2 HalfSize { get; }

        public Bounds bounds
        {
            get
            {
                Vector2 c = Centre, h = HalfSize;
                return new Bounds(new Vector3(c.x, c.y, transform.position.z), new Vector3(h.x * 2f, h.y * 2f, 0f));
            }
        }

        internal abstract bool ContainsPoint(Vector2 p);

        internal abstract bool OverlapsCircle(Vector2 c, float r);

        internal abstract bool OverlapsBox(Vector2 c, Vector2 half);

        internal bool Overlaps(Collider2D other) =>
            other is CircleCollider2D circle ? OverlapsCircle(circle.Centre, circle.WorldRadius) : OverlapsBox(other.Centre, other.HalfSize);

        public bool OverlapPoint(Vector2 point) => ContainsPoint(point);

        /// <summary>
        /// The contact filter is ignored here; Unity applies its layer mask and trigger settings.
        /// </summary>
        public int OverlapCollider(ContactFilter2D contactFilter, List<Collider2D> results)
        {
            results.Clear();
            foreach (Collider2D other in Physics2D.active)
                if (other != this && other.gameObject != gameObject && Overlaps(other)) results.Add(other);
            return results.Count;
        }

        void OnEnable() => Physics2D.active.Add(this);

        void OnDisable() => Physics2D.active.Remove(this);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        internal override Vector2 HalfSize => new Vector2(WorldRadius, WorldRadius);

        internal override bool ContainsPoint(Vector2 p) => Physics2D.Sq(p - Centre) <= WorldRadius * WorldRadius;

        internal override bool OverlapsCircle(Vector2 c, float r)
        {
            float reach = WorldRadius + r;
            return Physics2D.Sq(c - Centre) <= reach * reach;
        }

        internal override bool OverlapsBox(Vector2 c, Vector2 half) => Physics2D.CircleBox(Centre, WorldRadius, c, half);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(size.x * Mathf.Abs(s.x) / 2f, size.y * Mathf.Abs(s.y) / 2f);
            }
        }

        internal override bool ContainsPoint(Vector2 p)
        {
            Vector2 c = Centre, h = HalfSize;
            return Mathf.Abs(p.x - c.x) <= h.x && Mathf.Abs(p.y - c.y) <= h.y;
        }

        internal override bool OverlapsCircle(Vector2 c, float r) => Physics2D.CircleBox(c, r, Centre, HalfSize);

        internal override bool OverlapsBox(Vector2 c, Vector2 half)
        {
            Vector2 mine = Centre, h = HalfSize;
            return Mathf.Abs(c.x - mine.x) <= half.x + h.x && Mathf.Abs(c.y - mine.y) <= half.y + h.y;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>
        /// Moves at once; Unity applies MovePosition in the next physics step.
        /// </summary>
        public void MovePosition(Vector2 position) => transform.position = new Vector3(position.x, position.y, transform.position.z);

        /// <summary>
        /// Velocity only: no gravity, drag or mass, unlike Unity's dynamic bodies, which fall under
        /// gravity.
        /// </summary>
        void FixedUpdate()
        {
            if (velocity.x != 0f || velocity.y != 0f)
                transform.position += new Vector3(velocity.x, velocity.y, 0f) * Time.fixedDeltaTime;
        }
    }

    public struct ContactFilter2D
    {
        public ContactFilter2D NoFilter() => this;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static readonly List<Collider2D> active = new List<Collider2D>();
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static float Sq(Vector2 v) => v.x * v.x + v.y * v.y;

        static bool InMask(Collider2D c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        internal static bool CircleBox(Vector2 circle, float r, Vector2 box, Vector2 half)
        {
            float dx = Mathf.Max(Mathf.Abs(circle.x - box.x) - half.x, 0f);
            float dy = Mathf.Max(Mathf.Abs(circle.y - box.y) - half.y, 0f);
            return dx * dx + dy * dy <= r * r;
        }

        static List<Collider2D> Query(System.Func<Collider2D, bool> test, int mask)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in active.ToArray())
                if (InMask(c, mask) && test(c)) hits.Add(c);
            return hits;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Query(c => c.OverlapsCircle(point, radius), layerMask).ToArray();

        /// <summary>
        /// The angle is ignored, so the box stays axis-aligned; Unity rotates the query box by it.
        /// </summary>
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = -1) =>
            Query(c => c.OverlapsBox(point, new Vector2(size.x / 2f, size.y / 2f)), layerMask).ToArray();

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = -1) =>
            Fill(OverlapCircleAll(point, radius, layerMask), results);

        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask = -1) =>
            Fill(OverlapBoxAll(point, size, angle, layerMask), results);

        static int Fill(Collider2D[] found, Collider2D[] results)
        {
            int n = Mathf.Min(found.Length, results.Length);
            for (int i = 0; i < n; i++) results[i] = found[i];
            return n;
        }

        // The colliders along the segment from origin, nearest first (a zero direction is a point query).
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1)
        {
            // Unity casts exactly with no length cap; here points are sampled every 0.05 up to
            // 1000 units, so thinner colliders can be stepped over.
            float dirLength = direction.magnitude;
            Vector2 dir = dirLength > 0f ? new Vector2(direction.x / dirLength, direction.y / dirLength) : Vector2.zero;
            float length = dirLength > 0f ? System.Math.Min(distance, 1000f) : 0f;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            HashSet<Collider2D> seen = new HashSet<Collider2D>();
            for (float d = 0f; d <= length; d += 0.05f)
            {
                Vector2 p = origin + dir * d;
                foreach (Collider2D c in Query(c => c.ContainsPoint(p), layerMask))
                    if (seen.Add(c)) hits.Add(new RaycastHit2D { collider = c });
                if (length == 0f) break;
            }
            return hits.ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = Mathf.Infinity, int layerMask = -1)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1) =>
            Raycast(start, end - start, (end - start).magnitude, layerMask);

        // Compares this frame's trigger overlaps with the last and sends Enter/Exit to both objects.
        internal static void StepTriggers()
        {
            // Unlike Unity, no Rigidbody2D is needed on either object for these messages to be
            // sent.
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            Collider2D[] all = active.ToArray();
            foreach (Collider2D trigger in all)
            {
                if (!trigger.isTrigger) continue;
                Transform root = trigger.transform.root;
                foreach (Collider2D other in all)
                {
                    if (other == trigger || other.transform.root == root) continue;
                    if (other.isTrigger && now.Contains((other, trigger))) continue;
                    if (trigger.Overlaps(other)) now.Add((trigger, other));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (touching.Contains((a, b)) || touching.Contains((b, a))) continue;
                if (a == null || b == null) continue;
                Engine.SendMessage(a.gameObject, "OnTriggerEnter2D", b);
                if (a == null || b == null) continue;
                Engine.SendMessage(b.gameObject, "OnTriggerEnter2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in touching)
            {
                if (now.Contains((a, b)) || now.Contains((b, a))) continue;
                if (a == null || b == null) continue;
                Engine.SendMessage(a.gameObject, "OnTriggerExit2D", b);
                if (a == null || b == null) continue;
                Engine.SendMessage(b.gameObject, "OnTriggerExit2D", a);
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        internal static void Reset()
        {
            active.Clear();
            touching.Clear();
        }
    }

    public class Collider : Component { }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        public static RaycastHit[] RaycastAll(Ray ray) => new RaycastHit[0];
    }
}
