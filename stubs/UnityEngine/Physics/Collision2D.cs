// Stand-in for UnityEngine.Collision2D, ContactPoint2D and ContactFilter2D (Unity engine): what a 2D
// contact reports to each side, and the filter of Collider2D.OverlapCollider.
namespace UnityEngine
{
    public class Collision2D
    {
        internal GameObject m_gameObject;
        internal Vector2 m_relativeVelocity;
        internal ContactPoint2D[] m_contacts;

        // The OTHER side: its rigidbody's object, or its collider's object where it has no body.
        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        // The other side's velocity minus this side's velocity at the moment of contact.
        public Vector2 relativeVelocity
        {
            get { return m_relativeVelocity; }
        }

        public ContactPoint2D[] contacts
        {
            get { return m_contacts; }
        }
    }

    public struct ContactPoint2D
    {
        internal Vector2 m_point;

        // World position of the contact.
        public Vector2 point
        {
            get { return m_point; }
        }
    }

    public struct ContactFilter2D
    {
        // false (the default): trigger colliders are left out of the results.
        public bool useTriggers;
        // true: only colliders on a layer set in layerMask count.
        public bool useLayerMask;
        public int layerMask;
    }
}
