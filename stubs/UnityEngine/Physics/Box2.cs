// Internal geometry of the stand-in's 2D physics (no Unity type): a collider's world box (centre,
// unit axes, half extents) and the separating axis test between two such boxes.
using System;

namespace UnityEngine
{
    internal sealed class Box2
    {
        internal float cx, cy;
        internal float ux, uy;
        internal float vx, vy;
        internal float hx, hy;
        internal float minX, minY, maxX, maxY;

        // Reads the collider's world box from its transform; false when it has no area at all.
        internal bool Set(Collider2D c)
        {
            Vector2 center;
            Vector2 size;
            if (!c.LocalShape(out center, out size))
            {
                return false;
            }
            Transform t = c.transform;
            float hx0 = Math.Abs(size.x) * 0.5f;
            float hy0 = Math.Abs(size.y) * 0.5f;
            Vector3 c0 = t.TransformPoint(new Vector3(center.x, center.y, 0f));
            Vector3 px = t.TransformPoint(new Vector3(center.x + 1f, center.y, 0f));
            Vector3 py = t.TransformPoint(new Vector3(center.x, center.y + 1f, 0f));
            cx = c0.x;
            cy = c0.y;
            float ex = px.x - c0.x, ey = px.y - c0.y;
            float lx = (float)Math.Sqrt(ex * ex + ey * ey);
            float fx = py.x - c0.x, fy = py.y - c0.y;
            float ly = (float)Math.Sqrt(fx * fx + fy * fy);
            if (lx > 1e-6f)
            {
                ux = ex / lx;
                uy = ey / lx;
            }
            else if (ly > 1e-6f)
            {
                ux = fy / ly;
                uy = -fx / ly;
            }
            else
            {
                ux = 1f;
                uy = 0f;
            }
            // The y axis is kept square to the x axis (no shear).
            vx = -uy;
            vy = ux;
            hx = hx0 * lx;
            hy = hy0 * ly;
            if (hx <= 0f && hy <= 0f)
            {
                return false;
            }
            float ax = Math.Abs(ux) * hx + Math.Abs(vx) * hy;
            float ay = Math.Abs(uy) * hx + Math.Abs(vy) * hy;
            minX = cx - ax;
            maxX = cx + ax;
            minY = cy - ay;
            maxY = cy + ay;
            return true;
        }

        internal float Area
        {
            get { return 4f * hx * hy; }
        }

        // Corner i (0..3) of the box.
        internal void Corner(int i, out float x, out float y)
        {
            float sx = (i == 1 || i == 2) ? hx : -hx;
            float sy = (i >= 2) ? hy : -hy;
            x = cx + ux * sx + vx * sy;
            y = cy + uy * sx + vy * sy;
        }

        internal bool Contains(float px, float py, float tolerance)
        {
            float dx = px - cx, dy = py - cy;
            return Math.Abs(dx * ux + dy * uy) <= hx + tolerance && Math.Abs(dx * vx + dy * vy) <= hy + tolerance;
        }

        internal bool AabbNear(Box2 o, float margin)
        {
            return minX <= o.maxX + margin && o.minX <= maxX + margin && minY <= o.maxY + margin && o.minY <= maxY + margin;
        }

        // Separating axis test: the largest gap between the boxes along their four axes (negative =
        // they overlap by that much along the axis of least overlap). n points from b towards a, so
        // moving a by n * -separation takes it out of b.
        internal static float Separation(Box2 a, Box2 b, out float nx, out float ny)
        {
            float dx = a.cx - b.cx, dy = a.cy - b.cy;
            float best = float.NegativeInfinity;
            nx = 0f;
            ny = 1f;
            for (int i = 0; i < 4; i++)
            {
                float ax, ay;
                switch (i)
                {
                    case 0: ax = a.ux; ay = a.uy; break;
                    case 1: ax = a.vx; ay = a.vy; break;
                    case 2: ax = b.ux; ay = b.uy; break;
                    default: ax = b.vx; ay = b.vy; break;
                }
                float ra = a.hx * Math.Abs(a.ux * ax + a.uy * ay) + a.hy * Math.Abs(a.vx * ax + a.vy * ay);
                float rb = b.hx * Math.Abs(b.ux * ax + b.uy * ay) + b.hy * Math.Abs(b.vx * ax + b.vy * ay);
                float d = dx * ax + dy * ay;
                float s = Math.Abs(d) - ra - rb;
                if (s > best + 1e-6f)
                {
                    best = s;
                    float sign = d < 0f ? -1f : 1f;
                    nx = ax * sign;
                    ny = ay * sign;
                }
            }
            return best;
        }

        // A contact point: the corners of either box that lie in the other, averaged; else the corner
        // of a deepest towards b.
        internal static void ContactPoint(Box2 a, Box2 b, float nx, float ny, out float px, out float py)
        {
            float sx = 0f, sy = 0f;
            int n = 0;
            for (int i = 0; i < 4; i++)
            {
                float x, y;
                a.Corner(i, out x, out y);
                if (b.Contains(x, y, 0.01f))
                {
                    sx += x; sy += y; n++;
                }
                b.Corner(i, out x, out y);
                if (a.Contains(x, y, 0.01f))
                {
                    sx += x; sy += y; n++;
                }
            }
            if (n > 0)
            {
                px = sx / n;
                py = sy / n;
                return;
            }
            float best = float.PositiveInfinity;
            px = a.cx;
            py = a.cy;
            for (int i = 0; i < 4; i++)
            {
                float x, y;
                a.Corner(i, out x, out y);
                float d = x * nx + y * ny;
                if (d < best)
                {
                    best = d;
                    px = x;
                    py = y;
                }
            }
        }
    }

    // Two colliders in either order: the key of a contact.
    internal struct ColliderPair<T> : IEquatable<ColliderPair<T>> where T : class
    {
        readonly T m_a;
        readonly T m_b;

        internal ColliderPair(T a, T b)
        {
            m_a = a;
            m_b = b;
        }

        public bool Equals(ColliderPair<T> o)
        {
            return (ReferenceEquals(m_a, o.m_a) && ReferenceEquals(m_b, o.m_b))
                || (ReferenceEquals(m_a, o.m_b) && ReferenceEquals(m_b, o.m_a));
        }

        public override bool Equals(object obj)
        {
            return obj is ColliderPair<T> && Equals((ColliderPair<T>)obj);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(m_a)
                ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(m_b);
        }
    }
}
