/*
 * The hand of the Matrix tutorial. StartTapTutorial loops a quick press and release of the hand
 * ("TAP TO FLIP"); StartHoldTutorial loops a long press ("HOLD TO SPIN"). Like
 * TutorialHandAnimator it chains LeanTween steps and swaps the pressed and released sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class MatrixHandTutorial : MonoBehaviour
{
    public Sprite m_spriteDown;
    public Sprite m_spriteUp;

    private Vector3 m_normalScale;
    private float m_pressTime;

    private void Awake()
    {
        m_normalScale = transform.localScale;
    }

    private void OnDisable()
    {
        LeanTween.cancel(gameObject);
        transform.localScale = m_normalScale;
    }

    public void StartTapTutorial()
    {
        m_pressTime = 0.15f;
        AnimatePress();
    }

    public void StartHoldTutorial()
    {
        m_pressTime = 1.0f;
        AnimatePress();
    }

    private void AnimatePress()
    {
        LeanTween.cancel(gameObject);
        transform.localScale = m_normalScale;

        GetComponent<Image>().sprite = m_spriteDown;
        // The hand shrinks a little as it presses and stays down for the press time.
        LeanTween.scale(gameObject, m_normalScale * 0.85f, m_pressTime).setOnComplete(AnimateRelease);
    }

    private void AnimateRelease()
    {
        GetComponent<Image>().sprite = m_spriteUp;
        LeanTween.scale(gameObject, m_normalScale, 0.4f).setOnComplete(AnimatePress);
    }
}
