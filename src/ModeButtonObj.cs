/*
 * Runs an endless pulse on the button while it is enabled: wait 1.5 seconds, ease up toward scale
 * 1.1, wait 1.5 seconds, then ease back to 1. Each enable restarts the loop from scale 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModeButtonObj : MonoBehaviour 
{
    [SerializeField] private AnimationCurve m_AnimationCurve;
    [SerializeField] private RectTransform m_RectTransform;
    private float m_currentScale = 1;

    void OnEnable ()
    {
        // Stopping by name before starting leaves only one pulse loop running; StopCoroutine by
        // string only matches coroutines started by string.
        StopCoroutine ("ModeButtonTweening");
        StartCoroutine ("ModeButtonTweening");
    }

    private void RefreshScale()
    {
        // The Vector2 converts to a Vector3 with z set to 0, so only x and y carry the scale.
        transform.localScale = new Vector2 (m_currentScale, m_currentScale);
    }

    IEnumerator ModeButtonTweening()
    {
        float _setScale = 1.1f;
        m_currentScale = 1;
        RefreshScale ();

        while (true)
        {
            yield return new WaitForSeconds (1.5f);

            // Set Bigger
            float _currentTime = 0f;
            while (_currentTime < 1)
            {
                // Each step is the curve evaluated at that frame's deltaTime, so the curve maps
                // frame duration to step size rather than shaping progress over time.
                _currentTime = Mathf.MoveTowards(_currentTime, 1, m_AnimationCurve.Evaluate(Time.deltaTime));
                // Lerping from the current scale each frame compounds, so the scale closes on 1.1
                // faster than progress alone and lands on it exactly when progress reaches 1.
                m_currentScale = Mathf.Lerp (m_currentScale, _setScale, _currentTime);
                RefreshScale ();
                yield return new WaitForEndOfFrame ();
            }

            yield return new WaitForSeconds (1.5f);

            // Reset
            _currentTime = 1;
            while (_currentTime > 0 )
            {
                _currentTime = Mathf.MoveTowards(_currentTime, 0, m_AnimationCurve.Evaluate(Time.deltaTime));
                // Here the current scale is the end point, so as progress falls to 0 the scale
                // lands exactly on 1.
                m_currentScale = Mathf.Lerp (1, m_currentScale, _currentTime);
                RefreshScale ();
                yield return new WaitForEndOfFrame ();
            }
        }
    }
}
