// Stand-in for Unity's 2D physics (Rigidbody2D, Collider2D, BoxCollider2D, Collision2D, Physics2D,
// RaycastHit2D): axis-aligned boxes, gravity, blocked steps, contact messages and raycasts, by the
// rules of ../shared/STANDIN.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;

        public bool isKinematic
        {
            get => bodyType == RigidbodyType2D.Kinematic;
            set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic;
        }

        /// <summary>An impulse on a mass of 1.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual Vector2 Size => Vector2.zero;
        internal bool Active => enabled && !Gone && gameObject.activeInHierarchy;

        /// <summary>The box this collider covers with its object at position.</summary>
        internal Box At(Vector3 position)
        {
            // Collider offset and rotation are ignored here, unlike Unity's BoxCollider2D.
            var scale = transform.lossyScale;
            float w = Size.x * Math.Abs(scale.x) / 2, h = Size.y * Math.Abs(scale.y) / 2;
            return new Box { x0 = position.x - w, x1 = position.x + w, y0 = position.y - h, y1 = position.y + h };
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    internal struct Box
    {
        public float x0, x1, y0, y1;
        public bool Overlaps(Box o) => x0 < o.x1 && x1 > o.x0 && y0 < o.y1 && y1 > o.y0;
        public float Distance(Box o)
        {
            float dx = Math.Max(0, Math.Max(x0 - o.x1, o.x0 - x1)), dy = Math.Max(0, Math.Max(y0 - o.y1, o.y0 - y1));
            return MathF.Sqrt(dx * dx + dy * dy);
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public float distance;
    }

    public static class Physics2D
    {
        internal static readonly Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        /// <summary>
        /// Triggers are left out, so raycasts never hit them here, while Unity's raycasts hit
        /// triggers by default. A layerMask of -1 also takes in every layer, whereas Unity's
        /// default skips Ignore Raycast.
        /// </summary>
        static IEnumerable<Collider2D> Solids(int layerMask = -1) =>
            Engine.components.OfType<Collider2D>().Where(c => c.Active && !c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0);

        /// <summary>The nearest solid collider on the ray; one that holds the origin is hit at distance 0.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            var d = direction.normalized;
            var hit = new RaycastHit2D();
            foreach (var c in Solids(layerMask))
            {
                var box = c.At(c.transform.position);
                float near = 0, far = float.PositiveInfinity;
                if (!Slab(origin.x, d.x, box.x0, box.x1, ref near, ref far) || !Slab(origin.y, d.y, box.y0, box.y1, ref near, ref far)) continue;
                if (near <= distance && (hit.collider == null || near < hit.distance))
                {
                    hit = new RaycastHit2D { collider = c, distance = near, point = origin + d * near };
                }
            }
            return hit;
        }

        static bool Slab(float origin, float d, float low, float high, ref float near, ref float far)
        {
            if (d == 0) return origin >= low && origin <= high;
            float t0 = (low - origin) / d, t1 = (high - origin) / d;
            near = Math.Max(near, Math.Min(t0, t1));
            far = Math.Min(far, Math.Max(t0, t1));
            return near <= far;
        }

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1) =>
            Raycast(start, end - start, (end - start).magnitude, layerMask);

        /// <summary>Gravity on dynamic bodies, then a step in x and one in y by velocity.</summary>
        internal static void Simulate()
        {
            foreach (var body in Engine.components.OfType<Rigidbody2D>().Where(b => !b.Gone && b.gameObject.activeInHierarchy).ToList())
            {
                if (body.bodyType == RigidbodyType2D.Static) continue;
                if (body.bodyType == RigidbodyType2D.Dynamic) body.velocity.y -= 9.81f * Time.deltaTime;
                Step(body, false);
                Step(body, true);
            }
        }

        /// <summary>
        /// A dynamic body's step into a solid it did not already overlap is undone and that speed
        /// lost; a stopped fall also stops it sliding. Steps are taken in double so that speeds
        /// such as 3.75 move by exact sixtieths.
        /// </summary>
        static void Step(Rigidbody2D body, bool vertical)
        {
            float v = vertical ? body.velocity.y : body.velocity.x;
            if (v == 0) return;
            Vector3 from = body.transform.position, to = from;
            // A step moves by a sixtieth of the velocity whatever Time.deltaTime is, while gravity
            // above uses Time.deltaTime. Unity moves bodies by velocity times its fixed time step.
            if (vertical) to.y = (float)(from.y + v / 60.0);
            else to.x = (float)(from.x + v / 60.0);
            var own = body.GetComponent<Collider2D>();
            if (body.bodyType == RigidbodyType2D.Dynamic && own != null && own.Active && !own.isTrigger)
            {
                Box before = own.At(from), after = own.At(to);
                var others = Solids().Where(c => c.gameObject != body.gameObject).Select(c => c.At(c.transform.position));
                if (others.Any(box => after.Overlaps(box) && !before.Overlaps(box)))
                {
                    if (!vertical) body.velocity.x = 0;
                    else
                    {
                        body.velocity.y = 0;
                        if (v < 0) body.velocity.x = 0;
                    }
                    return;
                }
            }
            body.transform.position = to;
        }

        /// <summary>Sends the enter and exit messages of the pairs that began or stopped touching.</summary>
        internal static void Contacts()
        {
            var colliders = Engine.components.OfType<Collider2D>().Where(c => c.Active).ToList();
            var boxes = colliders.Select(c => c.At(c.transform.position)).ToList();
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? !boxes[i].Overlaps(boxes[j]) : boxes[i].Distance(boxes[j]) > 0.01f) continue;
                    now[(a, b)] = trigger;
                    if (contacts.TryGetValue((a, b), out var was) && was == trigger) continue;
                    if (trigger)
                    {
                        Send(a, "OnTriggerEnter2D", b);
                        Send(b, "OnTriggerEnter2D", a);
                    }
                    else
                    {
                        Send(a, "OnCollisionEnter2D", new Collision2D { collider = b });
                        Send(b, "OnCollisionEnter2D", new Collision2D { collider = a });
                    }
                }
            }
            // Only trigger pairs get exit messages here. Unlike Unity, no OnCollisionExit2D and no
            // Stay messages are ever sent.
            foreach (var pair in contacts)
            {
                if (!pair.Value || now.TryGetValue(pair.Key, out var trigger) && trigger) continue;
                Send(pair.Key.Item1, "OnTriggerExit2D", pair.Key.Item2);
                Send(pair.Key.Item2, "OnTriggerExit2D", pair.Key.Item1);
            }
            contacts.Clear();
            foreach (var pair in now) contacts[pair.Key] = pair.Value;
        }

        static void Send(Collider2D to, string message, object arg)
        {
            if (to.Gone || !to.gameObject.activeInHierarchy) return;
            foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Call(behaviour, message, arg);
        }
    }
}
