// Stand-in for the Unity engine: plain 2-D physics. Bodies move by velocity and MovePosition;
// overlaps raise trigger and collision messages; there is no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct ContactFilter2D { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;
        [NonSerialized] internal Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 position) { target = position; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Force mode adds the force times the fixed step with no mass, as if every body
            // weighed one unit, and Impulse adds the force to velocity as it is; Unity divides
            // both by the body's mass.
            velocity += mode == ForceMode2D.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>(true);

        internal Vector2 Center => transform.position + transform.rotation * Vector3.Scale(transform.lossyScale, offset);

        internal bool Active => enabled && gameObject.activeInHierarchy && (attachedRigidbody?.simulated ?? true);

        internal virtual Vector2 Extents => Vector2.zero;
        internal virtual float Radius => 0;

        /// <summary>
        /// Boxes are taken as axis-aligned, circles as circles.
        /// </summary>
        internal bool Overlaps(Vector2 center, float radius, Vector2 extents)
        {
            Vector2 c = Center, e = Extents;
            if (Radius > 0 && radius > 0) return Vector2.Distance(c, center) <= Radius + radius;
            if (Radius > 0) return BoxCircle(center, extents, c, Radius);
            if (radius > 0) return BoxCircle(c, e, center, radius);
            return Mathf.Abs(c.x - center.x) <= e.x + extents.x && Mathf.Abs(c.y - center.y) <= e.y + extents.y;
        }

        internal bool Overlaps(Collider2D other) => Overlaps(other.Center, other.Radius, other.Extents);

        static bool BoxCircle(Vector2 box, Vector2 extents, Vector2 circle, float radius)
        {
            Vector2 nearest = new Vector2(Mathf.Clamp(circle.x, box.x - extents.x, box.x + extents.x), Mathf.Clamp(circle.y, box.y - extents.y, box.y + extents.y));
            return Vector2.Distance(nearest, circle) <= radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Extents
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders() => Engine.world.ToArray().Where(go => go && go.activeInHierarchy)
            .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.Active);

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.world.ToArray().SelectMany(go => go.components.OfType<Rigidbody2D>()).ToArray())
            {
                if (!body.simulated || !body.gameObject.activeInHierarchy) continue;
                body.position = body.target ?? body.position + body.velocity * dt;
                body.target = null;
            }

            Collider2D[] all = Colliders().ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> stays = new List<(Collider2D, Collider2D)>();
            Rigidbody2D[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    if ((bodies[i] is null && bodies[j] is null) || bodies[i] == bodies[j] || !all[i].Overlaps(all[j])) continue;
                    // Trigger pairs only ever get enter and exit messages in this stub, never
                    // OnTriggerStay2D. Solid pairs only get OnCollisionStay2D each step, never
                    // OnCollisionEnter2D or OnCollisionExit2D, which Unity also sends.
                    if (all[i].isTrigger || all[j].isTrigger) now.Add((all[i], all[j]));
                    else stays.Add((all[i], all[j]));
                }
            }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = now;
            foreach ((Collider2D a, Collider2D b) in now.Where(p => !before.Contains(p)).ToArray())
            {
                Send(a, "OnTriggerEnter2D", b);
                Send(b, "OnTriggerEnter2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in before.Where(p => !now.Contains(p)).ToArray())
            {
                Send(a, "OnTriggerExit2D", b);
                Send(b, "OnTriggerExit2D", a);
            }
            foreach ((Collider2D a, Collider2D b) in stays)
            {
                Send(a, "OnCollisionStay2D", new Collision2D { collider = b });
                Send(b, "OnCollisionStay2D", new Collision2D { collider = a });
            }
        }

        /// <summary>
        /// A collider turned off or deactivated leaves its contacts at once; the other side hears of it.
        /// </summary>
        internal static void Forget(Collider2D c)
        {
            foreach ((Collider2D a, Collider2D b) in touching.Where(p => p.Item1 == c || p.Item2 == c).ToArray())
            {
                touching.Remove((a, b));
                Send(a == c ? b : a, "OnTriggerExit2D", c);
            }
        }

        static void Send(Collider2D to, string message, object other)
        {
            if (!to || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(mb, message, other);
            }
        }

        static Collider2D[] Overlap(Vector2 point, float radius, int layerMask) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius, Vector2.zero)).ToArray();

        /// <summary>
        /// Only the zero-distance cast is needed: every collider in the circle.
        /// </summary>
        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) =>
            Overlap(origin, radius, layerMask).Select(c => new RaycastHit2D { collider = c, point = c.Center }).ToArray();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) => Overlap(point, radius, layerMask);

        /// <summary>
        /// The collider under the ray's point, looking along z.
        /// </summary>
        public static RaycastHit2D GetRayIntersection(Ray ray) =>
            new RaycastHit2D { collider = Overlap(ray.origin, 0.01f, ~0).LastOrDefault(), point = ray.origin };
    }
}
