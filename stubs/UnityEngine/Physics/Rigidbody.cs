// Stand-in for UnityEngine.Rigidbody (Unity engine): a plain 3D body that PhysicsWorld3D moves each
// fixed step by writing its own Transform (3D bottle mode).
using System;

namespace UnityEngine
{
    public class Rigidbody : PhysicsBody<Vector3, Vector3>
    {
        bool m_isKinematic;

        // Force and torque added since the last fixed step.
        [NonSerialized] internal Vector3 m_force;
        [NonSerialized] internal Vector3 m_torque;

        // Unity's default cap on spin, in radians per second.
        internal const float MaxAngularVelocity = 7f;

        internal override void OnCreated()
        {
            PhysicsWorld3D.EnsureRegistered();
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
