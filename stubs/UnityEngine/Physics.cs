// Stand-in for the Unity engine: 2D physics as the game's scripts use it. Colliders are boxes
// centred on their object; bodies move by their velocity; there is no collision response.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        /// <summary>The box's width and height, set by the host.</summary>
        public Vector2 size = new Vector2(1, 1);

        public Bounds bounds { get { return new Bounds(transform.position, size); } }
    }

    public static class Physics2D
    {
        /// <summary>The pairs, with at least one trigger, that overlapped at the last step.</summary>
        internal static HashSet<(Collider2D, Collider2D)> gTouching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The nearest collider that the ray enters within the distance, skipping those
        /// that hold the origin; an empty hit when there is none.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D best = new RaycastHit2D();
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Host.Active<Collider2D>())
            {
                Vector2 min = (Vector2)c.bounds.center - c.size / 2, max = (Vector2)c.bounds.center + c.size / 2;
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y)
                    continue;
                float near = 0, far = distance;
                if (Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
                    && (best.collider == null || near < best.distance))
                {
                    best.collider = c;
                    best.distance = near;
                }
            }
            return best;
        }

        /// <summary>Narrows the ray's span [near, far] to where it lies between min and max on one axis.</summary>
        private static bool Slab(float origin, float d, float min, float max, ref float near, ref float far)
        {
            if (MathF.Abs(d) < 1e-7f)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / d, t2 = (max - origin) / d;
            near = MathF.Max(near, MathF.Min(t1, t2));
            far = MathF.Min(far, MathF.Max(t1, t2));
            return near <= far;
        }

        /// <summary>One physics step: bodies move, then overlaps that begin or end send trigger messages.</summary>
        internal static void Step()
        {
            Time.fixedTime += Host.STEP;
            foreach (Rigidbody2D body in Host.Active<Rigidbody2D>())
                body.position += body.velocity * Host.STEP;

            List<Collider2D> colliders = Host.Active<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector3 gap = a.bounds.center - b.bounds.center;
                    if ((a.isTrigger || b.isTrigger) && MathF.Abs(gap.x) < (a.size.x + b.size.x) / 2 && MathF.Abs(gap.y) < (a.size.y + b.size.y) / 2)
                        touching.Add((a, b));
                }
            foreach ((Collider2D a, Collider2D b) in touching)
                if (!gTouching.Contains((a, b)))
                    Trigger("OnTriggerEnter2D", a, b);
            foreach ((Collider2D a, Collider2D b) in gTouching)
                if (!touching.Contains((a, b)))
                    Trigger("OnTriggerExit2D", a, b);
            gTouching = touching;
        }

        private static void Trigger(string message, Collider2D a, Collider2D b)
        {
            Host.SendAll(message, a.gameObject.scripts, b);
            Host.SendAll(message, b.gameObject.scripts, a);
        }
    }
}
