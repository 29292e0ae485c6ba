// Internal 2D physics step of the stand-in engine (no Unity type of its own): every fixed step it
// integrates the Rigidbody2D bodies, pushes them with AreaEffector2D zones, reports contacts
// (OnCollisionEnter2D/Exit2D, OnTriggerEnter2D), moves a dynamic body out of what it hits and stops
// it, and settles a resting box on a face. No solver beyond that.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Simulates 2D bodies far more simply than Unity's Box2D-based Physics2D. Forces become
    /// velocity once per fixed step, and the step is cut into sub-steps short enough for the
    /// fastest body. After each sub-step, every overlapping pair with a dynamic side is pushed
    /// apart along one normal. Contact messages go out in the middle of the step, as pairs start
    /// and stop touching. After the sub-steps, resting bodies are squared onto a face or shifted
    /// off an overhang by moving their transforms directly, which Unity leaves to its contact
    /// solver.
    /// </summary>
    internal sealed class PhysicsWorld2D : PhysicsWorld<Rigidbody2D, Collider2D, PhysicsWorld2D.Shape, PhysicsWorld2D.Contact>
    {
        const float Skin = 0.02f;          // a contact lasts while the boxes are this close
        const float QueryTouch = 0.01f;    // OverlapCollider counts boxes this close as overlapping
        const float RestSpeed = 0.5f;      // below this speed (units/s) ...
        const float RestSpin = 10f;        // ... and this spin (degrees/s) a supported body rests
        const int RestSteps = 3;           // fixed steps at rest before it settles on a face
        const float BounceSpeed = 0.5f;    // slower bounces than this just stop
        const float Deg = 180f / (float)Math.PI;

        internal sealed class Shape
        {
            internal Collider2D col;
            internal Rigidbody2D body;
            internal bool trigger;
            internal readonly Box2 box = new Box2();
            // Cached for the pair loop; read again after any script ran.
            internal bool usable;
            internal RigidbodyType2D kind;

            internal void Refresh()
            {
                usable = Usable(col);
                if (usable)
                {
                    trigger = col.isTrigger;
                    usable = box.Set(col);
                }
                kind = Kind(body);
            }
        }

        internal sealed class Contact
        {
            internal bool trigger;
            internal bool seen;
            internal GameObject[] sideA;
            internal GameObject[] sideB;
            internal Collision2D forA;
            internal Collision2D forB;
        }

        static readonly Action s_step = () => Run(NewShape, Prepare, SubStep, SettleResting);
        // The boxes each body rested on (contact normal against gravity) during the step.
        static readonly Dictionary<Rigidbody2D, List<Box2>> s_supports = new Dictionary<Rigidbody2D, List<Box2>>();

        internal static void EnsureRegistered()
        {
            Register(s_step);
        }

        // ---- queries ----

        internal static int Overlap(Collider2D self, ContactFilter2D filter, Collider2D[] results)
        {
            if (results == null || !Usable(self))
            {
                return 0;
            }
            Box2 mine = new Box2();
            if (!mine.Set(self))
            {
                return 0;
            }
            Rigidbody2D myBody = FindBody(self);
            Box2 other = new Box2();
            int count = 0;
            foreach (Collider2D c in Host.All<Collider2D>())
            {
                if (count >= results.Length)
                {
                    break;
                }
                if (ReferenceEquals(c, self) || !Usable(c))
                {
                    continue;
                }
                if (c.isTrigger && !filter.useTriggers)
                {
                    continue;
                }
                if (filter.useLayerMask && (filter.layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                if (myBody != null && ReferenceEquals(FindBody(c), myBody))
                {
                    continue;
                }
                if (!other.Set(c) || !mine.AabbNear(other, QueryTouch))
                {
                    continue;
                }
                float nx, ny;
                if (Box2.Separation(mine, other, out nx, out ny) <= QueryTouch)
                {
                    results[count++] = c;
                }
            }
            return count;
        }

        // ---- the step ----

        static Shape NewShape(Collider2D c, Rigidbody2D body)
        {
            Shape s = new Shape();
            s.col = c;
            s.body = body;
            s.Refresh();
            return s.usable ? s : null;
        }

        // Forces and torques of the step become velocity; returns the farthest a body moves in the step.
        static float Prepare(float dt)
        {
            s_supports.Clear();
            ApplyEffectors();
            float largest = 0f;
            foreach (Rigidbody2D rb in s_bodies)
            {
                rb.m_supported = false;
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    Vector2 v = rb.velocity;
                    rb.velocity = new Vector2(v.x + rb.m_forceX / rb.mass * dt, v.y + rb.m_forceY / rb.mass * dt);
                    if (rb.m_torque != 0f)
                    {
                        rb.angularVelocity += rb.m_torque / Inertia(rb) * dt * Deg;
                    }
                }
                rb.ClearForces();
                if (rb.bodyType == RigidbodyType2D.Static)
                {
                    continue;
                }
                Vector2 vel = rb.velocity;
                Vector2 g = Physics2D.gravity;
                float speed = Length(vel.x, vel.y) + Length(g.x, g.y) * Math.Abs(rb.gravityScale) * dt;
                float move = speed * dt + Math.Abs(rb.angularVelocity) / Deg * dt * Radius(rb);
                largest = Math.Max(largest, move);
            }
            return largest;
        }

        static void ApplyEffectors()
        {
            foreach (AreaEffector2D e in Host.All<AreaEffector2D>())
            {
                if (e == null || !e.enabled || !e.gameObject.activeInHierarchy || e.forceMagnitude == 0f)
                {
                    continue;
                }
                // The push direction comes only from the zone object's z rotation, while Unity's
                // AreaEffector2D takes it from forceAngle (local or global). Any collider on the
                // zone's object counts here, whereas Unity applies the effector only through
                // colliders marked usedByEffector.
                float a = e.transform.eulerAngles.z / Deg;
                float fx = (float)Math.Cos(a) * e.forceMagnitude;
                float fy = (float)Math.Sin(a) * e.forceMagnitude;
                foreach (Rigidbody2D rb in s_bodies)
                {
                    if (rb.bodyType != RigidbodyType2D.Dynamic || !Touches(rb, e.gameObject))
                    {
                        continue;
                    }
                    rb.m_forceX += fx;
                    rb.m_forceY += fy;
                }
            }
        }

        // True when a collider of the body overlaps a collider on the zone's object.
        static bool Touches(Rigidbody2D rb, GameObject zone)
        {
            foreach (Shape z in s_shapes)
            {
                if (!ReferenceEquals(z.col.gameObject, zone))
                {
                    continue;
                }
                foreach (Shape s in s_bodyShapes[rb])
                {
                    float nx, ny;
                    if (ReferenceEquals(s.body, z.body) || !s.usable || !z.usable || !s.box.AabbNear(z.box, 0f))
                    {
                        continue;
                    }
                    if (Box2.Separation(s.box, z.box, out nx, out ny) < 0f)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        static void SubStep(float h)
        {
            foreach (Rigidbody2D rb in s_bodies)
            {
                if (!Alive(rb) || rb.bodyType == RigidbodyType2D.Static)
                {
                    continue;
                }
                Vector2 v = rb.velocity;
                float w = rb.angularVelocity;
                if (rb.bodyType == RigidbodyType2D.Dynamic)
                {
                    Vector2 g = Physics2D.gravity;
                    v = new Vector2(v.x + g.x * rb.gravityScale * h, v.y + g.y * rb.gravityScale * h);
                    float damp = 1f / (1f + rb.drag * h);
                    v = new Vector2(v.x * damp, v.y * damp);
                    w *= 1f / (1f + rb.angularDrag * h);
                    RigidbodyConstraints2D k = rb.constraints;
                    if ((k & RigidbodyConstraints2D.FreezePositionX) != 0)
                    {
                        v.x = 0f;
                    }
                    if ((k & RigidbodyConstraints2D.FreezePositionY) != 0)
                    {
                        v.y = 0f;
                    }
                    if ((k & RigidbodyConstraints2D.FreezeRotation) != 0)
                    {
                        w = 0f;
                    }
                    rb.velocity = v;
                    rb.angularVelocity = w;
                }
                if (v.x != 0f || v.y != 0f || w != 0f)
                {
                    float px, py;
                    CenterOfMass(rb, out px, out py);
                    MoveBody(rb, v.x * h, v.y * h, w * h, px, py);
                }
            }
            Contacts();
        }

        static void Contacts()
        {
            foreach (Contact c in s_contacts.Values)
            {
                c.seen = false;
            }
            // Each pair with a moving (dynamic or kinematic) side is looked at once.
            for (int i = 0; i < s_shapes.Count; i++)
            {
                Shape a = s_shapes[i];
                for (int j = 0; j < s_shapes.Count; j++)
                {
                    if (a.kind == RigidbodyType2D.Static || !a.usable)
                    {
                        break;
                    }
                    Shape b = s_shapes[j];
                    if (j == i || !b.usable || (b.kind != RigidbodyType2D.Static && j < i))
                    {
                        continue;
                    }
                    bool trigger;
                    if (!Eligible(a, b, out trigger) || !a.box.AabbNear(b.box, Skin))
                    {
                        continue;
                    }
                    float nx, ny;
                    float sep = Box2.Separation(a.box, b.box, out nx, out ny);
                    ColliderPair<Collider2D> key = new ColliderPair<Collider2D>(a.col, b.col);
                    Contact contact;
                    bool existing = s_contacts.TryGetValue(key, out contact);
                    // Only OnTriggerEnter2D is sent for a trigger pair. Unity also sends
                    // OnTriggerStay2D while the overlap lasts and OnTriggerExit2D when it ends;
                    // here a trigger pair that stops overlapping is dropped without any message at
                    // the removal loop below.
                    if (trigger)
                    {
                        if (sep < 0f)
                        {
                            if (!existing)
                            {
                                contact = new Contact();
                                contact.trigger = true;
                                s_contacts[key] = contact;
                                contact.seen = true;
                                Send(Targets(a), "OnTriggerEnter2D", b.col);
                                Send(Targets(b), "OnTriggerEnter2D", a.col);
                                RefreshAll();
                            }
                            contact.seen = true;
                        }
                        continue;
                    }
                    // A solid contact lasts while the boxes stay within Skin of each other, but
                    // unlike Unity no OnCollisionStay2D is sent for it; only enter and exit
                    // messages are delivered.
                    if (sep >= 0f && !(existing && sep < Skin))
                    {
                        continue;
                    }
                    if (!existing)
                    {
                        contact = new Contact();
                        s_contacts[key] = contact;
                        contact.seen = true;
                        // Scripts run here, in the middle of a sub-step, while later pairs are
                        // still unchecked, and can fire again in later sub-steps of the same fixed
                        // step. Unity delivers its contact callbacks after the simulation step
                        // instead.
                        Enter(a, b, contact, nx, ny);
                        // The scripts may have moved, switched off or re-typed anything: look again.
                        RefreshAll();
                        if (!a.usable || !b.usable || !Eligible(a, b, out trigger) || trigger)
                        {
                            continue;
                        }
                        sep = Box2.Separation(a.box, b.box, out nx, out ny);
                        if (sep < 0f)
                        {
                            Resolve(a, b, -sep, nx, ny, true);
                        }
                    }
                    else
                    {
                        contact.seen = true;
                        if (sep < 0f)
                        {
                            Resolve(a, b, -sep, nx, ny, false);
                        }
                    }
                }
            }
            List<ColliderPair<Collider2D>> gone = null;
            foreach (KeyValuePair<ColliderPair<Collider2D>, Contact> kv in s_contacts)
            {
                if (!kv.Value.seen)
                {
                    if (gone == null)
                    {
                        gone = new List<ColliderPair<Collider2D>>();
                    }
                    gone.Add(kv.Key);
                }
            }
            if (gone == null)
            {
                return;
            }
            foreach (ColliderPair<Collider2D> p in gone)
            {
                Contact c = s_contacts[p];
                s_contacts.Remove(p);
                if (!c.trigger)
                {
                    Send(c.sideA, "OnCollisionExit2D", c.forA);
                    Send(c.sideB, "OnCollisionExit2D", c.forB);
                }
            }
        }

        // Solid pairs need a dynamic body on one side; trigger pairs need any non-static body.
        static bool Eligible(Shape a, Shape b, out bool trigger)
        {
            trigger = a.trigger || b.trigger;
            if (a.body != null && ReferenceEquals(a.body, b.body))
            {
                return false;
            }
            RigidbodyType2D ka = a.kind;
            RigidbodyType2D kb = b.kind;
            if (trigger)
            {
                return ka != RigidbodyType2D.Static || kb != RigidbodyType2D.Static;
            }
            return ka == RigidbodyType2D.Dynamic || kb == RigidbodyType2D.Dynamic;
        }

        static RigidbodyType2D Kind(Rigidbody2D rb)
        {
            if (rb == null || !rb.gameObject.activeInHierarchy)
            {
                return RigidbodyType2D.Static;
            }
            return rb.bodyType;
        }

        static void Enter(Shape a, Shape b, Contact contact, float nx, float ny)
        {
            float px, py;
            Box2.ContactPoint(a.box, b.box, nx, ny, out px, out py);
            Vector2 va = a.body != null ? a.body.velocity : Vector2.zero;
            Vector2 vb = b.body != null ? b.body.velocity : Vector2.zero;
            contact.sideA = Targets(a);
            contact.sideB = Targets(b);
            contact.forA = Describe(b, new Vector2(vb.x - va.x, vb.y - va.y), px, py);
            contact.forB = Describe(a, new Vector2(va.x - vb.x, va.y - vb.y), px, py);
            Send(contact.sideA, "OnCollisionEnter2D", contact.forA);
            Send(contact.sideB, "OnCollisionEnter2D", contact.forB);
        }

        // What one side is told about the other side.
        static Collision2D Describe(Shape other, Vector2 relativeVelocity, float px, float py)
        {
            Collision2D c = new Collision2D();
            c.m_gameObject = other.body != null ? other.body.gameObject : other.col.gameObject;
            c.m_relativeVelocity = relativeVelocity;
            ContactPoint2D point = new ContactPoint2D();
            point.m_point = new Vector2(px, py);
            c.m_contacts = new ContactPoint2D[] { point };
            return c;
        }

        // The collider's object and its body's object (once each).
        static GameObject[] Targets(Shape s)
        {
            GameObject go = s.col.gameObject;
            if (s.body == null || ReferenceEquals(s.body.gameObject, go))
            {
                return new GameObject[] { go };
            }
            return new GameObject[] { go, s.body.gameObject };
        }

        static void Send(GameObject[] targets, string method, object arg)
        {
            if (targets == null)
            {
                return;
            }
            foreach (GameObject go in targets)
            {
                if (go != null)
                {
                    Host.Send(go, method, arg);
                }
            }
        }

        // Moves the dynamic side(s) out of the overlap (n points from b to a) and stops them, or
        // bounces them on a first contact when a material is bouncy.
        static void Resolve(Shape a, Shape b, float depth, float nx, float ny, bool enter)
        {
            bool moveA = a.kind == RigidbodyType2D.Dynamic;
            bool moveB = b.kind == RigidbodyType2D.Dynamic;
            if (!moveA && !moveB)
            {
                return;
            }
            float shareA = moveA ? 1f : 0f;
            float shareB = moveB ? 1f : 0f;
            if (moveA && moveB)
            {
                float total = a.body.mass + b.body.mass;
                shareA = b.body.mass / total;
                shareB = a.body.mass / total;
            }
            float bounce = Math.Max(Bounciness(a), Bounciness(b));
            if (moveA)
            {
                Push(a.body, nx * depth * shareA, ny * depth * shareA, nx, ny, enter, bounce);
                NoteSupport(a.body, b.box, nx, ny);
            }
            if (moveB)
            {
                Push(b.body, -nx * depth * shareB, -ny * depth * shareB, -nx, -ny, enter, bounce);
                NoteSupport(b.body, a.box, -nx, -ny);
            }
        }

        static float Bounciness(Shape s)
        {
            PhysicsMaterial2D m = s.col.sharedMaterial;
            if (m == null && s.body != null)
            {
                m = s.body.sharedMaterial;
            }
            return m != null ? m.bounciness : 0f;
        }

        static void Push(Rigidbody2D rb, float dx, float dy, float nx, float ny, bool enter, float bounce)
        {
            RigidbodyConstraints2D k = rb.constraints;
            if ((k & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                dx = 0f;
            }
            if ((k & RigidbodyConstraints2D.FreezePositionY) != 0)
            {
                dy = 0f;
            }
            if (dx != 0f || dy != 0f)
            {
                MoveBody(rb, dx, dy, 0f, 0f, 0f);
            }
            float ux, uy;
            Up(rb, out ux, out uy);
            if (nx * ux + ny * uy >= 0.5f)
            {
                rb.m_supported = true;
            }
            Vector2 v = rb.velocity;
            float vn = v.x * nx + v.y * ny;
            // A bounce is given only on the sub-step where the contact begins and only above
            // BounceSpeed. In every other case the whole velocity and spin are zeroed, so unlike
            // Unity the body keeps no speed along the surface and gets no friction or contact
            // torque.
            if (enter && bounce > 0f && -vn * bounce > BounceSpeed)
            {
                rb.velocity = new Vector2(v.x - (1f + bounce) * vn * nx, v.y - (1f + bounce) * vn * ny);
                return;
            }
            rb.velocity = Vector2.zero;
            rb.angularVelocity = 0f;
        }

        // Unit vector against the body's gravity ((0,1) when it has none).
        static void Up(Rigidbody2D rb, out float ux, out float uy)
        {
            Vector2 g = Physics2D.gravity;
            float gx = -g.x * rb.gravityScale, gy = -g.y * rb.gravityScale;
            float l = Length(gx, gy);
            if (l < 1e-6f)
            {
                ux = 0f;
                uy = 1f;
                return;
            }
            ux = gx / l;
            uy = gy / l;
        }

        // ---- settling ----

        static void SettleResting()
        {
            foreach (Rigidbody2D rb in s_bodies)
            {
                if (!Alive(rb) || rb.bodyType != RigidbodyType2D.Dynamic
                    || (rb.constraints & RigidbodyConstraints2D.FreezeRotation) != 0)
                {
                    rb.m_restSteps = 0;
                    continue;
                }
                // In Unity a body overhanging an edge tips over through contact torque. Here it is
                // moved along the surface, with no rotation, by its overhang plus 0.05, so it
                // drops straight down on later steps.
                if (rb.m_supported && SlideOffEdge(rb))
                {
                    rb.m_restSteps = 0;
                    continue;
                }
                Vector2 v = rb.velocity;
                if (rb.m_supported && Length(v.x, v.y) < RestSpeed && Math.Abs(rb.angularVelocity) < RestSpin)
                {
                    rb.m_restSteps++;
                }
                else
                {
                    rb.m_restSteps = 0;
                }
                // Settle turns the body about its lowest corner onto a face in a single move and
                // zeroes its motion. In Unity, a box on a corner falls over under gravity and
                // contact forces across many steps.
                if (rb.m_restSteps >= RestSteps)
                {
                    Settle(rb);
                }
            }
        }

        static void NoteSupport(Rigidbody2D rb, Box2 other, float nx, float ny)
        {
            float ux, uy;
            Up(rb, out ux, out uy);
            if (nx * ux + ny * uy < 0.5f)
            {
                return;
            }
            List<Box2> list;
            if (!s_supports.TryGetValue(rb, out list))
            {
                list = new List<Box2>();
                s_supports[rb] = list;
            }
            list.Add(other);
        }

        // A body whose centre of mass is beyond the edge of everything it rests on does not stay
        // there: it is moved off that edge along the surface, and gravity takes it.
        static bool SlideOffEdge(Rigidbody2D rb)
        {
            List<Box2> supports;
            if (!s_supports.TryGetValue(rb, out supports) || supports.Count == 0)
            {
                return false;
            }
            float upX, upY;
            Up(rb, out upX, out upY);
            float tx = upY, ty = -upX;
            float cx, cy;
            CenterOfMass(rb, out cx, out cy);
            float c = cx * tx + cy * ty;
            float nearest = float.PositiveInfinity, shift = 0f;
            foreach (Box2 box in supports)
            {
                float min, max;
                Extent(box, tx, ty, out min, out max);
                if (c >= min && c <= max)
                {
                    return false;
                }
                float gap = c < min ? min - c : c - max;
                if (gap < nearest)
                {
                    nearest = gap;
                    float bodyMin = float.PositiveInfinity, bodyMax = float.NegativeInfinity;
                    foreach (Shape s in s_bodyShapes[rb])
                    {
                        if (s.trigger || !s.usable)
                        {
                            continue;
                        }
                        float smin, smax;
                        Extent(s.box, tx, ty, out smin, out smax);
                        bodyMin = Math.Min(bodyMin, smin);
                        bodyMax = Math.Max(bodyMax, smax);
                    }
                    shift = c < min ? min - bodyMax - 0.05f : max - bodyMin + 0.05f;
                }
            }
            MoveBody(rb, tx * shift, ty * shift, 0f, 0f, 0f);
            return true;
        }

        static void Extent(Box2 box, float tx, float ty, out float min, out float max)
        {
            min = float.PositiveInfinity;
            max = float.NegativeInfinity;
            for (int i = 0; i < 4; i++)
            {
                float x, y;
                box.Corner(i, out x, out y);
                float d = x * tx + y * ty;
                min = Math.Min(min, d);
                max = Math.Max(max, d);
            }
        }

        // A box resting on a corner falls onto a face: back onto the face it leans from while its
        // centre of mass is above the supporting corner's inner side, else over onto the next face.
        // It turns about that corner, then is lifted so its lowest point stays on the surface.
        static void Settle(Rigidbody2D rb)
        {
            float upX, upY;
            Up(rb, out upX, out upY);
            Vector2 g = Physics2D.gravity;
            if (Length(g.x, g.y) * Math.Abs(rb.gravityScale) < 1e-6f)
            {
                return;
            }
            Shape pivotShape;
            float px, py;
            float low = Lowest(rb, upX, upY, out px, out py, out pivotShape);
            if (pivotShape == null)
            {
                return;
            }
            // Surface direction t (up turned a quarter turn clockwise) and the box's angle to it.
            float tx = upY, ty = -upX;
            Box2 box = pivotShape.box;
            float phi = (float)Math.Atan2(tx * box.uy - ty * box.ux, tx * box.ux + ty * box.uy) * Deg;
            float phi0 = (float)Math.Round(phi / 90f) * 90f;
            float delta = phi - phi0;
            if (Math.Abs(delta) < 0.01f)
            {
                return;
            }
            float cx, cy;
            CenterOfMass(rb, out cx, out cy);
            float off = (cx - px) * tx + (cy - py) * ty;
            float turn;
            if (Math.Abs(off) < 1e-4f)
            {
                turn = -delta;
            }
            else
            {
                float dir = off > 0f ? -1f : 1f;      // centre right of the corner: falls clockwise
                turn = (-delta * dir > 0f) ? -delta : dir * 90f - delta;
            }
            MoveBody(rb, 0f, 0f, turn, px, py);
            float nx, ny;
            Shape unused;
            float low2 = Lowest(rb, upX, upY, out nx, out ny, out unused);
            MoveBody(rb, upX * (low - low2), upY * (low - low2), 0f, 0f, 0f);
            rb.velocity = Vector2.zero;
            rb.angularVelocity = 0f;
        }

        // The lowest corner of the body's solid boxes along up; returns its height along up.
        static float Lowest(Rigidbody2D rb, float upX, float upY, out float px, out float py, out Shape shape)
        {
            float best = float.PositiveInfinity;
            px = 0f;
            py = 0f;
            shape = null;
            foreach (Shape s in s_bodyShapes[rb])
            {
                if (s.trigger || !s.usable)
                {
                    continue;
                }
                for (int i = 0; i < 4; i++)
                {
                    float x, y;
                    s.box.Corner(i, out x, out y);
                    float d = x * upX + y * upY;
                    if (d < best - 1e-5f)
                    {
                        best = d;
                        px = x;
                        py = y;
                        shape = s;
                    }
                }
            }
            return best;
        }

        // ---- body helpers ----

        // Moves the body's transform by (dx, dy) and turns it by angle degrees about (ox, oy).
        static void MoveBody(Rigidbody2D rb, float dx, float dy, float angle, float ox, float oy)
        {
            Transform t = rb.transform;
            Vector3 p = t.position;
            float x = p.x, y = p.y;
            if (angle != 0f)
            {
                float r = angle / Deg;
                float cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
                float rx = x - ox, ry = y - oy;
                x = ox + rx * cos - ry * sin;
                y = oy + rx * sin + ry * cos;
                t.rotation = Quaternion.AngleAxis(angle, Vector3.forward) * t.rotation;
            }
            t.position = new Vector3(x + dx, y + dy, p.z);
            RefreshBody(rb);
        }

        static void RefreshBody(Rigidbody2D rb)
        {
            List<Shape> list;
            if (!s_bodyShapes.TryGetValue(rb, out list))
            {
                return;
            }
            foreach (Shape s in list)
            {
                s.box.Set(s.col);
            }
        }

        static void RefreshAll()
        {
            foreach (Shape s in s_shapes)
            {
                s.Refresh();
            }
        }

        // World centre of mass: the set centerOfMass, else the area centre of the solid boxes.
        static void CenterOfMass(Rigidbody2D rb, out float x, out float y)
        {
            if (rb.HasCenterOfMass)
            {
                Vector2 c = rb.centerOfMass;
                Vector3 w = rb.transform.TransformPoint(new Vector3(c.x, c.y, 0f));
                x = w.x;
                y = w.y;
                return;
            }
            float sx = 0f, sy = 0f, sa = 0f;
            List<Shape> list;
            if (s_bodyShapes.TryGetValue(rb, out list))
            {
                foreach (Shape s in list)
                {
                    if (s.trigger)
                    {
                        continue;
                    }
                    float a = Math.Max(s.box.Area, 1e-6f);
                    sx += s.box.cx * a;
                    sy += s.box.cy * a;
                    sa += a;
                }
            }
            if (sa > 0f)
            {
                x = sx / sa;
                y = sy / sa;
                return;
            }
            Vector3 p = rb.transform.position;
            x = p.x;
            y = p.y;
        }

        // Rotational inertia about the centre of mass: the mass spread over the solid boxes by area.
        static float Inertia(Rigidbody2D rb)
        {
            float cx, cy;
            CenterOfMass(rb, out cx, out cy);
            float sum = 0f, area = 0f;
            List<Shape> list;
            if (s_bodyShapes.TryGetValue(rb, out list))
            {
                foreach (Shape s in list)
                {
                    if (s.trigger)
                    {
                        continue;
                    }
                    float a = s.box.Area;
                    float w = 2f * s.box.hx, h = 2f * s.box.hy;
                    float dx = s.box.cx - cx, dy = s.box.cy - cy;
                    sum += a * ((w * w + h * h) / 12f + dx * dx + dy * dy);
                    area += a;
                }
            }
            float i = area > 1e-6f ? rb.mass * sum / area : rb.mass / 6f;
            return Math.Max(i, 1e-4f);
        }

        // Distance from the body's position to its farthest box corner.
        static float Radius(Rigidbody2D rb)
        {
            List<Shape> list;
            if (!s_bodyShapes.TryGetValue(rb, out list))
            {
                return 0f;
            }
            Vector3 p = rb.transform.position;
            float r = 0f;
            foreach (Shape s in list)
            {
                r = Math.Max(r, Length(s.box.cx - p.x, s.box.cy - p.y) + Length(s.box.hx, s.box.hy));
            }
            return r;
        }

        static bool Usable(Collider2D c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        static float Length(float x, float y)
        {
            return (float)Math.Sqrt(x * x + y * y);
        }
    }
}
