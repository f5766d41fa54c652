// Stand-in for Unity's 2D physics (UnityEngine): plain circles. A body moves by its velocity and linear
// drag slows it until it sleeps; a trigger that a collider with a body enters hears of it once; two solid
// circles that start to touch get one contact, and two bodies swap velocities. No walls, no rotation.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        public bool IsSleeping() => velocity.magnitude == 0;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal;
    }

    public class Collision2D
    {
        public Collider2D collider;
        public ContactPoint2D[] contacts;
    }

    public static class Physics2D
    {
        const float SleepSpeed = 0.1f;
        static readonly HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly HashSet<(Collider2D, Collider2D)> _ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D a, Collider2D b)
        {
            _ignored.Add((a, b));
            _ignored.Add((b, a));
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType(typeof(Rigidbody2D)))
            {
                body.transform.position += (Vector3)(body.velocity * dt);
                body.velocity *= Mathf.Max(0, 1 - body.drag * dt);
                if (body.velocity.magnitude < SleepSpeed) body.velocity = Vector2.zero;
            }
            var colliders = (CircleCollider2D[])Object.FindObjectsOfType(typeof(CircleCollider2D));
            for (var i = 0; i < colliders.Length; i++)
                for (var j = i + 1; j < colliders.Length; j++) Touch(colliders[i], colliders[j]);
        }

        static void Touch(CircleCollider2D a, CircleCollider2D b)
        {
            var bodyA = a.GetComponent<Rigidbody2D>();
            var bodyB = b.GetComponent<Rigidbody2D>();
            if (bodyA == null && bodyB == null) return;
            Vector2 d = b.transform.position - a.transform.position;
            if (d.magnitude >= Radius(a) + Radius(b))
            {
                _touching.Remove((a, b));
                return;
            }
            if (!_touching.Add((a, b)) || _ignored.Contains((a, b))) return;
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTriggerEnter2D", b);
                Send(b, "OnTriggerEnter2D", a);
                return;
            }
            if (bodyA != null && bodyB != null) (bodyA.velocity, bodyB.velocity) = (bodyB.velocity, bodyA.velocity);
            var n = d.normalized;
            var point = (Vector2)a.transform.position + n * Radius(a);
            Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, contacts = new[] { new ContactPoint2D { point = point, normal = -n } } });
            Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, contacts = new[] { new ContactPoint2D { point = point, normal = n } } });
        }

        /// <summary>
        /// Uses only the local x scale. Unity scales a circle's radius by the larger of its world x
        /// and y scales.
        /// </summary>
        static float Radius(CircleCollider2D c) => c.radius * c.transform.localScale.x;

        static void Send(Collider2D target, string message, object arg)
        {
            foreach (var b in target.gameObject.components.ToArray())
                if (b is MonoBehaviour) Host.Call(b, message, arg);
        }
    }
}
