// Stand-in for UnityEngine.Collision (Unity engine): what a 3D contact reports to each side.
namespace UnityEngine
{
    public class Collision
    {
        internal GameObject m_gameObject;

        // The OTHER side: its rigidbody's object, or its collider's object where it has no body.
        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject != null ? m_gameObject.transform : null; }
        }
    }
}
