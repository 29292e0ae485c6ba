/*
 * Shows progress toward the next trophy score in the current game mode as a fill bar, a "score /
 * target" label and a trophy number, and slides the panel vertically in and out.
 * InitiateNextTrophy must run first, because it records the resting position and an off position
 * 220 units higher that every later move uses. UpdateTrophyTween refreshes the values and, if the
 * panel is still active, restarts a coroutine that slides the panel in, waits and slides it out.
 * NormalizePanel stops that coroutine and any LeanTween on the object, so returnToOffPos,
 * DisappearNotification and placeStaticAndUpdate can take over cleanly. RefreshTrophyStatus hides
 * the panel once the mode has no further trophy to reach.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NextTrophyPanel : MonoBehaviour {

    [SerializeField]
    Color[] m_barColors;

    [SerializeField]
    RectTransform m_RectTransform;

    [SerializeField]
    Text m_TrophiesCountText;

    [SerializeField]
    Text m_TrophyNumberText;

    /// <summary>
    /// Set by UpdateTrophyTween and read by UpdateTrophySequence; when true, the panel snaps to its
    /// resting position and stays there.
    /// </summary>
    bool m_gotTrophy = false;
    [SerializeField]
    Image m_TrophyBarImage;
    Vector2 m_normalPosition;

    Vector2 m_offPosition;


    public void InitiateNextTrophy()
    {
        // Both positions are in world space and stay at zero until this runs.
        m_normalPosition = transform.position;
        m_offPosition = new Vector2(m_normalPosition.x, m_normalPosition.y + 220f);

        transform.position = m_offPosition;
        gameObject.SetActive(false);
    }

    public void RefreshTrophyStatus()
    {
        int currentMode = GameScene.instance.GetCurrentMode();
        System.Collections.Generic.List<int> currentTrophyList = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_trophyScores;
        
        // The number of trophies already earned in this mode indexes the next threshold. With 3
        // thresholds and 3 earned, 3 > 2 hides the panel; an empty list also hides it.
        if (currentTrophyList.Count < 1 || GameScene.instance.TrophiesCount[currentMode] > (currentTrophyList.Count - 1))
        {
            gameObject.SetActive(false);
            return;
        }

        float trophyScore =currentTrophyList[GameScene.instance.TrophiesCount[currentMode]];
        float currScore = GameScene.instance.GetScore;

        m_TrophiesCountText.text = currScore.ToString() + " / " + trophyScore.ToString();

        // For example, a score of 45 against 60 gives 0.75. Image clamps fillAmount to 0..1, so
        // any score at or above the target shows a full bar in the second colour.
        m_TrophyBarImage.fillAmount = (currScore / trophyScore);
        m_TrophyBarImage.color = m_TrophyBarImage.fillAmount == 1f ? m_barColors[1] : m_barColors[0];

        // The displayed trophy number is 1-based: with none earned, it shows 1.
        m_TrophyNumberText.text = (1 + GameScene.instance.TrophiesCount[currentMode]).ToString();
    }

    public void UpdateTrophyTween(bool _gotTrophy = false)
    {
        RefreshTrophyStatus();
        // RefreshTrophyStatus may have deactivated the panel, and a coroutine cannot be started on
        // an inactive object.
        if (!gameObject.activeInHierarchy) return;

        m_gotTrophy = _gotTrophy;
        // Restarting by name ensures only one sequence runs; stopping by string only affects
        // coroutines started by string.
        StopCoroutine("UpdateTrophySequence");
        StartCoroutine("UpdateTrophySequence");
    }
    public void DisappearNotification()
    {
        NormalizePanel();
        gameObject.SetActive(false);
    }
    IEnumerator UpdateTrophySequence()
    {
        // start at off position.
        transform.position = m_offPosition;
        // Cancels tweens from an earlier sequence that would otherwise fight the new slide.
        LeanTween.cancel(gameObject);

        if (!m_gotTrophy)
        {
            LeanTween.moveY(gameObject, m_normalPosition.y, .5f).setEase(LeanTweenType.easeOutSine);
            // With this flag set, the panel stays shown and no timed slide-out follows.
            if (GameScene.instance.m_winTrophyNoInterrupt)
                yield break;

            // The 0.5 s slide-in runs during this 2.5 s wait.
            yield return new WaitForSeconds(2.5f);
            returnToOffPos();
            yield return new WaitForSeconds(.5f);
            gameObject.SetActive(false);
        }
        else
        {
            transform.position = m_normalPosition;
        }
    }

     public void placeStaticAndUpdate()
    {
        NormalizePanel();
        RefreshTrophyStatus();
        ChangeRectTransform(true);
    }

    public void ChangeRectTransform(bool _isStatic)
    {
        // A value of 1 pins the pivot and anchors to the top-right; 0.5 pins them to the
        // top-centre.
        float R = _isStatic ? 1f : 0.5f;
        m_RectTransform.pivot = new Vector2(R, 1f);
        m_RectTransform.anchorMin = new Vector2(R, 1f);
        m_RectTransform.anchorMax = new Vector2(R, 1f);
        m_RectTransform.position = new Vector2(0f, m_normalPosition.y);
        // In static mode, the panel sits 48 units lower than its anchored height.
        m_RectTransform.anchoredPosition = new Vector2(0f, m_RectTransform.anchoredPosition.y - (_isStatic ? 48f : 0f));
    }

    public void returnToOffPos(bool _bypassAnimation = false)
    {
        NormalizePanel();
        if (_bypassAnimation)
        {
            transform.position = m_offPosition;
            DisappearNotification();
        }
        else
        {
            // Deactivation happens through DisappearNotification when the slide-out completes.
            LeanTween.moveY(gameObject, m_offPosition.y, .5f).setEase(LeanTweenType.easeInSine).setOnComplete(DisappearNotification);
        }
    }

    void NormalizePanel()
    {
        StopCoroutine("UpdateTrophySequence");
        LeanTween.cancel(gameObject);
    }
}
