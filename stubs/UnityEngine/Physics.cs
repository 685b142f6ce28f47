// Stand-in for the Unity engine's physics, not the engine's code: unrotated boxes, gravity and
// forces, landing on top of solid boxes, and the trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        /// <summary>
        /// Moves each body by its velocity after gravity and forces, then checks its box against the
        /// others: a body whose bottom was at or above a solid box's top is set back on it, and a
        /// new overlap sends its message to both objects once, until they part.
        /// </summary>
        internal static void Step(float deltaTime)
        {
            List<BoxCollider> boxes = GameObject.Active<BoxCollider>();
            foreach (Rigidbody body in GameObject.Active<Rigidbody>())
            {
                BoxCollider box = body.GetComponent<BoxCollider>();
                body.velocity += (gravity + body.force * (1 / body.mass)) * deltaTime;
                body.force = Vector3.zero;
                float bottom = box.min.y;
                body.transform.position += body.velocity * deltaTime;
                foreach (BoxCollider other in boxes)
                {
                    if (other.gameObject == body.gameObject || !other.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    if (!Overlap(box, other))
                    {
                        contacts.Remove((box, other));
                        continue;
                    }
                    if (!box.isTrigger && !other.isTrigger && bottom >= other.max.y - 0.001f)
                    {
                        body.transform.position += new Vector3(0, other.max.y - box.min.y, 0);
                        body.velocity.y = Math.Max(body.velocity.y, 0);
                    }
                    if (!contacts.Add((box, other)))
                    {
                        continue;
                    }
                    if (box.isTrigger || other.isTrigger)
                    {
                        body.gameObject.SendMessage("OnTriggerEnter", other);
                        other.gameObject.SendMessage("OnTriggerEnter", box);
                    }
                    else
                    {
                        body.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject });
                        other.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = body.gameObject });
                    }
                }
            }
        }
        static bool Overlap(BoxCollider a, BoxCollider b) => a.min.x < b.max.x && a.max.x > b.min.x && a.min.y < b.max.y && a.max.y > b.min.y && a.min.z < b.max.z && a.max.z > b.min.z;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float mass = 1;
        internal Vector3 force;
        /// <summary>
        /// The force acts over the next physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => this.force += force;
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box sized by the object's lossy scale.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal Vector3 min => transform.position + Vector3.Scale(transform.lossyScale, center - size * 0.5f);
        internal Vector3 max => transform.position + Vector3.Scale(transform.lossyScale, center + size * 0.5f);
    }

    public class Collision
    {
        public GameObject gameObject;
    }
}
