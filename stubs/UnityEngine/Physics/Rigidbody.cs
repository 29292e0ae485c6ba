// Stand-in for UnityEngine.Rigidbody (Unity engine): a plain 3D body that PhysicsWorld3D moves each
// fixed step by writing its own Transform (3D bottle mode).
using System;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        Vector3 m_velocity;
        Vector3 m_angularVelocity;
        float m_mass = 1f;
        float m_drag;
        float m_angularDrag = 0.05f;
        bool m_isKinematic;
        Vector3 m_centerOfMass;
        bool m_hasCenterOfMass;

        // Force and torque added since the last fixed step.
        [NonSerialized] internal Vector3 m_force;
        [NonSerialized] internal Vector3 m_torque;
        // Rest tracking for the settle rule.
        [NonSerialized] internal bool m_supported;
        [NonSerialized] internal int m_restSteps;

        // Unity's default cap on spin, in radians per second.
        internal const float MaxAngularVelocity = 7f;

        internal override void OnCreated()
        {
            PhysicsWorld3D.EnsureRegistered();
        }

        public Vector3 velocity
        {
            get { return m_velocity; }
            set { m_velocity = value; }
        }

        // Radians per second about each world axis.
        public Vector3 angularVelocity
        {
            get { return m_angularVelocity; }
            set { m_angularVelocity = value; }
        }

        public float mass
        {
            get { return m_mass; }
            set { m_mass = value > 0.0001f ? value : 0.0001f; }
        }

        public float drag
        {
            get { return m_drag; }
            set { m_drag = value; }
        }

        public float angularDrag
        {
            get { return m_angularDrag; }
            set { m_angularDrag = value; }
        }

        // A kinematic body is not moved by gravity, forces or contacts.
        public bool isKinematic
        {
            get { return m_isKinematic; }
            set
            {
                m_isKinematic = value;
                m_force = Vector3.zero;
                m_torque = Vector3.zero;
            }
        }

        // Local point the body turns about; until set, the centre of its solid colliders.
        public Vector3 centerOfMass
        {
            get { return m_centerOfMass; }
            set
            {
                m_centerOfMass = value;
                m_hasCenterOfMass = true;
            }
        }

        internal bool HasCenterOfMass
        {
            get { return m_hasCenterOfMass; }
        }

        // Applied over the next fixed step: F / mass * dt.
        public void AddForce(Vector3 force)
        {
            if (!m_isKinematic)
            {
                m_force = m_force + force;
            }
        }

        // Applied over the next fixed step: torque / inertia * dt (spin capped as Unity caps it).
        public void AddTorque(float x, float y, float z)
        {
            if (!m_isKinematic)
            {
                m_torque = m_torque + new Vector3(x, y, z);
            }
        }
    }
}
