// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity engine): a curve sampled over its keys.
namespace UnityEngine
{
    public struct Keyframe
    {
        internal float m_time;
        internal float m_value;

        public Keyframe(float time, float value)
        {
            m_time = time;
            m_value = value;
        }
    }

    public class AnimationCurve
    {
        Keyframe[] m_keys;

        // Keys in time order; with none the curve is the straight line from (0, 0) to (1, 1).
        public AnimationCurve(params Keyframe[] keys)
        {
            m_keys = keys ?? new Keyframe[0];
        }

        // Straight lines between keys, flat before the first and after the last.
        public float Evaluate(float time)
        {
            if (m_keys.Length == 0)
            {
                return Mathf.Clamp01(time);
            }
            if (time <= m_keys[0].m_time)
            {
                return m_keys[0].m_value;
            }
            for (int i = 1; i < m_keys.Length; i++)
            {
                Keyframe a = m_keys[i - 1];
                Keyframe b = m_keys[i];
                if (time <= b.m_time)
                {
                    float span = b.m_time - a.m_time;
                    float t = span > 0f ? (time - a.m_time) / span : 1f;
                    return a.m_value + (b.m_value - a.m_value) * t;
                }
            }
            return m_keys[m_keys.Length - 1].m_value;
        }
    }
}
