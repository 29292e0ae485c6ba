/*
 * Bobs a rect up and down around its starting anchored position along a sine of elapsed time. It
 * updates every frame and immediately on re-enable.
 */
using UnityEngine;

public class RectTweenUpDown : MonoBehaviour 
{
    [SerializeField] private RectTransform m_RectTransform;
    private Vector2 m_NormalPos;

    [SerializeField] private float m_amplitude, m_magnitude;

    private bool m_isInit;

    void Start() 
    {
        // Captured once, so the centre of the bob stays fixed even though the position changes
        // every frame.
        m_NormalPos = m_RectTransform.anchoredPosition;
        ManipulateSin ();

        m_isInit = true;
    }

    private void OnEnable()
    {
        if (m_isInit)
            ManipulateSin ();
    }

    void Update() 
    {
        ManipulateSin ();
    }

    private void ManipulateSin()
    {
        m_RectTransform.anchoredPosition = new Vector2 (m_NormalPos.x, m_NormalPos.y + getSin);
    }

    private float getSin
    {
        get
        {
            // m_amplitude multiplies time and m_magnitude multiplies the result: values 2 and 10
            // swing ±10 units with a period of π seconds.
            return Mathf.Sin (Time.time * m_amplitude) * m_magnitude;
        }
    }
}
