// Stand-in for the Unity engine (UnityEngine): 2D boxes, raycasts and the trigger and collision
// messages sent when two boxes begin to overlap. Bodies are moved by the scripts, not by physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Vector3 min { get { return center - size * 0.5f; } }
        public Vector3 max { get { return center + size * 0.5f; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>The box at the object's position, scaled by the absolute local scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                var scale = new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
                return new Bounds
                {
                    center = transform.position + new Vector3(offset.x * scale.x, offset.y * scale.y),
                    size = new Vector3(size.x * scale.x, size.y * scale.y),
                };
            }
        }
    }

    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        public Vector2 addedForce { get; private set; }
        /// <summary>
        /// This only sums the force and never moves the body, unlike Unity, which applies it in the
        /// physics step.
        /// </summary>
        public void AddForce(Vector2 force) { addedForce += force; }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public Vector2 point;
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static BoxCollider2D[] Boxes()
        {
            return Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(b => b.enabled).ToArray();
        }

        /// <summary>The nearest box on a layer in the mask along the ray; a ray that starts inside a box
        /// hits it at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            direction.Normalize();
            var best = new RaycastHit2D { distance = float.MaxValue };
            foreach (BoxCollider2D box in Boxes().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                Bounds b = box.bounds;
                float enter = 0, exit = distance;
                if (!Slab(origin.x, direction.x, b.min.x, b.max.x, ref enter, ref exit)
                    || !Slab(origin.y, direction.y, b.min.y, b.max.y, ref enter, ref exit)
                    || enter >= best.distance) continue;
                best = new RaycastHit2D { collider = box, distance = enter, point = origin + direction * enter };
            }
            return best.collider == null ? default(RaycastHit2D) : best;
        }

        static bool Slab(float o, float d, float min, float max, ref float enter, ref float exit)
        {
            if (d == 0) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            enter = Mathf.Clamp(Mathf.Min(t1, t2), enter, float.MaxValue);
            exit = Mathf.Min(exit, System.Math.Max(t1, t2));
            return enter <= exit;
        }

        /// <summary>Sends OnTriggerEnter2D / OnCollisionEnter2D for each pair of boxes that began to
        /// overlap this frame, to each box's object and to its rigidbody's object.</summary>
        internal static void Step()
        {
            BoxCollider2D[] boxes = Boxes();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var began = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if ((ra == null && rb == null) || ra == rb) continue;
                    Bounds p = a.bounds, q = b.bounds;
                    if (p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y)
                    {
                        now.Add((a, b));
                        if (!contacts.Contains((a, b))) began.Add((a, b));
                    }
                }
            contacts = now;
            foreach (var (a, b) in began)
            {
                Bounds p = a.bounds, q = b.bounds;
                var point = new Vector2((System.Math.Max(p.min.x, q.min.x) + System.Math.Min(p.max.x, q.max.x)) / 2,
                    (System.Math.Max(p.min.y, q.min.y) + System.Math.Min(p.max.y, q.max.y)) / 2);
                Tell(a, b, point);
                Tell(b, a, point);
            }
        }

        static void Tell(BoxCollider2D self, BoxCollider2D other, Vector2 point)
        {
            bool trigger = self.isTrigger || other.isTrigger;
            object message = trigger ? (object)other : new Collision2D { collider = other, contacts = new[] { new ContactPoint2D { point = point } } };
            Rigidbody2D body = self.attachedRigidbody;
            foreach (GameObject g in new[] { self.gameObject, body?.gameObject }.Distinct())
                if (g != null && g.activeInHierarchy)
                    g.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", message);
        }
    }
}
