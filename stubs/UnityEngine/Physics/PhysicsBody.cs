// Base of the stand-in's Rigidbody and Rigidbody2D (no Unity type of its own): what a 3D and a 2D
// body share; TVector is the vector type of their space, TSpin that of their spin.
using System;

namespace UnityEngine
{
    public abstract class PhysicsBody<TVector, TSpin> : Component
    {
        TVector m_velocity;
        TSpin m_angularVelocity;
        float m_mass = 1f;
        float m_drag;
        float m_angularDrag = 0.05f;
        TVector m_centerOfMass;
        bool m_hasCenterOfMass;

        // Rest tracking for the settle rule.
        [NonSerialized] internal bool m_supported;
        [NonSerialized] internal int m_restSteps;

        public TVector velocity
        {
            get { return m_velocity; }
            set { m_velocity = value; }
        }

        // 3D: radians per second about each world axis. 2D: degrees per second, counter-clockwise positive.
        public TSpin angularVelocity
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

        // Local point the body turns about; until set, the centre of its solid colliders.
        public TVector centerOfMass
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
    }
}
