/*
 * Bounces the trash can once after a score: GameMode_Trash sets m_willAnimate, and the next
 * Update clears it and plays a short squash of the can's scale.
 */
using UnityEngine;

public class TrashModeAnimate : MonoBehaviour
{
    public bool m_willAnimate;

    private Vector3 m_normalScale;

    private void Awake()
    {
        m_normalScale = transform.localScale;
    }

    private void Update()
    {
        if (m_willAnimate)
        {
            m_willAnimate = false;

            LeanTween.cancel(gameObject);
            transform.localScale = m_normalScale;
            Vector3 l_squash = new Vector3(m_normalScale.x * 1.15f, m_normalScale.y * 0.85f, m_normalScale.z);
            LeanTween.scale(gameObject, l_squash, 0.1f).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeInOutQuad);
        }
    }
}
