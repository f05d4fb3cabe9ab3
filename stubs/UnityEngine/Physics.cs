// Stand-in for the Unity engine (not Unity's code): 2D physics with circle colliders only.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
        public bool isTrigger;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        internal static List<(Collider2D, Collider2D)> touching = new List<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders() => Engine.Active<Collider2D>().ToList();

        static void Send(Collider2D receiver, Collider2D other, string message)
        {
            if (receiver.destroyed || !receiver.gameObject.activeInHierarchy) return;
            foreach (var b in receiver.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, message, other);
        }

        /// <summary>
        /// Trigger messages for every two overlapping colliders of which one is a trigger, to the
        /// behaviours of both objects, enabled or not.
        /// </summary>
        internal static void Simulate()
        {
            var colliders = Colliders();
            var now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Overlap alone raises the trigger messages here, while Unity also needs a
                    // Rigidbody2D on one of the two objects.
                    if ((a.isTrigger || b.isTrigger) && Vector2.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var (a, b) in touching.Except(now).ToList())
            {
                Send(a, b, "OnTriggerExit2D");
                Send(b, a, "OnTriggerExit2D");
            }
            foreach (var (a, b) in now)
            {
                string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a, b, message);
                Send(b, a, message);
            }
            touching = now;
        }

        /// <summary>The nearest collider on a layer in the mask that the ray crosses, skipping those that hold the origin.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            Vector2 d = direction.normalized;
            var best = new RaycastHit2D { distance = distance };
            foreach (var c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector2 m = origin - (Vector2)c.transform.position;
                float b = m.x * d.x + m.y * d.y, rest = m.x * m.x + m.y * m.y - c.radius * c.radius;
                // A collider that holds the origin is skipped here, where Unity by default reports
                // it at distance zero.
                if (rest < 0 || b * b - rest < 0) continue;
                float t = -b - System.MathF.Sqrt(b * b - rest);
                if (t >= 0 && t <= best.distance) best = new RaycastHit2D { collider = c, distance = t };
            }
            return best;
        }
    }
}
