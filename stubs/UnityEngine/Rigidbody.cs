// Stand-in for UnityEngine's Rigidbody and ForceMode (velocity integration, no rotation solver).
using System;

namespace UnityEngine
{
    /// <summary>
    /// Only two modes; Unity also has Acceleration and VelocityChange.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1 }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool useGravity = true;
        public bool isKinematic;
        public Vector3 angularVelocity;
        [NonSerialized] internal Vector3 v, force, impulse;
        [NonSerialized] internal bool sleeping;
        [NonSerialized] internal int still;

        public Rigidbody() { Physics.bodies.Add(this); }

        public Vector3 velocity { get { return v; } set { v = value; if (value.sqrMagnitude > 0f) WakeUp(); } }
        internal float InvMass => 1f / Math.Max(mass, 1e-4f);

        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            if (mode == ForceMode.Impulse) impulse += f;
            else force += f;
            WakeUp();
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float k = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            AddForce((dist > 1e-5f ? d / dist : Vector3.up) * (explosionForce * k));
        }

        public void Sleep()
        {
            sleeping = true;
            v = angularVelocity = force = impulse = Vector3.zero;
        }
        public void WakeUp() { sleeping = false; still = 0; }

        internal void Integrate(float dt, Vector3 g)
        {
            float im = InvMass;
            v += impulse * im + (force * im + (useGravity ? g : Vector3.zero)) * dt;
            v *= 1f / (1f + drag * dt);
            force = impulse = Vector3.zero;
        }
    }
}
