// Stand-in for the Unity engine's physics: a non-kinematic Rigidbody moves by its velocity and takes
// AddForce as an acceleration (no gravity of its own); boxes and spheres are tested as axis-aligned
// boxes, and OnTriggerEnter goes to both objects when a body's collider starts to overlap another.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Acceleration exists here, while Unity also has Force, Impulse and VelocityChange.
    /// </summary>
    public enum ForceMode { Acceleration }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        Vector3 acceleration;

        public void AddForce(Vector3 force, ForceMode mode) => acceleration = acceleration + force;

        internal void Step(float dt)
        {
            if (!isKinematic)
            {
                velocity = velocity + acceleration * dt;
                transform.position = transform.position + velocity * dt;
            }
            acceleration = Vector3.zero;
        }
    }

    public abstract class Collider : Component
    {
        public Vector3 center;
        internal abstract Vector3 halfSize { get; }
        internal Vector3 worldCenter => transform.localToWorldMatrix.MultiplyPoint3x4(center);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 halfSize
        {
            get { Vector3 s = transform.lossyScale; return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f; }
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 halfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                return new Vector3(r, r, r);
            }
        }
    }

    internal static class Physics
    {
        /// <summary>
        /// Only entering is tracked: no OnTriggerStay or OnTriggerExit is sent, unlike Unity, which
        /// sends both.
        /// </summary>
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Step()
        {
            var live = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            List<Rigidbody> bodies = live.SelectMany(o => o.components.OfType<Rigidbody>()).ToList();
            foreach (Rigidbody body in bodies) body.Step(Time.fixedDeltaTime);
            var moving = new HashSet<GameObject>(bodies.Select(body => body.gameObject));
            List<Collider> colliders = live.SelectMany(o => o.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Any pair that includes a body counts, since colliders here have no isTrigger
                    // flag. Unity sends trigger messages only when one of the two colliders is a
                    // trigger.
                    if (a.gameObject == b.gameObject || (!moving.Contains(a.gameObject) && !moving.Contains(b.gameObject))) continue;
                    if (!Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;
            foreach ((Collider a, Collider b) in entered)
            {
                Send(a, b);
                Send(b, a);
            }
        }

        static void Send(Collider to, Collider other)
        {
            if (to == null || !to.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour mb in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, "OnTriggerEnter", other);
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.worldCenter - b.worldCenter, h = a.halfSize + b.halfSize;
            return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
        }
    }
}
