// Stand-in for Unity's 2D and 3D physics without a solver: colliders are boxes and circles at their
// transforms, Rigidbody2D velocity and angular velocity move bodies each frame (no gravity, no
// collisions), triggers send OnTriggerEnter2D/Exit2D when overlaps start or end (one side needs a
// Rigidbody2D, as in Unity), and raycasts from the camera are point tests along z.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        internal Vector3 Center { get { return transform.TransformPoint(offset); } }

        internal virtual Vector2 Extents { get { return Vector2.zero; } }
        internal virtual float Radius { get { return -1f; } }

        internal bool Contains(Vector2 point)
        {
            Vector2 d = point - (Vector2)Center;
            if (Radius >= 0) return d.magnitude <= Radius;
            return Math.Abs(d.x) <= Extents.x && Math.Abs(d.y) <= Extents.y;
        }

        internal bool OverlapsCircle(Vector2 point, float radius)
        {
            Vector2 c = Center;
            if (Radius >= 0) return Vector2.Distance(c, point) < Radius + radius;
            Vector2 closest = new Vector2(Mathf.Clamp(point.x, c.x - Extents.x, c.x + Extents.x), Mathf.Clamp(point.y, c.y - Extents.y, c.y + Extents.y));
            return Vector2.Distance(closest, point) < radius;
        }

        internal bool Overlaps(Collider2D other)
        {
            if (other.Radius >= 0) return OverlapsCircle(other.Center, other.Radius);
            if (Radius >= 0) return other.OverlapsCircle(Center, Radius);
            Vector2 d = (Vector2)Center - (Vector2)other.Center;
            return Math.Abs(d.x) < Extents.x + other.Extents.x && Math.Abs(d.y) < Extents.y + other.Extents.y;
        }

        internal bool Usable { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.LossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override float Radius
        {
            get
            {
                Vector3 s = transform.LossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;

        // A force acts on the body's mass of 1 over one fixed step of 0.02 s, as ForceMode2D.Force does.
        public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public static class Physics2D
    {
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<T> Colliders<T>() where T : Behaviour
        {
            List<T> list = new List<T>();
            foreach (GameObject go in Host.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T t && t.enabled && !t.destroyed) list.Add(t);
                }
            }
            return list;
        }

        // The ray goes along z from the camera, so the hit is the nearest collider under its origin.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Collider2D best = null;
            foreach (Collider2D c in Colliders<Collider2D>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Contains(origin)) continue;
                if (best == null || c.Center.z < best.Center.z) best = c;
            }
            return new RaycastHit2D { collider = best };
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (Collider2D c in Colliders<Collider2D>())
            {
                if (c.gameObject.layer != 2 && c.OverlapsCircle(point, radius)) found.Add(c);
            }
            return found.ToArray();
        }

        internal static void Step(float deltaTime)
        {
            foreach (GameObject go in Host.LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                Rigidbody2D body = go.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                Transform t = go.transform;
                t.position = t.position + (Vector3)(body.velocity * deltaTime);
                if (body.angularVelocity != 0) t.rotation = Quaternion.AngleAxis(body.angularVelocity * deltaTime, Vector3.forward) * t.rotation;
            }

            List<Collider2D> all = Colliders<Collider2D>();
            Rigidbody2D[] bodies = all.ConvertAll(c => c.attachedRigidbody).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    Rigidbody2D ra = bodies[i], rb = bodies[j];
                    if ((!a.isTrigger && !b.isTrigger) || (ra == null && rb == null) || ra == rb) continue;
                    if (a.Overlaps(b)) now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now)
            {
                if (!touching.Contains((a, b))) Notify(a, b, "OnTriggerEnter2D");
            }
            // An exit is sent only while both colliders are still usable, so disabling,
            // deactivating or destroying one sends no OnTriggerExit2D. Unity's default 2D settings
            // do send exit callbacks on disable.
            foreach ((Collider2D a, Collider2D b) in touching)
            {
                if (!now.Contains((a, b)) && a.Usable && b.Usable) Notify(a, b, "OnTriggerExit2D");
            }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Notify(Collider2D a, Collider2D b, string message)
        {
            Deliver(a, b, message);
            Deliver(b, a, message);
        }

        // The collider's object hears it, and so does its rigidbody's object when that is another one.
        static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (!self.Usable || !other.Usable) return;
            Host.SendToObject(self.gameObject, message, other);
            Rigidbody2D body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) Host.SendToObject(body.gameObject, message, other);
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Only BoxCollider is tested. The ray's direction and maxDistance are not read, the box's
        /// rotation is ignored, and each hit is taken as the box's near z face. Unity casts along
        /// ray.direction up to maxDistance against every Collider type.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            BoxCollider best = null;
            float bestZ = float.MaxValue;
            foreach (GameObject go in Host.LiveObjects())
            {
                if (!go.activeInHierarchy || go.layer == 2) continue;
                foreach (Component c in go.components)
                {
                    if (!(c is BoxCollider box) || !box.enabled || box.destroyed) continue;
                    Vector3 center = box.transform.TransformPoint(box.center);
                    Vector3 half = Vector3.Scale(box.size, box.transform.LossyScale) / 2;
                    if (Math.Abs(ray.origin.x - center.x) > Math.Abs(half.x) || Math.Abs(ray.origin.y - center.y) > Math.Abs(half.y)) continue;
                    float z = center.z - Math.Abs(half.z);
                    if (z < bestZ)
                    {
                        best = box;
                        bestZ = z;
                    }
                }
            }
            hitInfo = new RaycastHit { collider = best };
            return best != null;
        }
    }
}
