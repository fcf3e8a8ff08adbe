// Stand-in for the Unity engine's physics API, without simulation: colliders taken as spheres for Raycast, Rigidbody values, Collision data.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 origin { get; set; }
        public Vector3 direction { get; set; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Transform transform { get; set; }
        public Collider collider { get; set; }
        public float distance { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);

        // Nearest hit among enabled colliders on active scene objects (layer 2, Ignore Raycast, and triggers skipped:
        // "queries hit triggers" is off), each a sphere around its transform; a sphere that holds the ray's origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool hit = false;
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.layer == 2 || !go.activeInHierarchy) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled || c.isTrigger) continue;
                    Vector3 s = c.transform.lossyScale;
                    float r = c is SphereCollider sc ? sc.radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))) : 0.5f;
                    Vector3 oc = ray.origin - c.transform.position;
                    float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r;
                    if (q <= 0f || b * b - q < 0f) continue;
                    float d = -b - MathF.Sqrt(b * b - q);
                    if (d < 0f || d > maxDistance || (hit && d >= hitInfo.distance)) continue;
                    hit = true;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * d, transform = c.transform, collider = c, distance = d };
                }
            }
            return hit;
        }
    }

    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public PhysicMaterial sharedMaterial { get; set; }
    }

    public sealed class BoxCollider : Collider { }
    public sealed class SphereCollider : Collider { public float radius { get; set; } = 0.5f; }
    public sealed class CapsuleCollider : Collider { }
    public sealed class MeshCollider : Collider { }

    public enum ForceMode { Force = 0, Impulse = 1 }

    // Mass 1; no simulation: velocity is kept, not applied.
    public sealed class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public bool freezeRotation { get; set; }
        public Vector3 velocity { get; set; }
        public Vector3 centerOfMass { get; set; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Impulse ? force : force * EngineHost.Step;
        /// <summary>
        /// This stub moves the transform at once. Unity applies MovePosition during the next
        /// physics step.
        /// </summary>
        public void MovePosition(Vector3 position) => transform.position = position;
        /// <summary>
        /// This stub sets the rotation at once. Unity applies MoveRotation during the next physics
        /// step.
        /// </summary>
        public void MoveRotation(Quaternion rot) => transform.rotation = rot;
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }
        public Vector3 point { get; }
        public Vector3 normal { get; }
    }

    // What OnCollisionEnter/Stay receive; the host builds it for the other object's collider.
    public class Collision
    {
        public Collision(Collider collider, params ContactPoint[] contacts) { this.collider = collider; this.contacts = contacts; }
        public Collider collider { get; }
        public ContactPoint[] contacts { get; }
        public Transform transform => collider.transform;
    }
}
