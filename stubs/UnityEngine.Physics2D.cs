// Stand-in for Unity's 2D physics module (Box2D underneath in Unity): plain, axis-aligned shapes.
// Dynamic bodies fall with gravity, velocity moves every body, a Dynamic body stops on the top or
// side of a solid collider that has no Dynamic body, an enabled HingeJoint2D holds its body, and
// trigger / collision messages go out while two colliders overlap and one has a Rigidbody2D.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType;
        public float mass = 1;
        public float gravityScale = 1;
        [NonSerialized] internal Vector2 force, moved;

        public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }

        public void AddForce(Vector2 f, ForceMode2D mode)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            if (mode == ForceMode2D.Impulse) velocity = velocity + f / Math.Max(mass, 0.0001f);
            else force = force + f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) { var b = t.gameObject.GetComponent<Rigidbody2D>(); if (b) return b; }
                return null;
            }
        }

        internal Vector2 Center()
        {
            Vector3 s = transform.lossyScale;
            return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
        }

        internal virtual Vector2 Half() { return Vector2.zero; }
        internal virtual float Radius() { return -1; }

        internal bool Usable() { return !destroyed && enabled && gameObject.activeInHierarchy && Engine.IsLive(gameObject); }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        /// <summary>
        /// Half-extents come from size and scale only, so the box stays axis-aligned whatever its
        /// rotation. Unity's BoxCollider2D turns with its transform.
        /// </summary>
        internal override Vector2 Half() { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius() { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
        internal override Vector2 Half() { float r = Radius(); return new Vector2(r, r); }
    }

    public class HingeJoint2D : Behaviour { }

    public class Collision2D
    {
        /// <summary>
        /// Only gameObject is filled in. Unity's Collision2D also gives the collider, rigidbody,
        /// contact points and relative velocity.
        /// </summary>
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider ? collider.transform : null; } }
        public Vector2 point { get; internal set; }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Reset() { contacts.Clear(); }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (var o in Engine.objects)
                if (!o.destroyed && o.activeInHierarchy && Engine.IsLive(o))
                    foreach (var c in o.components) if (c is Collider2D col && col.Usable()) list.Add(col);
            return list;
        }

        static bool InMask(Collider2D c, int mask) { return (mask & (1 << c.gameObject.layer)) != 0; }

        /// <summary>Distance along the ray to the shape grown by r, or -1; 0 when the origin is inside.</summary>
        static float Cast(Collider2D c, Vector2 o, Vector2 d, float dist, float r)
        {
            Vector2 center = c.Center();
            float radius = c.Radius();
            if (radius >= 0)
            {
                float R = radius + r;
                Vector2 m = o - center;
                float cc = m.x * m.x + m.y * m.y - R * R;
                if (cc <= 0) return 0;
                float b = m.x * d.x + m.y * d.y, disc = b * b - cc;
                if (d == Vector2.zero || b > 0 || disc < 0) return -1;
                float t = -b - (float)Math.Sqrt(disc);
                return t <= dist ? t : -1;
            }
            // A box is grown by r on each side into a larger box, so CircleCast and
            // OverlapCircleAll count its square corners as hits. Unity tests against the rounded
            // shape, so a circle just off a box corner hits here but not in Unity.
            Vector2 h = c.Half() + new Vector2(r, r);
            Vector2 min = center - h, max = center + h;
            if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y) return 0;
            if (d == Vector2.zero) return -1;
            float tmin = 0, tmax = dist;
            if (!Slab(o.x, d.x, min.x, max.x, ref tmin, ref tmax) || !Slab(o.y, d.y, min.y, max.y, ref tmin, ref tmax)) return -1;
            return tmin;
        }

        static bool Slab(float o, float d, float min, float max, ref float tmin, ref float tmax)
        {
            if (Math.Abs(d) < 1e-8f) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
            tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
            return tmin <= tmax;
        }

        static RaycastHit2D Nearest(Vector2 origin, Vector2 direction, float distance, int layerMask, float r)
        {
            Vector2 d = direction.normalized;
            var hit = new RaycastHit2D();
            float best = float.MaxValue;
            foreach (var c in Colliders())
            {
                if (!InMask(c, layerMask)) continue;
                float t = Cast(c, origin, d, distance, r);
                if (t >= 0 && t < best) { best = t; hit = new RaycastHit2D { collider = c, point = origin + d * t }; }
            }
            return hit;
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            return Nearest(origin, direction, distance, layerMask, 0);
        }

        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            return Nearest(origin, direction, distance, layerMask, radius);
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            return Colliders().Where(c => InMask(c, layerMask) && Cast(c, point, Vector2.zero, 0, radius) == 0).ToArray();
        }

        /// <summary>Overlap of the shapes swept over their last step, so that fast bullets don't pass through.</summary>
        static bool Touch(Collider2D a, Rigidbody2D ra, Collider2D b, Rigidbody2D rb, float margin)
        {
            Vector2 ma = ra ? ra.moved : Vector2.zero, mb = rb ? rb.moved : Vector2.zero;
            if (ma == Vector2.zero && mb == Vector2.zero) return Overlap(a, b, margin);
            Vector2 ca = a.Center() - ma / 2, cb = b.Center() - mb / 2;
            Vector2 ha = a.Half() + new Vector2(Math.Abs(ma.x), Math.Abs(ma.y)) / 2, hb = b.Half() + new Vector2(Math.Abs(mb.x), Math.Abs(mb.y)) / 2;
            return Math.Abs(ca.x - cb.x) <= ha.x + hb.x + margin && Math.Abs(ca.y - cb.y) <= ha.y + hb.y + margin;
        }

        static bool Overlap(Collider2D a, Collider2D b, float margin)
        {
            if (a.Radius() >= 0 && b.Radius() >= 0)
                return (a.Center() - b.Center()).magnitude <= a.Radius() + b.Radius() + margin;
            Vector2 ca = a.Center(), cb = b.Center(), ha = a.Half(), hb = b.Half();
            return Math.Abs(ca.x - cb.x) <= ha.x + hb.x + margin && Math.Abs(ca.y - cb.y) <= ha.y + hb.y + margin;
        }

        internal static void Step(float dt)
        {
            var cols = Colliders();
            // each collider's body, looked up once a step (the pair loops below are hot)
            var bodyOf = cols.ToDictionary(c => c, c => c.body);
            var bodies = cols.Select(c => bodyOf[c]).Concat(Engine.objects.Where(o => !o.destroyed && o.activeInHierarchy && Engine.IsLive(o))
                             .Select(o => o.GetComponent<Rigidbody2D>())).Where(b => b).Distinct().ToList();
            foreach (var b in bodies)
            {
                b.moved = Vector2.zero;
                if (b.bodyType == RigidbodyType2D.Static) continue;
                var hinge = b.gameObject.GetComponent<HingeJoint2D>();
                // An enabled hinge freezes the body in place and drops its velocity and force.
                // Unity's HingeJoint2D only pins the body to its anchor, so the body can still
                // swing and turn.
                if (hinge && hinge.enabled) { b.velocity = Vector2.zero; b.force = Vector2.zero; continue; }
                if (b.bodyType == RigidbodyType2D.Dynamic)
                    b.velocity = b.velocity + gravity * b.gravityScale * dt + b.force / Math.Max(b.mass, 0.0001f) * dt;
                b.force = Vector2.zero;
                float oldBottom = float.MaxValue;
                var own = cols.Where(c => bodyOf[c] == b && !c.isTrigger).ToList();
                foreach (var c in own) oldBottom = Math.Min(oldBottom, c.Center().y - c.Half().y);
                b.moved = b.velocity * dt;
                b.transform.position = b.transform.position + (Vector3)b.moved;
                if (b.bodyType != RigidbodyType2D.Dynamic) continue;
                foreach (var solid in cols)
                {
                    if (solid.isTrigger) continue;
                    var sb = bodyOf[solid];
                    // Only bodies that are not Dynamic act as solids, so two Dynamic bodies pass
                    // through each other. Unity's physics pushes them apart.
                    if (sb == b || (sb && sb.bodyType == RigidbodyType2D.Dynamic)) continue;
                    foreach (var c in own) Resolve(b, c, solid, oldBottom);
                }
            }
            Contacts(cols, bodyOf);
        }

        static void Resolve(Rigidbody2D b, Collider2D c, Collider2D solid, float oldBottom)
        {
            if (!Overlap(c, solid, 0)) return;
            Vector2 ca = c.Center(), cb = solid.Center(), ha = c.Half(), hb = solid.Half();
            float top = cb.y + hb.y, ox = ha.x + hb.x - Math.Abs(ca.x - cb.x), oy = ha.y + hb.y - Math.Abs(ca.y - cb.y);
            Vector3 p = b.transform.position;
            if (oldBottom >= top - 0.05f || (oy <= ox && ca.y >= cb.y))
            {
                b.transform.position = new Vector3(p.x, p.y + top - (ca.y - ha.y), p.z);
                if (b.velocity.y < 0) b.velocity = new Vector2(b.velocity.x, 0);
                // friction on what it stands on
                float slow = Math.Min(Math.Abs(b.velocity.x), 0.4f * -gravity.y * Time.fixedDeltaTime);
                b.velocity = new Vector2(b.velocity.x - Math.Sign(b.velocity.x) * slow, b.velocity.y);
            }
            else if (ox < oy)
            {
                float push = ca.x < cb.x ? -ox : ox;
                b.transform.position = new Vector3(p.x + push, p.y, p.z);
                if (b.velocity.x * push < 0) b.velocity = new Vector2(0, b.velocity.y);
            }
            else
            {
                b.transform.position = new Vector3(p.x, p.y - oy, p.z);
                if (b.velocity.y > 0) b.velocity = new Vector2(b.velocity.x, 0);
            }
        }

        static void Contacts(List<Collider2D> cols, Dictionary<Collider2D, Rigidbody2D> bodyOf)
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            var calls = new List<Action>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Rigidbody2D ra = bodyOf[a], rb = bodyOf[b];
                    if ((!ra && !rb) || (ra && ra == rb)) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!Touch(a, ra, b, rb, trigger ? 0 : 0.02f)) continue;
                    var key = (a, b);
                    now.Add(key);
                    bool fresh = !contacts.Contains(key);
                    // Triggers get only Enter and Stay, and solid contacts only Enter. Unity also
                    // sends OnTriggerExit2D, OnCollisionStay2D and OnCollisionExit2D, which this
                    // stub never sends.
                    if (trigger)
                    {
                        string msg = fresh ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                        calls.Add(() => { Notify(a, msg, b); Notify(b, msg, a); });
                    }
                    else if (fresh)
                        calls.Add(() =>
                        {
                            Notify(a, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                            Notify(b, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                        });
                }
            contacts.Clear();
            foreach (var k in now) contacts.Add(k);
            foreach (var call in calls) call();
        }

        static void Notify(Collider2D c, string message, object arg)
        {
            if (!c.Usable()) return;
            var targets = new List<GameObject> { c.gameObject };
            var body = c.body;
            if (body && body.gameObject != c.gameObject) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.destroyed && mb.awoken) Engine.Send(mb, message, arg);
        }
    }
}
