/*
 * Gives one point per activation. The collider's enabled flag doubles as the already-scored
 * marker, and it is reset on each enable.
 */
using UnityEngine;

public class VoicePipeObj : MonoBehaviour
{
    [SerializeField] private BoxCollider2D m_scoreCollider = null;

    #region Unity_CallBack
    private void OnEnable()
    {
        m_scoreCollider.enabled = true;
    }
    #endregion

    public void scoreFunction()
    {
        if (!m_scoreCollider.enabled) return;

        m_scoreCollider.enabled = false;
        GameScene.instance.Score(1);
    }
}
