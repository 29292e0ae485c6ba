// Stand-in for UnityEngine.Rigidbody2D, RigidbodyType2D, RigidbodyConstraints2D and ForceMode2D (Unity engine):
// a plain 2D body that PhysicsWorld2D moves each fixed step by writing its own Transform.
using System;

namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1,
        Static = 2,
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezeAll = 7,
    }

    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1,
    }

    public class Rigidbody2D : PhysicsBody<Vector2, float>
    {
        RigidbodyType2D m_bodyType = RigidbodyType2D.Dynamic;
        RigidbodyConstraints2D m_constraints = RigidbodyConstraints2D.None;
        float m_gravityScale = 1f;
        PhysicsMaterial2D m_sharedMaterial;

        // Force and torque added since the last fixed step (ForceMode2D.Force).
        [NonSerialized] internal float m_forceX;
        [NonSerialized] internal float m_forceY;
        [NonSerialized] internal float m_torque;

        internal override void OnCreated()
        {
            PhysicsWorld2D.EnsureRegistered();
        }

        public RigidbodyType2D bodyType
        {
            get { return m_bodyType; }
            set
            {
                m_bodyType = value;
                if (value == RigidbodyType2D.Static)
                {
                    velocity = Vector2.zero;
                    angularVelocity = 0f;
                }
                ClearForces();
            }
        }

        // Kinematic on/off, as Unity maps it onto bodyType.
        public bool isKinematic
        {
            get { return m_bodyType == RigidbodyType2D.Kinematic; }
            set { bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public RigidbodyConstraints2D constraints
        {
            get { return m_constraints; }
            set { m_constraints = value; }
        }

        public float gravityScale
        {
            get { return m_gravityScale; }
            set { m_gravityScale = value; }
        }

        // Material for every collider of this body that has none of its own.
        public PhysicsMaterial2D sharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; }
        }

        public void AddForce(Vector2 force)
        {
            AddForce(force, ForceMode2D.Force);
        }

        // Force: applied over the next fixed step (F / mass * dt). Impulse: F / mass at once.
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            if (m_bodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                velocity = new Vector2(velocity.x + force.x / mass, velocity.y + force.y / mass);
            }
            else
            {
                m_forceX += force.x;
                m_forceY += force.y;
            }
        }

        // Applied over the next fixed step: torque / inertia * dt, turned into degrees per second.
        public void AddTorque(float torque)
        {
            if (m_bodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }
            m_torque += torque;
        }

        internal void ClearForces()
        {
            m_forceX = 0f;
            m_forceY = 0f;
            m_torque = 0f;
        }
    }
}
