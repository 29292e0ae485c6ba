// Internal 3D physics step of the stand-in engine (no Unity type of its own): every fixed step it
// integrates the Rigidbody bodies, reports contacts (OnCollisionEnter, OnTriggerEnter) between the
// axis-aligned boxes around the colliders, moves a dynamic body out of what it hits and stops it, and
// turns a resting body to the nearest quarter turn about each axis. No solver beyond that.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Runs the 3D physics step through three delegates handed to the shared loop. Prepare turns
    /// stored force and torque into velocity and returns the farthest any body could travel.
    /// SubStep applies gravity and drag, moves and turns each dynamic body, then runs Contacts.
    /// Contacts compares every pair of shapes by their min/max boxes, sends enter messages once per
    /// new pair, and pushes overlapping solid pairs apart along the axis of least overlap, the
    /// heavier body moving less. SettleResting snaps bodies that have rested for a few steps. Box
    /// bounds on each Shape are refreshed after a body moves and after each message.
    /// </summary>
    internal sealed class PhysicsWorld3D : PhysicsWorld<Rigidbody, Collider, PhysicsWorld3D.Shape, PhysicsWorld3D.Contact>
    {
        const float Skin = 0.02f;
        const float RestSpeed = 0.5f;
        const float RestSpin = 0.2f;       // radians per second
        const int RestSteps = 3;
        const float Deg = 180f / (float)Math.PI;

        internal sealed class Shape
        {
            internal Collider col;
            internal Rigidbody body;
            internal Vector3 min, max;
        }

        internal sealed class Contact
        {
            internal bool seen;
        }

        static readonly Action s_step = () => Run(NewShape, Prepare, SubStep, SettleResting);

        internal static void EnsureRegistered()
        {
            Register(s_step);
        }

        static Shape NewShape(Collider c, Rigidbody body)
        {
            Shape s = new Shape();
            s.col = c;
            s.body = body;
            return Usable(c) && c.WorldBox(out s.min, out s.max) ? s : null;
        }

        // Forces and torques of the step become velocity; returns the farthest a body moves in the step.
        static float Prepare(float dt)
        {
            float largest = 0f;
            foreach (Rigidbody rb in s_bodies)
            {
                rb.m_supported = false;
                if (rb.isKinematic)
                {
                    continue;
                }
                rb.velocity = rb.velocity + rb.m_force * (dt / rb.mass);
                if (rb.m_torque != Vector3.zero)
                {
                    rb.angularVelocity = ClampSpin(rb.angularVelocity + AngularKick(rb, rb.m_torque) * dt);
                }
                rb.m_force = Vector3.zero;
                rb.m_torque = Vector3.zero;
                float speed = rb.velocity.magnitude + Physics.gravity.magnitude * dt;
                largest = Math.Max(largest, speed * dt + rb.angularVelocity.magnitude * dt * Radius(rb));
            }
            return largest;
        }

        static void SubStep(float h)
        {
            foreach (Rigidbody rb in s_bodies)
            {
                if (!Alive(rb) || rb.isKinematic)
                {
                    continue;
                }
                float damp = 1f / (1f + rb.drag * h);
                rb.velocity = (rb.velocity + Physics.gravity * h) * damp;
                rb.angularVelocity = ClampSpin(rb.angularVelocity * (1f / (1f + rb.angularDrag * h)));
                Vector3 w = rb.angularVelocity;
                Quaternion turn = Quaternion.identity;
                float spin = w.magnitude;
                if (spin > 1e-6f)
                {
                    turn = Quaternion.AngleAxis(spin * h * Deg, w / spin);
                }
                MoveBody(rb, rb.velocity * h, turn, CenterOfMass(rb));
            }
            Contacts();
        }

        static void Contacts()
        {
            foreach (Contact c in s_contacts.Values)
            {
                c.seen = false;
            }
            for (int i = 0; i < s_shapes.Count; i++)
            {
                Shape a = s_shapes[i];
                for (int j = i + 1; j < s_shapes.Count; j++)
                {
                    Shape b = s_shapes[j];
                    bool trigger;
                    if (!Usable(a.col) || !Usable(b.col) || !Eligible(a, b, out trigger))
                    {
                        continue;
                    }
                    int axis;
                    float sign;
                    // The gap is measured only along the world axes of each collider's min/max
                    // box, so a turned body collides as a world-aligned box, whereas Unity tests
                    // the turned shapes themselves.
                    float sep = Separation(a, b, out axis, out sign);
                    if (sep >= Skin)
                    {
                        continue;
                    }
                    ColliderPair<Collider> key = new ColliderPair<Collider>(a.col, b.col);
                    Contact contact;
                    bool existing = s_contacts.TryGetValue(key, out contact);
                    if (trigger)
                    {
                        if (sep < 0f)
                        {
                            if (!existing)
                            {
                                contact = new Contact();
                                s_contacts[key] = contact;
                                contact.seen = true;
                                Send(a, "OnTriggerEnter", b.col);
                                Send(b, "OnTriggerEnter", a.col);
                                RefreshAll();
                            }
                            contact.seen = true;
                        }
                        continue;
                    }
                    if (sep >= 0f && !existing)
                    {
                        continue;
                    }
                    if (!existing)
                    {
                        contact = new Contact();
                        s_contacts[key] = contact;
                        contact.seen = true;
                        Send(a, "OnCollisionEnter", Describe(b));
                        Send(b, "OnCollisionEnter", Describe(a));
                        RefreshAll();
                        if (!Usable(a.col) || !Usable(b.col) || !Eligible(a, b, out trigger) || trigger)
                        {
                            continue;
                        }
                        sep = Separation(a, b, out axis, out sign);
                    }
                    contact.seen = true;
                    if (sep < 0f)
                    {
                        Resolve(a, b, -sep, axis, sign);
                    }
                }
            }
            // A pair no longer touching is dropped silently. Unity would send OnCollisionExit or
            // OnTriggerExit here, and this stub sends no Stay or Exit messages at all.
            List<ColliderPair<Collider>> gone = null;
            foreach (KeyValuePair<ColliderPair<Collider>, Contact> kv in s_contacts)
            {
                if (!kv.Value.seen)
                {
                    if (gone == null)
                    {
                        gone = new List<ColliderPair<Collider>>();
                    }
                    gone.Add(kv.Key);
                }
            }
            if (gone != null)
            {
                foreach (ColliderPair<Collider> p in gone)
                {
                    s_contacts.Remove(p);
                }
            }
        }

        // Solid pairs need a dynamic body on one side; trigger pairs need a body on one side.
        static bool Eligible(Shape a, Shape b, out bool trigger)
        {
            trigger = a.col.isTrigger || b.col.isTrigger;
            if (a.body != null && ReferenceEquals(a.body, b.body))
            {
                return false;
            }
            if (trigger)
            {
                return Alive(a.body) || Alive(b.body);
            }
            return Dynamic(a.body) || Dynamic(b.body);
        }

        // Largest gap between the boxes along the world axes (negative = overlap); axis and sign give
        // the direction that takes a out of b.
        static float Separation(Shape a, Shape b, out int axis, out float sign)
        {
            float best = float.NegativeInfinity;
            axis = 1;
            sign = 1f;
            for (int k = 0; k < 3; k++)
            {
                float amin = Get(a.min, k), amax = Get(a.max, k), bmin = Get(b.min, k), bmax = Get(b.max, k);
                float gap = Math.Max(amin - bmax, bmin - amax);
                if (gap > best + 1e-6f)
                {
                    best = gap;
                    axis = k;
                    sign = (amin + amax) >= (bmin + bmax) ? 1f : -1f;
                }
            }
            return best;
        }

        static float Get(Vector3 v, int k)
        {
            return k == 0 ? v.x : (k == 1 ? v.y : v.z);
        }

        static Vector3 Axis(int k, float length)
        {
            return k == 0 ? new Vector3(length, 0f, 0f) : (k == 1 ? new Vector3(0f, length, 0f) : new Vector3(0f, 0f, length));
        }

        /// <summary>
        /// Only the other object is filled in. Unity's Collision also reports contact points, the
        /// other collider and the relative velocity.
        /// </summary>
        static Collision Describe(Shape other)
        {
            Collision c = new Collision();
            c.m_gameObject = other.body != null ? other.body.gameObject : other.col.gameObject;
            return c;
        }

        // To the collider's object and its body's object (once each).
        static void Send(Shape s, string method, object arg)
        {
            GameObject go = s.col.gameObject;
            if (go != null)
            {
                Host.Send(go, method, arg);
            }
            if (s.body != null && !ReferenceEquals(s.body.gameObject, go) && s.body.gameObject != null)
            {
                Host.Send(s.body.gameObject, method, arg);
            }
        }

        static void Resolve(Shape a, Shape b, float depth, int axis, float sign)
        {
            bool moveA = Dynamic(a.body);
            bool moveB = Dynamic(b.body);
            float shareA = moveA ? 1f : 0f;
            float shareB = moveB ? 1f : 0f;
            if (moveA && moveB)
            {
                float total = a.body.mass + b.body.mass;
                shareA = b.body.mass / total;
                shareB = a.body.mass / total;
            }
            if (moveA)
            {
                Push(a.body, Axis(axis, sign * depth * shareA), axis, sign);
            }
            if (moveB)
            {
                Push(b.body, Axis(axis, -sign * depth * shareB), axis, -sign);
            }
        }

        static void Push(Rigidbody rb, Vector3 move, int axis, float sign)
        {
            MoveBody(rb, move, Quaternion.identity, Vector3.zero);
            if (axis == 1 && sign * -Physics.gravity.y > 0f)
            {
                rb.m_supported = true;
            }
            // Both velocity and spin are zeroed after any push. Unity keeps the sliding part of
            // the velocity and can bounce, according to the friction and bounciness of the physics
            // materials.
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
        }

        // A resting body turns to the nearest quarter turn about each axis, its lowest point kept on
        // the surface.
        static void SettleResting()
        {
            foreach (Rigidbody rb in s_bodies)
            {
                if (!Alive(rb) || rb.isKinematic)
                {
                    rb.m_restSteps = 0;
                    continue;
                }
                if (rb.m_supported && rb.velocity.magnitude < RestSpeed && rb.angularVelocity.magnitude < RestSpin)
                {
                    rb.m_restSteps++;
                }
                else
                {
                    rb.m_restSteps = 0;
                }
                if (rb.m_restSteps < RestSteps)
                {
                    continue;
                }
                // Unity has no such snapping, so a resting body there keeps whatever angle it
                // landed at. Here, after RestSteps quiet supported steps, the body is turned to
                // the nearest multiple of 90 degrees on each axis.
                Transform t = rb.transform;
                Vector3 e = t.eulerAngles;
                Vector3 snapped = new Vector3(Quarter(e.x), Quarter(e.y), Quarter(e.z));
                if (Math.Abs(AngleBetween(e.x, snapped.x)) < 0.01f && Math.Abs(AngleBetween(e.y, snapped.y)) < 0.01f
                    && Math.Abs(AngleBetween(e.z, snapped.z)) < 0.01f)
                {
                    continue;
                }
                bool up = Physics.gravity.y <= 0f;
                float before = Extreme(rb, up);
                t.eulerAngles = snapped;
                RefreshBody(rb);
                float after = Extreme(rb, up);
                MoveBody(rb, new Vector3(0f, before - after, 0f), Quaternion.identity, Vector3.zero);
                rb.velocity = Vector3.zero;
                rb.angularVelocity = Vector3.zero;
            }
        }

        static float AngleBetween(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f)
            {
                d -= 360f;
            }
            else if (d < -180f)
            {
                d += 360f;
            }
            return d;
        }

        static float Quarter(float angle)
        {
            return (float)Math.Round(angle / 90f) * 90f;
        }

        // The lowest (or, with gravity upwards, highest) y of the body's solid boxes.
        static float Extreme(Rigidbody rb, bool lowest)
        {
            float best = lowest ? float.PositiveInfinity : float.NegativeInfinity;
            foreach (Shape s in s_bodyShapes[rb])
            {
                if (s.col.isTrigger || !Usable(s.col))
                {
                    continue;
                }
                best = lowest ? Math.Min(best, s.min.y) : Math.Max(best, s.max.y);
            }
            return float.IsInfinity(best) ? rb.transform.position.y : best;
        }

        // Moves the body by move and turns it by turn about pivot.
        static void MoveBody(Rigidbody rb, Vector3 move, Quaternion turn, Vector3 pivot)
        {
            Transform t = rb.transform;
            Vector3 p = t.position;
            if (turn.x != 0f || turn.y != 0f || turn.z != 0f)
            {
                p = pivot + turn * (p - pivot);
                t.rotation = turn * t.rotation;
            }
            t.position = p + move;
            RefreshBody(rb);
        }

        static void RefreshBody(Rigidbody rb)
        {
            List<Shape> list;
            if (!s_bodyShapes.TryGetValue(rb, out list))
            {
                return;
            }
            foreach (Shape s in list)
            {
                s.col.WorldBox(out s.min, out s.max);
            }
        }

        static void RefreshAll()
        {
            foreach (Shape s in s_shapes)
            {
                if (s.col != null)
                {
                    s.col.WorldBox(out s.min, out s.max);
                }
            }
        }

        // World centre of mass: the set centerOfMass, else the centre of the solid boxes.
        static Vector3 CenterOfMass(Rigidbody rb)
        {
            if (rb.HasCenterOfMass)
            {
                return rb.transform.TransformPoint(rb.centerOfMass);
            }
            Vector3 sum = Vector3.zero;
            int n = 0;
            foreach (Shape s in s_bodyShapes[rb])
            {
                if (!s.col.isTrigger)
                {
                    sum = sum + (s.min + s.max) * 0.5f;
                    n++;
                }
            }
            return n > 0 ? sum / n : rb.transform.position;
        }

        // Change of spin per second for a torque: torque / inertia about the body's own axes, the
        // inertia taken from its largest solid box.
        static Vector3 AngularKick(Rigidbody rb, Vector3 torque)
        {
            Vector3 d = Vector3.zero;
            float volume = -1f;
            foreach (Shape s in s_bodyShapes[rb])
            {
                Vector3 c, size;
                if (s.col.isTrigger || !s.col.LocalShape(out c, out size))
                {
                    continue;
                }
                Vector3 scale = s.col.transform.lossyScale;
                Vector3 w = new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), Math.Abs(size.z * scale.z));
                float v = w.x * w.y * w.z;
                if (v > volume)
                {
                    volume = v;
                    d = w;
                }
            }
            float m = rb.mass;
            Vector3 inertia = volume < 0f ? new Vector3(m / 6f, m / 6f, m / 6f)
                : new Vector3(m * (d.y * d.y + d.z * d.z) / 12f, m * (d.x * d.x + d.z * d.z) / 12f, m * (d.x * d.x + d.y * d.y) / 12f);
            Quaternion q = rb.transform.rotation;
            Quaternion inv = new Quaternion(-q.x, -q.y, -q.z, q.w);
            Vector3 local = inv * torque;
            local = new Vector3(local.x / Math.Max(inertia.x, 1e-4f), local.y / Math.Max(inertia.y, 1e-4f), local.z / Math.Max(inertia.z, 1e-4f));
            return q * local;
        }

        static Vector3 ClampSpin(Vector3 w)
        {
            float m = w.magnitude;
            return m > Rigidbody.MaxAngularVelocity ? w * (Rigidbody.MaxAngularVelocity / m) : w;
        }

        static float Radius(Rigidbody rb)
        {
            Vector3 p = rb.transform.position;
            float r = 0f;
            foreach (Shape s in s_bodyShapes[rb])
            {
                r = Math.Max(r, Math.Max((s.min - p).magnitude, (s.max - p).magnitude));
            }
            return r;
        }

        static bool Usable(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        static bool Dynamic(Rigidbody rb)
        {
            return Alive(rb) && !rb.isKinematic;
        }
    }
}
