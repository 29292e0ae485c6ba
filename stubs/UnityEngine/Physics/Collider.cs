// Stand-in for UnityEngine.Collider and UnityEngine.BoxCollider (Unity engine): 3D boxes, rotated with
// their transform and collided by PhysicsWorld3D as the axis-aligned box around them.
namespace UnityEngine
{
    public class Collider : Component
    {
        bool m_enabled = true;
        bool m_isTrigger;

        internal override void OnCreated()
        {
            PhysicsWorld3D.EnsureRegistered();
        }

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        // A trigger reports OnTriggerEnter and stops nothing.
        public bool isTrigger
        {
            get { return m_isTrigger; }
            set { m_isTrigger = value; }
        }

        // World axis-aligned box around the (rotated) shape.
        public Bounds bounds
        {
            get
            {
                Vector3 min, max;
                if (!WorldBox(out min, out max))
                {
                    return new Bounds(transform.position, Vector3.zero);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }

        // Local centre and size of the shape; false when the collider has no shape.
        internal virtual bool LocalShape(out Vector3 center, out Vector3 size)
        {
            center = Vector3.zero;
            size = Vector3.zero;
            return false;
        }

        // World axis-aligned box of the shape's eight corners.
        internal bool WorldBox(out Vector3 min, out Vector3 max)
        {
            Vector3 c, s;
            min = Vector3.zero;
            max = Vector3.zero;
            if (!LocalShape(out c, out s))
            {
                return false;
            }
            Transform t = transform;
            bool first = true;
            for (int i = 0; i < 8; i++)
            {
                Vector3 local = new Vector3(c.x + ((i & 1) != 0 ? 0.5f : -0.5f) * s.x,
                    c.y + ((i & 2) != 0 ? 0.5f : -0.5f) * s.y,
                    c.z + ((i & 4) != 0 ? 0.5f : -0.5f) * s.z);
                Vector3 p = t.TransformPoint(local);
                if (first)
                {
                    min = p;
                    max = p;
                    first = false;
                    continue;
                }
                min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
            }
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        Vector3 m_center;
        Vector3 m_size = new Vector3(1f, 1f, 1f);

        public Vector3 center
        {
            get { return m_center; }
            set { m_center = value; }
        }

        public Vector3 size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        internal override bool LocalShape(out Vector3 center, out Vector3 size)
        {
            center = m_center;
            size = m_size;
            return true;
        }
    }
}
