/*
 * Base for tutorial finger animations. On the first Start it records where the finger rests. On
 * every later enable it puts the finger back there and shows the second sprite. Each time, it then
 * starts the subclass's InitTutorialAnim coroutine by name. Subclasses call
 * NormalizeTutorialFinger to cancel running tweens before they animate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class TutorialObj : MonoBehaviour
{
    #region Properties
    [Header("Finger")]
    [SerializeField] private Image m_FingerImg = null;
    [SerializeField] private Sprite[] m_FingerSprites = null;
    [SerializeField] private Transform m_FingerRectTransform = null;

    private Vector2 m_FingerNormalPos;

    /// <summary>
    /// Set at the end of the first Start. The first OnEnable runs before Start, so it is skipped,
    /// and only Start records the rest position.
    /// </summary>
    private bool m_isInit;


    #endregion

    #region Accessors
    public Image FingerImg => m_FingerImg;
    public Sprite[] FingerSprites => m_FingerSprites;

    public bool isInit => m_isInit;
    public Transform FingerRectTransform
    {
        get { return m_FingerRectTransform; }
        set { m_FingerRectTransform = value; }
    }

    public Vector2 FingerNormalPos => m_FingerNormalPos;

    #endregion

    #region Unity_CallBack
    private void Start()
    {
        NormalizeTutorial();

        m_isInit = true;
    }

    private void OnEnable()
    {
        if (m_isInit)
        {
            NormalizeTutorial();
        }
    }

    #endregion

    public abstract IEnumerator InitTutorialAnim();

    private void NormalizeTutorial()
    {
        // The first run captures the rest position. Later runs restore it, because a disable may
        // have left the finger partway through a tween.
        if(!m_isInit)
        {
            m_FingerNormalPos = m_FingerRectTransform.position;
        }
        else
        {
            m_FingerRectTransform.position = m_FingerNormalPos;
            // FingerSprites needs at least two entries.
            m_FingerImg.sprite = m_FingerSprites[1];
        }

        StartCoroutine("InitTutorialAnim");
    }

    public virtual void NormalizeTutorialFinger()
    {
        LeanTween.cancel(FingerRectTransform.gameObject);
        FingerRectTransform.position = FingerNormalPos;
    }
}
