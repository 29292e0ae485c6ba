// Stand-in for UnityEngine.Bounds (Unity engine): axis-aligned box used to merge collider extents.
namespace UnityEngine
{
    public struct Bounds
    {
        Vector3 m_center;
        Vector3 m_extents;

        public Bounds(Vector3 center, Vector3 size)
        {
            m_center = center;
            m_extents = size * 0.5f;
        }

        public Vector3 extents { get { return m_extents; } set { m_extents = value; } }
        /// <summary>
        /// min and max are internal and read-only here; Unity exposes them publicly, with setters.
        /// </summary>
        internal Vector3 min { get { return m_center - m_extents; } }
        internal Vector3 max { get { return m_center + m_extents; } }

        // Grows to hold the other box too.
        public void Encapsulate(Bounds bounds)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            Vector3 olo = bounds.min;
            Vector3 ohi = bounds.max;
            lo = new Vector3(System.Math.Min(lo.x, olo.x), System.Math.Min(lo.y, olo.y), System.Math.Min(lo.z, olo.z));
            hi = new Vector3(System.Math.Max(hi.x, ohi.x), System.Math.Max(hi.y, ohi.y), System.Math.Max(hi.z, ohi.z));
            m_center = (lo + hi) * 0.5f;
            m_extents = (hi - lo) * 0.5f;
        }
    }
}
