// Stand-in for the game engine's 2D physics (UnityEngine): bodies pulled by gravity and moved each
// fixed step, box colliders, landing on top of solid colliders that have no body, trigger enter
// calls and circle overlap queries.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's solver, Step resolves no side or ceiling contacts and no contacts between two
    /// bodies. A body moves by its velocity. Only while it is not rising does it get lifted onto
    /// the top of a solid collider that has no body and that it passed into, and then it loses its
    /// vertical speed.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        internal Vector2 force;

        public void AddForce(Vector2 f, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse) velocity += f / mass; else force += f;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        internal virtual Vector2 half => Vector2.zero;
        internal Vector2 center => (Vector2)transform.position + offset;
        internal float bottom => center.y - half.y;
        internal float top => center.y + half.y;
        internal bool OverlapsX(Collider2D o) => Mathf.Abs(center.x - o.center.x) < half.x + o.half.x;
        internal bool Overlaps(Collider2D o) => OverlapsX(o) && Mathf.Abs(center.y - o.center.y) < half.y + o.half.y;

        internal float Distance(Vector2 p)
        {
            float dx = System.Math.Max(Mathf.Abs(p.x - center.x) - half.x, 0), dy = System.Math.Max(Mathf.Abs(p.y - center.y) - half.y, 0);
            return (float)System.Math.Sqrt(dx * dx + dy * dy);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 half => size / 2;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        /// <summary>How far below a top a falling collider may have been and still land on it.</summary>
        public static float stepHeight = 0.5f;
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        static List<Collider2D> Colliders() => Engine.Components<Collider2D>().Where(c => c.enabled && !c.doomed).ToList();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => OverlapCircleAll(point, radius, layerMask).FirstOrDefault();

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1) =>
            Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Distance(point) <= radius).ToArray();

        internal static void Step(float dt)
        {
            List<Collider2D> colliders = Colliders();
            Dictionary<Collider2D, Rigidbody2D> bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
            List<Collider2D> ground = colliders.Where(c => !c.isTrigger && bodyOf[c] == null).ToList();
            foreach (Rigidbody2D body in Engine.Components<Rigidbody2D>().Where(b => !b.doomed).ToList())
            {
                body.velocity += gravity * body.gravityScale * dt + body.force / body.mass * dt;
                body.force = Vector2.zero;
                List<Collider2D> own = colliders.Where(c => !c.isTrigger && bodyOf[c] == body).ToList();
                Dictionary<Collider2D, float> before = own.ToDictionary(c => c, c => c.bottom);
                body.transform.position += (Vector3)(body.velocity * dt);
                if (body.velocity.y > 0) continue;
                foreach (Collider2D c in own)
                    foreach (Collider2D g in ground.Where(g => c.OverlapsX(g) && c.bottom < g.top && before[c] >= g.top - stepHeight))
                    {
                        body.transform.position += new Vector3(0, g.top - c.bottom);
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
            }
            // Only the start of a trigger overlap is reported here. Unlike Unity, this stub never
            // sends OnTriggerStay2D or OnTriggerExit2D.
            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            foreach (Collider2D a in colliders.Where(c => bodyOf[c] != null))
                foreach (Collider2D b in colliders.Where(b => bodyOf[b] != bodyOf[a] && (a.isTrigger || b.isTrigger) && a.Overlaps(b)))
                {
                    (int, int) key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);
                    if (now.Add(key) && !touching.Contains(key)) entered.Add((a, b));
                }
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        static void Send(Collider2D to, Collider2D other)
        {
            if (!to.doomed && !other.doomed)
                foreach (MonoBehaviour m in to.gameObject.GetComponents<MonoBehaviour>().ToList()) Engine.Call(m, "OnTriggerEnter2D", other);
        }
    }
}
