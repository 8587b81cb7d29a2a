// Stand-in for Unity's Rigidbody and ForceMode (engine not available here): holds velocities and mass; forces change velocity by ForceMode; each fixed step moves the transform by the velocities (no gravity; Collider's contact pass bounces bodies that meet).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        static readonly List<Rigidbody> all = new List<Rigidbody>();

        public Vector3 velocity;
        public Vector3 angularVelocity; // radians per second, world axes
        public float mass = 1f;
        public Vector3 centerOfMass;

        public Rigidbody() { all.Add(this); }

        // Velocity change for a force applied over one fixed step.
        Vector3 Change(Vector3 force, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return force * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return force * Time.fixedDeltaTime;
                case ForceMode.Impulse: return force / mass;
                default: return force;
            }
        }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }

        // A torque about the body's own axes.
        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            angularVelocity += Change(transform.rotation * torque, mode);
        }

        // A push away from the explosion that falls linearly to nothing at explosionRadius (no limit when 0);
        // upwardsModifier lowers the point the push comes from, to lift the body.
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 offset = transform.position - explosionPosition;
            float distance = offset.magnitude;
            if (explosionRadius > 0f && distance > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            Vector3 direction = (offset + Vector3.up * upwardsModifier).normalized;
            AddForce(direction * (explosionForce * falloff), mode);
        }

        // Called by the player loop after each step's FixedUpdate: moves every active body by its velocities.
        internal static void StepAll(float dt)
        {
            all.RemoveAll(r => r == null);
            foreach (Rigidbody r in all.ToArray())
                if (r != null && r.gameObject.activeInHierarchy) r.Step(dt);
        }

        void Step(float dt)
        {
            Transform t = transform;
            t.position += velocity * dt;
            float speed = angularVelocity.magnitude;
            if (speed > 0f)
            {
                // rotation by angle speed*dt about the angular velocity's axis
                float half = speed * dt * 0.5f;
                Vector3 axis = angularVelocity * (Mathf.Sin(half) / speed);
                t.rotation = new Quaternion(axis.x, axis.y, axis.z, Mathf.Cos(half)) * t.rotation;
            }
        }
    }
}
