// Stand-in for LTDescr (LeanTween tweening library): one running tween or delayed call, configured by its set* calls.
using System;
using UnityEngine;

public class LTDescr
{
    // The object the tween changes (null for a delayed call).
    internal GameObject m_target;
    internal bool m_bound;
    internal float m_time;
    internal float m_delay;
    internal LeanTweenType m_ease = LeanTweenType.linear;
    // 0: one run; n > 0: n runs (with ping-pong each way counts as one); -1: forever.
    internal int m_loopCount;
    internal bool m_pingPong;
    internal Action m_onComplete;

    // Reads the start value(s), when the delay has passed.
    internal Action m_begin;
    // Sets the value at a fraction of the way (0 = start value, 1 = end value).
    internal Action<float> m_apply;

    // Frames of 1/60 s add up to a little less than the time they span; as the engine's timers do, a
    // time counts as reached within this margin.
    private const float Epsilon = 1e-5f;

    internal int m_createdFrame;
    internal bool m_removed;
    private bool m_started;
    private float m_elapsed;
    private int m_runsDone;
    private bool m_backward;

    public LTDescr setDelay(float delay)
    {
        m_delay = delay;
        return this;
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        m_ease = easeType;
        return this;
    }

    public LTDescr setLoopCount(int loopCount)
    {
        m_loopCount = loopCount;
        return this;
    }

    // Back and forth; forever unless a loop count is (or was) given.
    public LTDescr setLoopPingPong()
    {
        m_pingPong = true;
        if (m_loopCount == 0)
        {
            m_loopCount = -1;
        }
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        m_onComplete = onComplete;
        return this;
    }

    public LTDescr setRepeat(int repeat)
    {
        m_loopCount = repeat;
        return this;
    }

    // Advances by dt of game time; true once the last run has ended (its end value set).
    internal bool Step(float dt)
    {
        m_elapsed += dt;
        if (!m_started)
        {
            if (m_elapsed + Epsilon < m_delay)
            {
                return false;
            }
            m_elapsed -= m_delay;
            m_started = true;
            if (m_begin != null)
            {
                m_begin();
            }
        }
        while (true)
        {
            if (m_time > 0f && m_elapsed + Epsilon < m_time)
            {
                Set(m_elapsed / m_time);
                return false;
            }
            Set(1f);
            m_runsDone++;
            if (m_loopCount >= 0 && m_runsDone >= Math.Max(1, m_loopCount))
            {
                return true;
            }
            if (m_pingPong)
            {
                m_backward = !m_backward;
            }
            if (m_time <= 0f)
            {
                m_elapsed = 0f;
                return false;
            }
            m_elapsed -= m_time;
        }
    }

    // A backward (ping-pong) run plays the forward one in reverse.
    private void Set(float fraction)
    {
        if (m_apply != null)
        {
            fraction = Math.Clamp(fraction, 0f, 1f);
            m_apply(LTEase.Apply(m_ease, m_backward ? 1f - fraction : fraction));
        }
    }
}
