// Stand-in for UnityEngine.Collider2D and UnityEngine.BoxCollider2D (Unity engine): oriented 2D boxes
// that PhysicsWorld2D collides, and the overlap query the game's landing checks use.
using System;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        Vector2 m_offset;
        bool m_isTrigger;
        PhysicsMaterial2D m_sharedMaterial;

        internal override void OnCreated()
        {
            PhysicsWorld2D.EnsureRegistered();
        }

        // Centre of the shape in the object's local space.
        public Vector2 offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        // A trigger reports OnTriggerEnter2D and stops nothing.
        public bool isTrigger
        {
            get { return m_isTrigger; }
            set { m_isTrigger = value; }
        }

        public PhysicsMaterial2D sharedMaterial
        {
            get { return m_sharedMaterial; }
            set { m_sharedMaterial = value; }
        }

        // World axis-aligned box around the (rotated) shape.
        public Bounds bounds
        {
            get
            {
                Box2 b = new Box2();
                float z = transform.position.z;
                if (!b.Set(this))
                {
                    return new Bounds(new Vector3(transform.position.x, transform.position.y, z), Vector3.zero);
                }
                return new Bounds(new Vector3((b.minX + b.maxX) * 0.5f, (b.minY + b.maxY) * 0.5f, z),
                    new Vector3(b.maxX - b.minX, b.maxY - b.minY, 0f));
            }
        }

        // Fills results with the colliders that overlap (or touch) this one and pass the filter;
        // returns how many were written. Colliders of this collider's own body are left out.
        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            return PhysicsWorld2D.Overlap(this, contactFilter, results);
        }

        // Local centre and size of the shape; false when the collider has no shape.
        internal virtual bool LocalShape(out Vector2 center, out Vector2 size)
        {
            center = m_offset;
            size = Vector2.zero;
            return false;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        Vector2 m_size = new Vector2(1f, 1f);

        // Local size; the world size is size x lossyScale, rotated with the transform.
        public Vector2 size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        internal override bool LocalShape(out Vector2 center, out Vector2 size)
        {
            center = offset;
            size = m_size;
            return true;
        }
    }
}
