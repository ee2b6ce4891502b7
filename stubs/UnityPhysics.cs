// Stand-in for the Unity engine's physics (UnityEngine): sphere, box and capsule colliders, raycasts and overlap
// tests against them, rigidbodies moved by velocity and MovePosition, and the trigger and collision messages sent
// when two colliders, one of them with a rigidbody, begin to touch. There is no gravity, no solver and no friction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        // The rigidbody's transform where the collider has one, as in Unity.
        public Transform transform { get { Rigidbody body = collider.attachedRigidbody; return body != null ? body.transform : collider.transform; } }
    }

    /// <summary>
    /// Empty here, so a contact carries no point or normal, while Unity's ContactPoint has both.
    /// </summary>
    public struct ContactPoint { }

    public sealed class Collision
    {
        public ContactPoint[] contacts;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;

        // Distance from a point in the collider's own space to its surface, negative inside.
        internal abstract float LocalDistance(Vector3 p);
        internal abstract float LocalExtent { get; }

        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isAsset; } }
        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldExtent { get { Vector3 s = transform.lossyScale; return LocalExtent * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        // The nearest point of the collider to a world point (the point itself when inside).
        internal Vector3 Closest(Vector3 world)
        {
            Vector3 p = transform.InverseTransformPoint(world);
            float d = LocalDistance(p);
            if (d <= 0) return world;
            const float e = 1e-3f;
            Vector3 grad = new Vector3(
                LocalDistance(p + new Vector3(e, 0, 0)) - LocalDistance(p - new Vector3(e, 0, 0)),
                LocalDistance(p + new Vector3(0, e, 0)) - LocalDistance(p - new Vector3(0, e, 0)),
                LocalDistance(p + new Vector3(0, 0, e)) - LocalDistance(p - new Vector3(0, 0, e))).normalized;
            return transform.TransformPoint(p - grad * d);
        }

        // Marches along the ray in the collider's own space; a ray that starts inside finds nothing, as in Unity.
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!Live) return false;
            Vector3 toCenter = WorldCenter - ray.origin;
            float along = Vector3.Dot(toCenter, ray.direction);
            if ((toCenter - ray.direction * along).magnitude > WorldExtent || along < -WorldExtent) return false;
            Vector3 origin = transform.InverseTransformPoint(ray.origin);
            Vector3 dir = transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
            float scale = dir.magnitude, t = 0;
            if (LocalDistance(origin) <= 0) return false;
            for (int i = 0; i < 128 && t <= maxDistance; i++)
            {
                float d = LocalDistance(origin + dir * t);
                if (d < 1e-4f)
                {
                    hitInfo.point = ray.GetPoint(t);
                    hitInfo.distance = t;
                    hitInfo.collider = this;
                    return true;
                }
                t += d / scale;
            }
            return false;
        }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float LocalDistance(Vector3 p) { return (p - center).magnitude - radius; }
        internal override float LocalExtent { get { return radius; } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override float LocalDistance(Vector3 p)
        {
            Vector3 q = p - center;
            q = new Vector3(Math.Abs(q.x) - size.x / 2, Math.Abs(q.y) - size.y / 2, Math.Abs(q.z) - size.z / 2);
            Vector3 outside = new Vector3(Math.Max(q.x, 0), Math.Max(q.y, 0), Math.Max(q.z, 0));
            return outside.magnitude + Math.Min(Math.Max(q.x, Math.Max(q.y, q.z)), 0);
        }
        internal override float LocalExtent { get { return (size / 2).magnitude; } }
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        // The axis: 0 x, 1 y, 2 z.
        public int direction = 1;
        internal override float LocalDistance(Vector3 p)
        {
            Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            float half = Math.Max(height / 2 - radius, 0);
            Vector3 q = p - center;
            float along = Mathf.Clamp(Vector3.Dot(q, axis), -half, half);
            return (q - axis * along).magnitude - radius;
        }
        internal override float LocalExtent { get { return Math.Max(height / 2, radius); } }
    }

    public enum ForceMode { VelocityChange }

    public sealed class Rigidbody : Component
    {
        public float mass = 1;
        public Vector3 velocity;
        internal Vector3 angularVelocity;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
        /// <summary>
        /// Moves the transform at once, while Unity applies MovePosition during the next physics
        /// step.
        /// </summary>
        public void MovePosition(Vector3 target) { transform.position = target; }
        public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
        /// <summary>
        /// The added torque is stored, but Step never turns a body by angularVelocity, while Unity
        /// spins it.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode) { angularVelocity += torque; }
    }

    /// <summary>
    /// Only holds its settings: nothing here links the two bodies, while a Unity joint constrains
    /// them.
    /// </summary>
    public sealed class CharacterJoint : Component
    {
        public Vector3 anchor, connectedAnchor, axis, swingAxis;
        public Rigidbody connectedBody;
    }

    public static class Physics
    {
        internal static Dictionary<long, bool> touching = new Dictionary<long, bool>();

        static List<Collider> Colliders()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject go in Host.objects)
                foreach (Component c in go.components)
                    if (c is Collider col && col.Live) all.Add(col);
            return all;
        }

        // Unity's default mask: every layer but Ignore Raycast.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, ~(1 << LayerMask.NameToLayer("Ignore Raycast"))); }

        // Nearest hit first, among the colliders on the layers of the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Colliders())
            {
                RaycastHit hit;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out hit, maxDistance) && (!found || hit.distance < hitInfo.distance))
                {
                    hitInfo = hit;
                    found = true;
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && (c.Closest(position) - position).magnitude <= radius) found.Add(c);
            return found.ToArray();
        }

        // A sphere overlaps what its centre's nearest point is within its radius of; other shapes overlap when
        // alternating projections between them meet in a common point.
        static bool Overlap(Collider a, Collider b)
        {
            if ((a.WorldCenter - b.WorldCenter).magnitude > a.WorldExtent + b.WorldExtent) return false;
            if (b is SphereCollider) { Collider t = a; a = b; b = t; }
            if (a is SphereCollider) return (b.Closest(a.WorldCenter) - a.WorldCenter).magnitude <= a.WorldExtent;
            Vector3 p = b.WorldCenter;
            for (int i = 0; i < 32; i++) p = b.Closest(a.Closest(p));
            return (a.Closest(p) - p).magnitude < 1e-2f;
        }

        internal static void Step()
        {
            foreach (GameObject go in Host.objects.ToArray())
            {
                Rigidbody body = go.GetComponent<Rigidbody>();
                if (body != null && go.activeInHierarchy && body.velocity.sqrMagnitude > 0)
                    body.position += body.velocity * Time.fixedDeltaTime;
            }
            List<Collider> all = Colliders();
            Dictionary<long, bool> now = new Dictionary<long, bool>();
            List<KeyValuePair<Collider, Collider>> began = new List<KeyValuePair<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
            {
                Rigidbody bodyA = all[i].attachedRigidbody;
                for (int j = i + 1; j < all.Count; j++)
                {
                    Rigidbody bodyB = all[j].attachedRigidbody;
                    if ((bodyA == null && bodyB == null) || (bodyA != null && bodyA == bodyB) || !Overlap(all[i], all[j])) continue;
                    long key = ((long)all[i].GetHashCode() << 32) ^ (uint)all[j].GetHashCode();
                    now[key] = true;
                    // Only the start of a contact is tracked, so no OnTriggerStay, OnTriggerExit,
                    // OnCollisionStay or OnCollisionExit is ever sent, unlike Unity.
                    if (!touching.ContainsKey(key)) began.Add(new KeyValuePair<Collider, Collider>(all[i], all[j]));
                }
            }
            touching = now;
            foreach (KeyValuePair<Collider, Collider> pair in began)
            {
                Touch(pair.Key, pair.Value);
                Touch(pair.Value, pair.Key);
            }
        }

        static void Touch(Collider self, Collider other)
        {
            GameObject target = self.attachedRigidbody != null ? self.attachedRigidbody.gameObject : self.gameObject;
            if (self.isTrigger || other.isTrigger)
            {
                Host.Send(self.gameObject, "OnTriggerEnter", other);
                if (target != self.gameObject) Host.Send(target, "OnTriggerEnter", other);
            }
            else
            {
                // This Collision carries one empty contact and nothing else, while Unity's also
                // names the other collider and gives the relative velocity.
                Host.Send(target, "OnCollisionEnter", new Collision { contacts = new[] { new ContactPoint() } });
            }
        }
    }
}
