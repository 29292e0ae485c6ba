/*
 * Obstacle that rolls a new choice and new trigger distances each time it is enabled. In Update it
 * compares its x with the WaterBottle's x. Once inside the show distance, it tweens to
 * m_buriedYPos. If it was chosen to strike, once inside the strike distance it jumps to y 5.25 and
 * drops back. Nothing runs while the bottle is dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VoiceCatObj : MonoBehaviour
{
    private float m_buriedYPos = -19.75f;

    private bool m_isPrepared;
    private bool m_isStrike;
    private bool m_toStrike;

    private float m_BottleDistToShow;
    private float m_BottleDistToStrike;

    #region Unity_CallBack

    private void OnEnable()
    {
        // Random.Range(0, 100) returns 0 to 99, so only 51 to 99 strike: a 49 in 100 chance.
        m_toStrike = Random.Range(0, 100) > 50 ? true : false;
        m_isPrepared = false;
        m_isStrike = false;

        m_BottleDistToShow = Random.Range(8.5f, 12.0f + 4.65f);
        m_BottleDistToStrike = Random.Range(2.75f, 6.0f);
    }

    private void Update()
    {
        if (!GameScene.instance.bottleDead)
        {
            CatBehavior();
        }
    }
    #endregion

    private void CatBehavior()
    {
        if (!m_isPrepared)
        {
            if (this.transform.position.x < WaterBottle.Instance.transform.position.x + m_BottleDistToShow)
            {
                m_isPrepared = true;

                LeanTween.cancel(this.gameObject);
                LeanTween.moveY(this.gameObject, m_buriedYPos, 0.5f).setEase(LeanTweenType.easeOutSine);
            }
        }

        if (m_toStrike && !m_isStrike)
        {
            if (this.transform.position.x < WaterBottle.Instance.transform.position.x + m_BottleDistToStrike)
            {
                LeanTween.cancel(this.gameObject);

                // The coroutine sets m_isStrike before its first yield, so later frames skip this
                // branch. The stop only matters if it was already running.
                StopCoroutine("CatJumpSequence");
                StartCoroutine("CatJumpSequence");
            }
        }
    }

    private IEnumerator CatJumpSequence()
    {
        float _jumpTime = 0.525f;

        m_isStrike = true;
        LeanTween.moveY(this.gameObject, 5.25f, _jumpTime).setEase(LeanTweenType.easeInOutQuad);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.fastSwoosh, 1f);
        yield return new WaitForSeconds(_jumpTime);
        LeanTween.moveY(this.gameObject, m_buriedYPos, 0.5f).setEase(LeanTweenType.easeInOutSine);
    }
}
