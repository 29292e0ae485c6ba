/*
 * A rim collider of the Trash mode's can. The first bottle touch after ResetCollider tells the
 * score checker that the throw is no longer ringless (a clean throw scores +2, a rim touch +1);
 * ResetCollider re-arms it for the next throw.
 */
using UnityEngine;

public class TargetSafe : MonoBehaviour
{
    [SerializeField]
    private TrashModeScoreChecker m_scoreChecker;

    private bool m_isTouched;

    public void ResetCollider()
    {
        m_isTouched = false;
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (m_isTouched)
        {
            return;
        }

        if (coll.gameObject.GetComponent<WaterBottle>())
        {
            m_isTouched = true;
            m_scoreChecker.m_isRingless = false;
        }
    }
}
