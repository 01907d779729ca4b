// Stand-in for the Unity engine: 2D bodies and colliders. Bodies move by their velocity, a dynamic
// body's solid circles are pushed out of kinematic and static bodies' solid colliders, circle and
// box colliders overlap-test each other to send trigger and collision messages, and Physics2D
// answers ray and overlap queries over the same colliders. There is no other solver.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1f;
        public float drag;
        public bool simulated = true;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        internal Vector2? movePosition;

        public bool isKinematic
        {
            get { return bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        public float rotation { get { return transform.eulerAngles.z; } set { transform.rotation = Quaternion.Euler(0f, 0f, value); } }

        public void MovePosition(Vector2 target) { movePosition = target; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (bodyType != RigidbodyType2D.Dynamic) return;
            velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }

        internal void Step(float dt)
        {
            if (movePosition.HasValue)
            {
                position = movePosition.Value;
                movePosition = null;
                return;
            }
            if (bodyType == RigidbodyType2D.Static) return;
            if (drag > 0f) velocity *= 1f / (1f + drag * dt);
            if (velocity != Vector2.zero) position += velocity * dt;
            if (angularVelocity != 0f) rotation += angularVelocity * dt;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector2 Center { get { return transform.TransformPoint(offset); } }

        internal virtual bool Overlaps(Collider2D other) { return false; }
        internal virtual float RayDistance(Vector2 origin, Vector2 dir) { return -1f; }

        /// <summary>The shortest move that takes the circle out of this collider; zero when apart.</summary>
        internal virtual Vector2 PushOut(CircleCollider2D circle) { return Vector2.zero; }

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

        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c)
            {
                float r = WorldRadius + c.WorldRadius;
                return (c.Center - Center).sqrMagnitude <= r * r;
            }
            return other.Overlaps(this);
        }

        internal override Vector2 PushOut(CircleCollider2D circle)
        {
            Vector2 d = circle.Center - Center;
            float depth = WorldRadius + circle.WorldRadius - d.magnitude;
            if (depth <= 0f) return Vector2.zero;
            return (d == Vector2.zero ? Vector2.right : d.normalized) * depth;
        }

        internal override float RayDistance(Vector2 origin, Vector2 dir)
        {
            Vector2 m = origin - Center;
            float b = Vector2.Dot(m, dir), c = m.sqrMagnitude - WorldRadius * WorldRadius;
            if (c <= 0f) return 0f;
            float disc = b * b - c;
            if (b > 0f || disc < 0f) return -1f;
            return -b - Mathf.Sqrt(disc);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 HalfExtents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f);
            }
        }

        Vector2 ToLocal(Vector2 p)
        {
            Vector2 d = p - Center;
            Vector2 right = transform.right, up = transform.up;
            return new Vector2(Vector2.Dot(d, right), Vector2.Dot(d, up));
        }

        internal override bool Overlaps(Collider2D other)
        {
            Vector2 h = HalfExtents;
            if (other is CircleCollider2D c)
            {
                Vector2 l = ToLocal(c.Center);
                Vector2 closest = new Vector2(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y));
                return (l - closest).sqrMagnitude <= c.WorldRadius * c.WorldRadius;
            }
            if (other is BoxCollider2D b)
                return !Separated(this, b) && !Separated(b, this);
            return false;
        }

        internal override Vector2 PushOut(CircleCollider2D circle)
        {
            Vector2 h = HalfExtents, l = ToLocal(circle.Center), push;
            float r = circle.WorldRadius;
            float px = h.x - Mathf.Abs(l.x), py = h.y - Mathf.Abs(l.y);
            if (px > 0f && py > 0f)
            {
                // The centre is inside: out through the nearest side.
                push = px < py ? new Vector2((l.x < 0f ? -1f : 1f) * (px + r), 0f) : new Vector2(0f, (l.y < 0f ? -1f : 1f) * (py + r));
            }
            else
            {
                Vector2 d = l - new Vector2(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y));
                float depth = r - d.magnitude;
                if (depth <= 0f) return Vector2.zero;
                push = d.normalized * depth;
            }
            return (Vector2)transform.right * push.x + (Vector2)transform.up * push.y;
        }

        static bool Separated(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2[] axes = { a.transform.right, a.transform.up };
            Vector2 ha = a.HalfExtents, hb = b.HalfExtents;
            Vector2 br = b.transform.right, bu = b.transform.up;
            Vector2 d = b.Center - a.Center;
            for (int i = 0; i < 2; i++)
            {
                float ra = i == 0 ? ha.x : ha.y;
                float rb = hb.x * Mathf.Abs(Vector2.Dot(br, axes[i])) + hb.y * Mathf.Abs(Vector2.Dot(bu, axes[i]));
                if (Mathf.Abs(Vector2.Dot(d, axes[i])) > ra + rb) return true;
            }
            return false;
        }

        internal override float RayDistance(Vector2 origin, Vector2 dir)
        {
            Vector2 o = ToLocal(origin);
            Vector2 d = new Vector2(Vector2.Dot(dir, transform.right), Vector2.Dot(dir, transform.up));
            Vector2 h = HalfExtents;
            float tMin = 0f, tMax = float.MaxValue;
            for (int i = 0; i < 2; i++)
            {
                float oi = i == 0 ? o.x : o.y, di = i == 0 ? d.x : d.y, hi = i == 0 ? h.x : h.y;
                if (Mathf.Abs(di) < 1e-8f)
                {
                    if (oi < -hi || oi > hi) return -1f;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                tMin = Mathf.Max(tMin, t1);
                tMax = Mathf.Min(tMax, t2);
                if (tMin > tMax) return -1f;
            }
            return tMin;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public Rigidbody2D rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = -5;
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() { contacts.Clear(); }

        static List<Collider2D> LiveColliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
                if (c.enabled) list.Add(c);
            return list;
        }

        /// <summary>Moves the bodies, then sends Enter, Stay and Exit messages for the pairs that touch.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                if (body.simulated) body.Step(dt);

            List<Collider2D> colliders = LiveColliders();
            KeepOut(colliders);
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || (ra != null && ra == rb)) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            foreach ((Collider2D, Collider2D) pair in now)
                Send(pair.Item1, pair.Item2, contacts.Contains(pair) ? "Stay" : "Enter");
            foreach ((Collider2D, Collider2D) pair in new List<(Collider2D, Collider2D)>(contacts))
                if (!now.Contains(pair) && pair.Item1 && pair.Item2) Send(pair.Item1, pair.Item2, "Exit");
            contacts.Clear();
            contacts.UnionWith(now);
        }

        /// <summary>
        /// A dynamic body's solid circles are pushed out of every solid collider of a kinematic or
        /// static body, as the engine's contacts hold a moving body back or push it along.
        /// </summary>
        static void KeepOut(List<Collider2D> colliders)
        {
            foreach (Collider2D a in colliders)
            {
                Rigidbody2D body = a.attachedRigidbody;
                if (a.isTrigger || !(a is CircleCollider2D circle) || body == null || !body.simulated || body.bodyType != RigidbodyType2D.Dynamic) continue;
                foreach (Collider2D b in colliders)
                {
                    Rigidbody2D other = b.attachedRigidbody;
                    if (b.isTrigger || (other != null && (other == body || other.bodyType == RigidbodyType2D.Dynamic))) continue;
                    body.position += b.PushOut(circle);
                }
            }
        }

        static void Send(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Deliver(a, "OnTrigger" + phase + "2D", b);
                Deliver(b, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Deliver(a, "OnCollision" + phase + "2D", new Collision2D { collider = b, otherCollider = a });
                Deliver(b, "OnCollision" + phase + "2D", new Collision2D { collider = a, otherCollider = b });
            }
        }

        static void Deliver(Collider2D self, string message, object arg)
        {
            if (!self || !self.gameObject.Live) return;
            self.gameObject.SendMessage(message, arg);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) body.gameObject.SendMessage(message, arg);
        }

        static bool InMask(Collider2D c, int layerMask) { return (layerMask & (1 << c.gameObject.layer)) != 0; }

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            foreach (Collider2D c in LiveColliders())
            {
                if (!InMask(c, layerMask)) continue;
                float t = c.RayDistance(origin, dir);
                if (t >= 0f && t <= distance)
                    hits.Add(new RaycastHit2D { collider = c, distance = t, point = origin + dir * t });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits.ToArray();
        }

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = RaycastAll(origin, direction, distance, layerMask);
            return hits.Length > 0 ? hits[0] : default(RaycastHit2D);
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(start, end - start, Vector2.Distance(start, end), layerMask);
        }

    }
}

namespace UnityEngine
{
    /// <summary>A 3D body: held as a reference only.</summary>
    public class Rigidbody : Component { }
}
