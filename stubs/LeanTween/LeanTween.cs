// Stand-in for LeanTween (LeanTween tweening library): tweens of a GameObject's transform and alpha, and delayed calls,
// advanced every frame in game time by the stand-in engine's loop (Host.UpdateHooks), not by being placed in a scene.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeanTween : MonoBehaviour
{
    private static readonly List<LTDescr> s_tweens = new List<LTDescr>();

    static LeanTween()
    {
        Host.UpdateHooks.Add(Tick);
        Host.SceneUnloading.Add(reset);
    }

    // Runs once a frame after every Update: advances each tween by the frame's scaled time.
    private static void Tick()
    {
        if (s_tweens.Count == 0)
        {
            return;
        }
        float dt = Time.deltaTime;
        int frame = Time.frameCount;
        foreach (LTDescr d in s_tweens.ToArray())
        {
            if (d.m_removed)
            {
                continue;
            }
            if (d.m_bound && d.m_target == null)
            {
                Remove(d);
                continue;
            }
            // A tween started during this frame counts time from the next one.
            if (d.m_createdFrame == frame)
            {
                continue;
            }
            if (!d.Step(dt))
            {
                continue;
            }
            Remove(d);
            if (d.m_onComplete != null)
            {
                try
                {
                    d.m_onComplete();
                }
                catch (Exception e)
                {
                    // The tween is already off the list: the engine logs the exception (and keeps its
                    // stack in Host.Errors) and the other tweens go on, as Unity logs and carries on.
                    Host.Report(e);
                }
            }
        }
    }

    private static void Remove(LTDescr d)
    {
        d.m_removed = true;
        s_tweens.Remove(d);
    }

    private static LTDescr Add(GameObject gameObject, float time, Action begin, Action<float> apply)
    {
        LTDescr d = new LTDescr();
        d.m_target = gameObject;
        d.m_bound = gameObject != null;
        d.m_time = time;
        d.m_begin = begin;
        d.m_apply = apply;
        d.m_createdFrame = Time.frameCount;
        s_tweens.Add(d);
        return d;
    }

    private static float Lerp(float from, float to, float f)
    {
        return from + (to - from) * f;
    }

    private static Vector3 Lerp(Vector3 from, Vector3 to, float f)
    {
        return from + (to - from) * f;
    }

    // An angle read back from a rotation (0..360), moved by whole turns to lie within half a turn of the target,
    // so that a tween turns the short way (a half turn keeps the direction of the read value).
    private static float Nearest(float from, float to)
    {
        from = (float)Math.Round(from, 3);
        if (from >= 360f)
        {
            from -= 360f;
        }
        while (to - from > 180f)
        {
            from += 360f;
        }
        while (to - from < -180f)
        {
            from -= 360f;
        }
        return from;
    }

    private static Vector3 Nearest(Vector3 from, Vector3 to)
    {
        return new Vector3(Nearest(from.x, to.x), Nearest(from.y, to.y), Nearest(from.z, to.z));
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, delayTime, null, null).setOnComplete(callback);
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Add(gameObject, delayTime, null, null).setOnComplete(callback);
    }

    // Stops every tween of the object without calling its onComplete.
    public static void cancel(GameObject gameObject)
    {
        for (int i = s_tweens.Count - 1; i >= 0; i--)
        {
            LTDescr d = s_tweens[i];
            if (d.m_bound && ReferenceEquals(d.m_target, gameObject))
            {
                d.m_removed = true;
                s_tweens.RemoveAt(i);
            }
        }
    }

    // Stops every tween and delayed call.
    public static void reset()
    {
        foreach (LTDescr d in s_tweens)
        {
            d.m_removed = true;
        }
        s_tweens.Clear();
    }

    public static bool isTweening(GameObject gameObject)
    {
        foreach (LTDescr d in s_tweens)
        {
            if (d.m_bound && ReferenceEquals(d.m_target, gameObject))
            {
                return true;
            }
        }
        return false;
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = t.position, f => t.position = Lerp(from, to, f));
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        return Axis(gameObject, 0, to, time, t => t.position, (t, v) => t.position = v);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        return Axis(gameObject, 1, to, time, t => t.position, (t, v) => t.position = v);
    }

    public static LTDescr moveZ(GameObject gameObject, float to, float time)
    {
        return Axis(gameObject, 2, to, time, t => t.position, (t, v) => t.position = v);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = t.localPosition, f => t.localPosition = Lerp(from, to, f));
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Axis(gameObject, 0, to, time, t => t.localPosition, (t, v) => t.localPosition = v);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Axis(gameObject, 1, to, time, t => t.localPosition, (t, v) => t.localPosition = v);
    }

    public static LTDescr moveLocalZ(GameObject gameObject, float to, float time)
    {
        return Axis(gameObject, 2, to, time, t => t.localPosition, (t, v) => t.localPosition = v);
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = t.localScale, f => t.localScale = Lerp(from, to, f));
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        return Axis(gameObject, 0, to, time, t => t.localScale, (t, v) => t.localScale = v);
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        return Axis(gameObject, 1, to, time, t => t.localScale, (t, v) => t.localScale = v);
    }

    // Tweens localEulerAngles to the target, each angle the short way.
    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero;
        return Add(gameObject, time, () => from = Nearest(t.localEulerAngles, to), f => t.localEulerAngles = Lerp(from, to, f));
    }

    // rotateX/Y/Z tween one world euler angle to an absolute value (the short way), keeping the other two.
    public static LTDescr rotateX(GameObject gameObject, float to, float time)
    {
        return RotateAxis(gameObject, 0, to, time);
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        return RotateAxis(gameObject, 1, to, time);
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        return RotateAxis(gameObject, 2, to, time);
    }

    private static LTDescr RotateAxis(GameObject gameObject, int axis, float to, float time)
    {
        Transform t = gameObject.transform;
        Vector3 from = Vector3.zero;
        float fromAngle = 0f;
        return Add(gameObject, time, () =>
        {
            from = t.eulerAngles;
            fromAngle = Nearest(Get(from, axis), to);
        }, f => t.eulerAngles = With(from, axis, Lerp(fromAngle, to, f)));
    }

    // Tweens one axis (0 = x, 1 = y, 2 = z) of a transform's vector, keeping the other two as they stand each frame.
    private static LTDescr Axis(GameObject gameObject, int axis, float to, float time, Func<Transform, Vector3> get, Action<Transform, Vector3> set)
    {
        Transform t = gameObject.transform;
        float from = 0f;
        return Add(gameObject, time, () => from = Get(get(t), axis), f => set(t, With(get(t), axis, Lerp(from, to, f))));
    }

    private static float Get(Vector3 v, int axis)
    {
        return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
    }

    private static Vector3 With(Vector3 v, int axis, float a)
    {
        if (axis == 0)
        {
            v.x = a;
        }
        else if (axis == 1)
        {
            v.y = a;
        }
        else
        {
            v.z = a;
        }
        return v;
    }

    // Turns the object by `add` degrees about a world axis through its position (a relative spin).
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        float done = 0f;
        return Add(gameObject, time, () => done = 0f, f =>
        {
            float angle = add * f;
            t.rotation = Quaternion.AngleAxis(angle - done, axis) * t.rotation;
            done = angle;
        });
    }

    // Same about an axis of the object's own (local) frame.
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        Transform t = gameObject.transform;
        float done = 0f;
        return Add(gameObject, time, () => done = 0f, f =>
        {
            float angle = add * f;
            t.localRotation = t.localRotation * Quaternion.AngleAxis(angle - done, axis);
            done = angle;
        });
    }

    // Tweens the colour alpha of the object and its children: each SpriteRenderer's and UI Graphic's colour,
    // and the material colour of every other Renderer; each from its own alpha at the start.
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        List<Action<float>> setters = new List<Action<float>>();
        return Add(gameObject, time, () =>
        {
            setters.Clear();
            foreach (Renderer r in gameObject.GetComponentsInChildren<Renderer>(true))
            {
                SpriteRenderer sr = r as SpriteRenderer;
                if (sr != null)
                {
                    float from = sr.color.a;
                    setters.Add(f =>
                    {
                        Color c = sr.color;
                        c.a = Lerp(from, to, f);
                        sr.color = c;
                    });
                    continue;
                }
                Material m = r.material;
                if (m != null)
                {
                    float from = m.color.a;
                    setters.Add(f =>
                    {
                        Color c = m.color;
                        c.a = Lerp(from, to, f);
                        m.color = c;
                    });
                }
            }
            foreach (Graphic g in gameObject.GetComponentsInChildren<Graphic>(true))
            {
                float from = g.color.a;
                setters.Add(f =>
                {
                    Color c = g.color;
                    c.a = Lerp(from, to, f);
                    g.color = c;
                });
            }
        }, f =>
        {
            foreach (Action<float> set in setters)
            {
                set(f);
            }
        });
    }
}
