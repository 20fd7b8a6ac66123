// Stand-in for the Unity engine's 2D physics: Rigidbody2D, Collider2D (circle, box, polygon),
// Collision2D and Physics2D. Not Unity's physics engine: a plain step with gravity, overlap tests,
// trigger and collision messages, and bodies that stop on static colliders (see DESIGN.md).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1f;
        public float mass = 1f;

        /// <summary>A kinematic body takes no force.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (!isKinematic) velocity += mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.fixedDeltaTime;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }
    }

    public class CircleCollider2D : Collider2D { public float radius = 0.5f; }
    public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
    /// <summary>Tested as the box of its sprite, whose size the host gives.</summary>
    public class PolygonCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        const float Skin = 0.05f;
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        internal static void Clear() => touching.Clear();

        internal static void Step(float dt)
        {
            var bodies = EngineLoop.FindAll<Rigidbody2D>().ToList();
            var colliders = EngineLoop.FindAll<Collider2D>().Where(c => c.enabled).Select(c => (c, rb: c.attachedRigidbody)).ToList();
            var solidStatic = colliders.Where(x => x.rb == null && !x.c.isTrigger).Select(x => x.c).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var stopped = new List<Rigidbody2D>();

            foreach (var body in bodies)
            {
                var before = body.transform.position;
                if (!body.isKinematic) body.velocity += gravity * body.gravityScale * dt;
                bool moved = body.velocity.x != 0 || body.velocity.y != 0;
                if (moved) body.transform.position = before + (Vector3)(body.velocity * dt);
                if (body.isKinematic) continue;
                bool blocked = false;
                foreach (var (c, _) in colliders.Where(x => x.rb == body && !x.c.isTrigger))
                    foreach (var wall in solidStatic)
                    {
                        var key = Key(c, wall);
                        // A blocked body goes back to its whole previous position and later loses
                        // all velocity, so it neither slides along the wall nor bounces, unlike
                        // Unity, which resolves the contact and lets bodies slide.
                        if (moved && Overlap(c, wall)) { now.Add(key); blocked = true; }
                        // A body resting against a wall stays in contact while within the skin.
                        else if (touching.Contains(key) && Overlap(c, wall, Skin)) now.Add(key);
                    }
                if (blocked)
                {
                    body.transform.position = before;
                    stopped.Add(body);
                }
            }

            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, ra) = colliders[i];
                    var (b, rb) = colliders[j];
                    if ((ra == null && rb == null) || ra == rb) continue;
                    if (Overlap(a, b)) now.Add(Key(a, b));
                }

            var entered = now.Where(p => !touching.Contains(p)).ToList();
            var exited = touching.Where(p => !now.Contains(p) && Object.Alive(p.Item1) && Object.Alive(p.Item2)).ToList();
            touching = now;
            // Only Enter and Exit messages are sent in this stub; Unity also sends a Stay message
            // on every step while a pair keeps touching.
            foreach (var (a, b) in entered) Tell(a, b, "Enter");
            // The Enter handlers read the impact speed; only then does the blocked body stop.
            foreach (var body in stopped) body.velocity = Vector2.zero;
            foreach (var (a, b) in exited) Tell(a, b, "Exit");
        }

        static (Collider2D, Collider2D) Key(Collider2D a, Collider2D b) => a.id < b.id ? (a, b) : (b, a);

        static void Tell(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                EngineLoop.SendMessage(a.gameObject, "OnTrigger" + phase + "2D", b);
                EngineLoop.SendMessage(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                EngineLoop.SendMessage(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = b });
                EngineLoop.SendMessage(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { collider = a });
            }
        }

        // Axis-aligned shapes scaled by the collider's own transform, each grown by the margin.
        static bool Overlap(Collider2D a, Collider2D b, float margin = 0)
        {
            if (a is CircleCollider2D && !(b is CircleCollider2D)) return Overlap(b, a, margin);
            Vector2 pa = a.transform.position, pb = b.transform.position;
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
                return Vector2.Distance(pa, pb) < Radius(ca) + Radius(cb) + margin;
            var ha = Half(a);
            if (b is CircleCollider2D circle)
            {
                var nearest = new Vector2(Mathf.Clamp(pb.x, pa.x - ha.x, pa.x + ha.x), Mathf.Clamp(pb.y, pa.y - ha.y, pa.y + ha.y));
                return Vector2.Distance(nearest, pb) < Radius(circle) + margin;
            }
            var hb = Half(b);
            return Mathf.Abs(pa.x - pb.x) < ha.x + hb.x + margin && Mathf.Abs(pa.y - pb.y) < ha.y + hb.y + margin;
        }

        static float Radius(CircleCollider2D c)
            => c.radius * System.Math.Max(Mathf.Abs(c.transform.localScale.x), Mathf.Abs(c.transform.localScale.y));

        static Vector2 Half(Collider2D c)
        {
            var size = c is BoxCollider2D box ? box.size : ((PolygonCollider2D)c).size;
            var s = c.transform.localScale;
            return new Vector2(size.x * Mathf.Abs(s.x) / 2, size.y * Mathf.Abs(s.y) / 2);
        }
    }
}
