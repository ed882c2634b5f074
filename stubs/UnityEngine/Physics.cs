// Stand-in for the Unity engine: 2D physics (line casts against boxes, falling bodies), renderers and audio.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float fraction;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // the nearest active box on the mask's layers that the segment crosses
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            RaycastHit2D best = new RaycastHit2D { fraction = float.MaxValue };
            foreach (BoxCollider2D box in Scene.Live().Where(g => (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.components).OfType<BoxCollider2D>().Where(b => b.enabled))
            {
                // Only box colliders count, each taken as axis-aligned around its object's
                // position with no offset or rotation. Unity's casts hit every 2D collider shape.
                Vector3 c = box.transform.position, s = box.transform.lossyScale;
                float hx = Math.Abs(box.size.x * s.x) / 2, hy = Math.Abs(box.size.y * s.y) / 2;
                float t0 = 0, t1 = 1;
                if (Clip(start.x, end.x - start.x, c.x - hx, c.x + hx, ref t0, ref t1)
                    && Clip(start.y, end.y - start.y, c.y - hy, c.y + hy, ref t0, ref t1) && t0 < best.fraction)
                    best = new RaycastHit2D { collider = box, fraction = t0 };
            }
            return best;
        }

        private static bool Clip(float p, float d, float min, float max, ref float t0, ref float t1)
        {
            if (Math.Abs(d) < 1e-7f)
                return p >= min && p <= max;
            float a = (min - p) / d, b = (max - p) / d;
            t0 = Math.Max(t0, Math.Min(a, b));
            t1 = Math.Min(t1, Math.Max(a, b));
            return t0 <= t1;
        }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        public Vector2 velocity;
        public float angularVelocity;

        public void AddTorque(float torque)
        {
            // Unity applies torque over the physics step, scaled by the body's inertia. This stub
            // adds it straight to the angular velocity.
            angularVelocity += torque;
        }

        // falls under gravity and turns
        internal void Simulate(float dt)
        {
            velocity.y += Physics2D.gravity.y * gravityScale * dt;
            transform.position += (Vector3)velocity * dt;
            if (angularVelocity != 0)
                transform.eulerAngles = new Vector3(0, 0, transform.eulerAngles.z + angularVelocity * dt);
        }
    }

    public class MeshRenderer : Component
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying)
                Debug.Log((loop ? "Music: " : "Sound: ") + clip.name);
        }

        public void Stop()
        {
            if (isPlaying)
                Debug.Log("Music stopped: " + clip.name);
            isPlaying = false;
        }
    }
}
