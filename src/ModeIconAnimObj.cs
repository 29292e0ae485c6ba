/*
 * Shows a mode's icon from a set of sprite frames, either as a single chosen frame or as a looping
 * sequence that advances one frame every m_animDelay seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ModeIconAnimObj : MonoBehaviour
{
    [SerializeField]
    private Image m_ImageComponent;

    [SerializeField]
    private Sprite[] m_frames;

    [SerializeField]
    private float m_animDelay;

    /// <summary>
    /// Set in Start. OnEnable runs before Start on first activation, so this flag leaves that first
    /// setup to Start and lets later re-enables run it.
    /// </summary>
    bool m_isInit;

    public Sprite[] frames
    {
        get { return m_frames; }
        set { m_frames = value; }
    }

    int m_currentFrameIndex;

    private void OnEnable()
    {
        if (m_isInit) initAnimation();
    }

    private void Start()
    {
        m_isInit = true;
        initAnimation();
    }

    public void setFrame(Sprite _getFrame)
    {
        m_ImageComponent.sprite = _getFrame;
    }

    public void initFramesFromEditor(Sprite[] _getFrames)
    {
        m_frames = _getFrames;
        // Shows the middle frame: with 5 frames, 5 / 2 is 2 in integer division, so frame 2 is
        // shown.
        m_ImageComponent.sprite = _getFrames[Mathf.RoundToInt(_getFrames.Length / 2)];
    }

    void refreshFrame()
    {
        m_ImageComponent.sprite = m_frames[m_currentFrameIndex];
    }

    void initAnimation()
    {
    }

    IEnumerator AnimSequence()
    {
        m_currentFrameIndex = 0;

        while (true)
        {
            refreshFrame();
            yield return new WaitForSeconds(m_animDelay);
            // Wraps back to 0 after the last frame, so 3 frames play 0, 1, 2, 0 and so on.
            m_currentFrameIndex = (int)Mathf.Repeat(m_currentFrameIndex + 1, m_frames.Length);
        }
    }
}
