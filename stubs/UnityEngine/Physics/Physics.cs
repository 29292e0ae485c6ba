// Stand-in for UnityEngine.Physics (Unity engine): the global 3D gravity and the box overlap query.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        static Vector3 s_gravity = new Vector3(0f, -9.81f, 0f);

        public static Vector3 gravity
        {
            get { return s_gravity; }
            set { s_gravity = value; }
        }

        // Colliders (triggers included) on a layer in layerMask that touch the box; the turned box is
        // taken as the axis-aligned box around it.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
        {
            Vector3 min = center, max = center;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) != 0 ? halfExtents.x : -halfExtents.x,
                    (i & 2) != 0 ? halfExtents.y : -halfExtents.y,
                    (i & 4) != 0 ? halfExtents.z : -halfExtents.z);
                Vector3 p = center + orientation * corner;
                min = new Vector3(System.Math.Min(min.x, p.x), System.Math.Min(min.y, p.y), System.Math.Min(min.z, p.z));
                max = new Vector3(System.Math.Max(max.x, p.x), System.Math.Max(max.y, p.y), System.Math.Max(max.z, p.z));
            }
            List<Collider> hits = new List<Collider>();
            foreach (Collider c in Host.All<Collider>())
            {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 cmin, cmax;
                // A collider whose type gives no local shape is skipped. Unity also tests its
                // other shapes, such as spheres and capsules, against the box.
                if (!c.WorldBox(out cmin, out cmax))
                {
                    continue;
                }
                if (cmin.x <= max.x && min.x <= cmax.x && cmin.y <= max.y && min.y <= cmax.y && cmin.z <= max.z && min.z <= cmax.z)
                {
                    hits.Add(c);
                }
            }
            return hits.ToArray();
        }
    }
}
