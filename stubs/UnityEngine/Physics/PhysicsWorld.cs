// Internal part that the 2D and 3D physics steps share (no Unity type of its own): their hook into the
// host loop, the bodies and collider shapes gathered each fixed step, and the split of the step into
// sub-steps.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal abstract class PhysicsWorld<TBody, TCollider, TShape, TContact>
        where TBody : Component where TCollider : Component where TShape : class
    {
        const float MaxMove = 0.1f;        // largest move of a body's edge per sub-step
        const int MaxSubSteps = 32;

        static readonly Action s_clear = Clear;
        protected static readonly Dictionary<ColliderPair<TCollider>, TContact> s_contacts = new Dictionary<ColliderPair<TCollider>, TContact>();
        protected static readonly List<TShape> s_shapes = new List<TShape>();
        protected static readonly List<TBody> s_bodies = new List<TBody>();
        protected static readonly Dictionary<TBody, List<TShape>> s_bodyShapes =
            new Dictionary<TBody, List<TShape>>(ReferenceEqualityComparer.Instance);

        // Hooks the step into the host loop (once) and the scene unload into the clear-up.
        protected static void Register(Action step)
        {
            if (!Host.FixedStepHooks.Contains(step))
            {
                Host.FixedStepHooks.Add(step);
            }
            if (!Host.SceneUnloading.Contains(s_clear))
            {
                Host.SceneUnloading.Add(s_clear);
            }
        }

        static void Clear()
        {
            s_contacts.Clear();
            s_shapes.Clear();
            s_bodies.Clear();
            s_bodyShapes.Clear();
        }

        // One fixed step: gathers the active bodies and a shape for each collider (null for one that
        // takes no part); prepare turns the step's forces into velocity and tells the farthest a body
        // moves in the step; the sub-steps are then short enough that none moves more than MaxMove in
        // one (no tunnelling through thin boxes); settle ends the step.
        protected static void Run(Func<TCollider, TBody, TShape> shape, Func<float, float> prepare, Action<float> subStep, Action settle)
        {
            float dt = Time.fixedDeltaTime;
            if (dt <= 0f)
            {
                dt = 0.02f;
            }
            s_shapes.Clear();
            s_bodies.Clear();
            s_bodyShapes.Clear();
            foreach (TBody rb in Host.All<TBody>())
            {
                if (Alive(rb))
                {
                    s_bodies.Add(rb);
                    s_bodyShapes[rb] = new List<TShape>();
                }
            }
            foreach (TCollider c in Host.All<TCollider>())
            {
                TBody body = FindBody(c);
                TShape s = shape(c, body);
                if (s == null)
                {
                    continue;
                }
                s_shapes.Add(s);
                List<TShape> list;
                if (body != null && s_bodyShapes.TryGetValue(body, out list))
                {
                    list.Add(s);
                }
            }
            int n = (int)Math.Ceiling(prepare(dt) / MaxMove);
            n = Math.Max(1, Math.Min(MaxSubSteps, n));
            float h = dt / n;
            for (int i = 0; i < n; i++)
            {
                subStep(h);
            }
            settle();
        }

        // The collider's body: the nearest one on its object or a parent.
        protected static TBody FindBody(Component c)
        {
            Transform t = c.transform;
            while (t != null)
            {
                TBody rb = t.GetComponent<TBody>();
                if (rb != null)
                {
                    return rb;
                }
                t = t.parent;
            }
            return null;
        }

        protected static bool Alive(Component rb)
        {
            return rb != null && rb.gameObject.activeInHierarchy;
        }
    }
}
