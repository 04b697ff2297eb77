/*
 * Stand-in for the engine's physics, plain and small: bodies take forces, drag and gravity, rest on
 * the pitch at y = 0, and overlapping spheres get OnCollisionEnter/Stay/Exit. No bounce, friction or
 * overlap resolution.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass = 1;
        public float drag;
        public bool useGravity = true;
        public Vector3 velocity;
        internal Vector3 force;

        // A force over the next fixed step.
        public void AddForce(Vector3 force) { this.force += force; }
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        private const float Gravity = -9.81f;

        internal static readonly HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();

        private static List<SphereCollider> Colliders()
        {
            return Object.FindObjectsOfType<SphereCollider>().ToList();
        }

        // The nearest collider on the ray within the distance, skipping one that the ray starts inside.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d.sqrMagnitude == 0) return false;
            float nearest = maxDistance;
            // Tests only SphereColliders, whereas Unity's Raycast hits colliders of every shape.
            foreach (SphereCollider sphere in Colliders())
            {
                Vector3 fromCentre = origin - sphere.transform.position;
                float c = fromCentre.sqrMagnitude - sphere.radius * sphere.radius;
                if (c <= 0) continue;
                float b = Vector3.Dot(fromCentre, d);
                float discriminant = b * b - c;
                if (discriminant < 0) continue;
                float distance = -b - Mathf.Sqrt(discriminant);
                if (distance >= 0 && distance <= nearest)
                {
                    nearest = distance;
                    hitInfo.collider = sphere;
                }
            }
            return hitInfo.collider != null;
        }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
            {
                Vector3 v = body.velocity + body.force / body.mass * dt;
                body.force = Vector3.zero;
                v = v * System.Math.Max(0, 1 - body.drag * dt);
                Vector3 p = body.transform.position;
                SphereCollider sphere = body.GetComponent<SphereCollider>();
                float bottom = sphere == null ? 0 : sphere.radius;
                if (body.useGravity && p.y > bottom) v.y += Gravity * dt;
                p += v * dt;
                // Holds a gravity-driven body on the plane y = 0, raised by its sphere's radius, a
                // floor that Unity has only where a collider is placed.
                if (body.useGravity && p.y < bottom)
                {
                    p.y = bottom;
                    if (v.y < 0) v.y = 0;
                }
                body.velocity = v;
                body.transform.position = p;
            }

            List<SphereCollider> spheres = Colliders();
            HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < spheres.Count; i++)
            {
                for (int j = i + 1; j < spheres.Count; j++)
                {
                    SphereCollider a = spheres[i], b = spheres[j];
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    float reach = a.radius + b.radius;
                    if ((a.transform.position - b.transform.position).sqrMagnitude >= reach * reach) continue;
                    touching.Add((a, b));
                    Touch(a, b, contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter");
                }
            }
            foreach ((SphereCollider, SphereCollider) pair in contacts.Where(p => !touching.Contains(p)).ToList())
                if (pair.Item1 && pair.Item2 && pair.Item1.gameObject.activeInHierarchy && pair.Item2.gameObject.activeInHierarchy)
                    Touch(pair.Item1, pair.Item2, "OnCollisionExit");
            contacts.Clear();
            contacts.UnionWith(touching);
        }

        private static void Touch(SphereCollider a, SphereCollider b, string message)
        {
            foreach (MonoBehaviour script in a.gameObject.GetComponents<MonoBehaviour>())
                Engine.Send(script, message, new Collision { gameObject = b.gameObject });
            foreach (MonoBehaviour script in b.gameObject.GetComponents<MonoBehaviour>())
                Engine.Send(script, message, new Collision { gameObject = a.gameObject });
        }
    }
}
