// A stand-in for the Unity engine, written for this project: bodies, box colliders, joints and rays.
// Colliders are axis-aligned boxes; Engine's step moves the bodies.
using System;

namespace UnityEngine {
    public static class Physics {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = default;
            foreach (var c in Object.FindObjectsOfType<Collider>())
                if (c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.Raycast(ray, out var h, hitInfo.collider ? hitInfo.distance : maxDistance)) hitInfo = h;
            return hitInfo.collider;
        }
    }

    public enum ForceMode { Acceleration, Impulse }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public Vector3 centerOfMass;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        internal Vector3 added;

        public void AddForce(Vector3 force, ForceMode mode) {
            if (mode == ForceMode.Impulse) velocity += force * (1 / mass);
            else added += force;
        }

        /// <summary>
        /// The angular velocity is only stored, and Step never turns the body, unlike Unity, which
        /// rotates it.
        /// </summary>
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) {
            angularVelocity += transform.TransformDirection(torque) * (mode == ForceMode.Impulse ? 1 / mass : Time.deltaTime);
        }
    }

    public class FixedJoint : Component {
        public Rigidbody connectedBody;
        public float breakForce = float.PositiveInfinity;
        public float breakTorque = float.PositiveInfinity;
    }

    public class Collider : Component {
        public bool enabled = true;
        public bool isTrigger;

        // The body on this object or on its nearest parent.
        public Rigidbody attachedRigidbody {
            get {
                for (var t = transform; t != null; t = t.parent) {
                    var body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        Vector3 half {
            get {
                var s = ((BoxCollider)this).size;
                var l = transform.localScale;
                return new Vector3(s.x * l.x, s.y * l.y, s.z * l.z) * 0.5f;
            }
        }

        internal bool Overlaps(Collider other, Vector3 move) {
            var d = transform.position + move - other.transform.position;
            var e = half + other.half;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = default;
            float near = 0, far = maxDistance;
            for (int i = 0; i < 3; i++) {
                float o = ray.origin[i] - transform.position[i], d = ray.direction[i], h = half[i];
                if (Math.Abs(d) < 1e-6f) {
                    if (Math.Abs(o) > h) return false;
                    continue;
                }
                near = Math.Max(near, Math.Min((-h - o) / d, (h - o) / d));
                far = Math.Min(far, Math.Max((-h - o) / d, (h - o) / d));
            }
            // A ray that starts inside a box hits it at distance 0 here, while Unity does not
            // report colliders that contain the ray's origin.
            if (near > far) return false;
            hitInfo = new RaycastHit { collider = this, distance = near };
            return true;
        }
    }

    public class BoxCollider : Collider {
        public Vector3 size = Vector3.one;
    }

    public class Collision {
        public Collider collider;
    }

    public struct Ray {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
    }

    public struct LayerMask {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
    }
}
