// Stand-in for the Unity engine's Rigidbody and Collider: straight-line motion and box overlaps,
// stepped by PlayerLoop.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public float mass = 1;
        internal Vector3 force;

        public void AddForce(Vector3 f)
        {
            force += f;
        }

        internal void Step(float dt)
        {
            velocity += force / mass * dt;
            velocity -= velocity * (drag * dt);
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;
        internal HashSet<Collider> touching = new HashSet<Collider>();

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position;
            return Math.Abs(d.x) * 2 <= size.x + other.size.x
                && Math.Abs(d.y) * 2 <= size.y + other.size.y
                && Math.Abs(d.z) * 2 <= size.z + other.size.z;
        }

        internal override Component CopyTo(GameObject owner)
        {
            Collider copy = (Collider)base.CopyTo(owner);
            copy.touching = new HashSet<Collider>();
            return copy;
        }
    }
}
