// Stand-in of the Unity engine: 2D physics (axis-aligned boxes, gravity and forces, push-out, contact/trigger messages, queries).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float mass = 1;
        [NonSerialized] internal Vector2 force;

        /// <summary>Accumulated until the next fixed step, which adds force / mass × dt to the velocity (dynamic bodies only).</summary>
        public void AddForce(Vector2 force) { this.force = this.force + force; }

        internal bool IsDynamic { get { return !isKinematic; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The Rigidbody2D on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = go == null ? null : go.transform; t != null; t = t.parentField)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        public bool IsTouching(Collider2D collider) { return Physics2D.IsTouching(this, collider); }

        public bool OverlapPoint(Vector2 point)
        {
            return Physics2D.Live(this) && GetBox(out var min, out var max)
                && point.x >= min.x && point.x <= max.x && point.y >= min.y && point.y <= max.y;
        }

        /// <summary>The world-space box; a collider without a shape (a bare Collider2D) has none and takes part in nothing.</summary>
        internal virtual bool GetBox(out Vector2 min, out Vector2 max)
        {
            min = max = Vector2.zero;
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>Centre: the offset carried by the transform (so scaled, and mirrored by a 180° turn about y); size × |lossy scale|; rotation otherwise ignored.</summary>
        internal override bool GetBox(out Vector2 min, out Vector2 max)
        {
            Vector2 centre = transform.LocalToWorld(offset);
            float sx = 1, sy = 1;
            for (var t = transform; t != null; t = t.parentField) { sx *= t.localScale.x; sy *= t.localScale.y; }
            var half = new Vector2(Math.Abs(size.x * sx) / 2, Math.Abs(size.y * sy) / 2);
            min = centre - half;
            max = centre + half;
            return true;
        }
    }

    public struct ContactPoint2D
    {
        public Collider2D collider { get; internal set; }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
        public ContactPoint2D[] contacts { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Collider2D collider { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    /// <summary>
    /// Rules of this stand-in, per fixed step (Simulate):
    /// 1. Dynamic bodies: velocity += (gravity × gravityScale + force / mass) × dt; kinematic bodies keep their velocity.
    ///    Every body then moves by velocity × dt. Accumulated forces are cleared.
    /// 2. Each dynamic body's solid colliders are pushed out of overlapping solid colliders of other bodies or of no body,
    ///    along the axis of least penetration, and the body loses the velocity component pointing into them.
    ///    Dynamic against dynamic: each body moves half the penetration and each loses the velocity toward the other.
    /// 3. Contacts (boxes overlapping or closer than ContactTolerance) are compared with the last step's:
    ///    every pair, solid or trigger, needs a dynamic body (a kinematic body meets neither static colliders nor other
    ///    kinematic bodies, as in Unity 2D: so the camera-following EnemyManager area never enters a door); colliders of one
    ///    body never pair.
    ///    Exits first, then enters, then OnTriggerStay2D for every trigger pair still overlapping (entering ones included).
    /// Layers: all collide (Unity's default) except GroundPoint, see Interact. Queries (Linecast, OverlapBoxNonAlloc,
    /// OverlapPoint, IsTouching) use only their own masks.
    /// </summary>
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        /// <summary>Boxes this close still touch, so a body resting on the ground counts as touching it.</summary>
        internal const float ContactTolerance = 0.01f;
        const float Slop = 1e-5f;

        struct Contact
        {
            internal Collider2D a, b;
            internal Rigidbody2D rbA, rbB;
            internal bool trigger;
        }

        static Dictionary<(int, int, bool), Contact> contacts = new Dictionary<(int, int, bool), Contact>();

        internal static void Reset()
        {
            gravity = new Vector2(0, -9.81f);
            contacts.Clear();
        }

        /// <summary>
        /// The one entry of the layer collision matrix: a collider on layer GroundPoint meets only Ground and GlideGround.
        /// GroundPoint is the game's foot sensor (its contacts are counted as ground, IsAllGlideGround checks GlideGround);
        /// touching anything else, a character's feet would enter a SupplyArrow or SlowArea together with its `body`
        /// (double supply, slow rate applied twice: jobs 8 and 13) and two characters' feet would shove each other.
        /// </summary>
        static bool Interact(Collider2D a, Collider2D b)
        {
            int feet = LayerMask.NameToLayer("GroundPoint");
            if (a.go.layer == feet) return IsGround(b.go.layer);
            if (b.go.layer == feet) return IsGround(a.go.layer);
            return true;
        }

        static bool IsGround(int layer)
        {
            return layer == LayerMask.NameToLayer("Ground") || layer == LayerMask.NameToLayer("GlideGround");
        }

        internal static bool Live(Collider2D c)
        {
            return (object)c != null && c.IsAlive && c.enabled && !c.go.isAsset && c.go.activeInHierarchy;
        }

        struct Box { internal bool ok; internal Vector2 min, max; }

        static Box BoxOf(Collider2D c)
        {
            var b = new Box();
            b.ok = c.GetBox(out b.min, out b.max);
            return b;
        }

        /// <summary>Overlapping, or apart by no more than ContactTolerance on both axes.</summary>
        static bool Touching(Box a, Box b)
        {
            return a.ok && b.ok && Math.Max(a.min.x - b.max.x, b.min.x - a.max.x) <= ContactTolerance
                && Math.Max(a.min.y - b.max.y, b.min.y - a.max.y) <= ContactTolerance;
        }

        public static bool IsTouching(Collider2D collider1, Collider2D collider2)
        {
            return Live(collider1) && Live(collider2) && (object)collider1 != collider2 && Touching(BoxOf(collider1), BoxOf(collider2));
        }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (var go in World.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is Collider2D col && Live(col)) list.Add(col);
            return list;
        }

        /// <summary>The first collider on a layer in the mask crossed by the segment (triggers too); a line starting inside a box hits it at the start, normal against the line.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var best = new RaycastHit2D();
            float bestT = float.MaxValue;
            var d = end - start;
            foreach (var c in Colliders())
            {
                if ((layerMask & (1 << c.go.layer)) == 0 || !c.GetBox(out var min, out var max)) continue;
                float t0 = float.NegativeInfinity, t1 = float.PositiveInfinity;
                var normal = Vector2.zero;
                if (!Slab(start.x, d.x, min.x, max.x, new Vector2(-Math.Sign(d.x), 0), ref t0, ref t1, ref normal)) continue;
                if (!Slab(start.y, d.y, min.y, max.y, new Vector2(0, -Math.Sign(d.y)), ref t0, ref t1, ref normal)) continue;
                if (t0 > t1 || t1 < 0 || t0 > 1) continue;
                if (t0 < 0) { t0 = 0; normal = -d.normalized; }
                if (t0 >= bestT) continue;
                bestT = t0;
                best = new RaycastHit2D { point = start + d * t0, normal = normal, collider = c };
            }
            return best;
        }

        static bool Slab(float s, float d, float min, float max, Vector2 n, ref float t0, ref float t1, ref Vector2 normal)
        {
            if (Math.Abs(d) < 1e-12f) return s >= min && s <= max;
            float ta = (min - s) / d, tb = (max - s) / d;
            if (ta > tb) { var x = ta; ta = tb; tb = x; }
            if (ta > t0) { t0 = ta; normal = n; }
            t1 = Math.Min(t1, tb);
            return true;
        }

        /// <summary>Colliders on a layer in the mask (triggers too) overlapping or touching the box; the angle is ignored (boxes stay axis-aligned).</summary>
        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask)
        {
            int n = 0;
            var half = new Vector2(Math.Abs(size.x) / 2, Math.Abs(size.y) / 2);
            foreach (var c in Colliders())
            {
                if (n >= results.Length) break;
                if ((layerMask & (1 << c.go.layer)) == 0 || !c.GetBox(out var min, out var max)) continue;
                if (min.x <= point.x + half.x && max.x >= point.x - half.x && min.y <= point.y + half.y && max.y >= point.y - half.y)
                    results[n++] = c;
            }
            return n;
        }

        /// <summary>One fixed step of the world: called by the frame loop after FixedUpdate.</summary>
        internal static void Simulate()
        {
            float dt = Time.deltaTime;
            var bodies = new List<Rigidbody2D>();
            foreach (var go in World.LiveObjects())
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is Rigidbody2D rb && !rb.destroyed) bodies.Add(rb);
            foreach (var rb in bodies)
            {
                if (rb.IsDynamic)
                    rb.velocity = rb.velocity + (gravity * rb.gravityScale + rb.force / Math.Max(rb.mass, 1e-4f)) * dt;
                rb.force = Vector2.zero;
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * dt);
            }

            var cols = Colliders();
            var owner = new Dictionary<Collider2D, Rigidbody2D>(ReferenceEqualityComparer.Instance);
            foreach (var c in cols) owner[c] = c.attachedRigidbody;
            for (int pass = 0; pass < 4; pass++)
                foreach (var rb in bodies)
                    if (rb.IsDynamic) PushOut(rb, cols, owner);

            var boxes = cols.ConvertAll(BoxOf);
            var now = new Dictionary<(int, int, bool), Contact>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = owner[a], rb = owner[b];
                    if ((object)ra == rb) continue;   // same body, or static against static
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!(ra != null && ra.IsDynamic) && !(rb != null && rb.IsDynamic)) continue;
                    if (!Interact(a, b) || !Touching(boxes[i], boxes[j])) continue;
                    if (a.instanceId > b.instanceId) { var x = a; a = b; b = x; var y = ra; ra = rb; rb = y; }
                    now[(a.instanceId, b.instanceId, trigger)] = new Contact { a = a, b = b, rbA = ra, rbB = rb, trigger = trigger };
                }

            var events = new List<(Contact, string)>();
            foreach (var kv in contacts)
                if (!now.ContainsKey(kv.Key)) events.Add((kv.Value, kv.Value.trigger ? "OnTriggerExit2D" : "OnCollisionExit2D"));
            foreach (var kv in now)
                if (!contacts.ContainsKey(kv.Key)) events.Add((kv.Value, kv.Value.trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D"));
            foreach (var kv in now)
                if (kv.Value.trigger) events.Add((kv.Value, "OnTriggerStay2D"));
            contacts = now;

            foreach (var (c, message) in events)
            {
                Send(c.a, c.rbA, message, Argument(c.b, c.trigger, message));
                Send(c.b, c.rbB, message, Argument(c.a, c.trigger, message));
            }
        }

        static object Argument(Collider2D other, bool trigger, string message)
        {
            if (trigger) return other;
            var contactsOf = message == "OnCollisionExit2D" ? new ContactPoint2D[0] : new[] { new ContactPoint2D { collider = other } };
            return new Collision2D { gameObject = other.go, collider = other, contacts = contactsOf };
        }

        /// <summary>To the collider's object and, if different, its rigidbody's object.</summary>
        static void Send(Collider2D c, Rigidbody2D rb, string message, object arg)
        {
            World.SendToObject(c.go, message, arg);
            if ((object)rb != null && rb.go != c.go) World.SendToObject(rb.go, message, arg);
        }

        static void PushOut(Rigidbody2D body, List<Collider2D> cols, Dictionary<Collider2D, Rigidbody2D> owner)
        {
            foreach (var mine in cols)
            {
                if (mine.isTrigger || (object)owner[mine] != body) continue;
                foreach (var other in cols)
                {
                    var otherBody = owner[other];
                    if (other.isTrigger || (object)otherBody == body || !Interact(mine, other)) continue;
                    if (!mine.GetBox(out var amin, out var amax) || !other.GetBox(out var bmin, out var bmax)) continue;
                    float left = amax.x - bmin.x, right = bmax.x - amin.x, down = amax.y - bmin.y, up = bmax.y - amin.y;
                    float px = Math.Min(left, right), py = Math.Min(up, down);
                    if (px <= Slop || py <= Slop) continue;
                    var n = py <= px ? new Vector2(0, up <= down ? 1 : -1) : new Vector2(right <= left ? 1 : -1, 0);
                    float depth = Math.Min(px, py);
                    bool shared = otherBody != null && otherBody.IsDynamic;
                    Move(body, n, shared ? depth / 2 : depth);
                    if (shared) Move(otherBody, -n, depth / 2);
                }
            }
        }

        /// <summary>Moves the body along the unit axis n and removes its velocity component along -n (into what it was pushed out of).</summary>
        static void Move(Rigidbody2D body, Vector2 n, float distance)
        {
            body.transform.position = body.transform.position + (Vector3)(n * distance);
            if (Vector2.Dot(body.velocity, n) < 0)
                body.velocity = n.x != 0 ? new Vector2(0, body.velocity.y) : new Vector2(body.velocity.x, 0);
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }
}
