/*
 * Badge progress window. On each enable it redraws every badge bar from the stored BadgeIndex and
 * the total trophy count, then shows the next badge's coin and multiplier rewards unless all five
 * badges are earned. Bars are first reset to a greyed base state; earlier badges are then marked
 * complete and the current one gets a partial fill. The button callback opens the leaderboard,
 * shares a photo, or closes the popup and unhighlights the badge button.
 */
using UnityEngine;
using UnityEngine.UI;

public class FlippyBadgesWindow : MonoBehaviour 
{
    /// <summary>
    /// Indexed in badge order. The completed-badge loop reads entries up to BadgeIndex - 1, so
    /// BadgeIndex must not exceed this array's length.
    /// </summary>
    [SerializeField] private BadgeBarStatus[] m_BadgeBars;
    /// <summary>
    /// Read at fixed slots: text colours 0 current, 1 complete, 2 locked; fill colours 0 locked, 1
    /// complete.
    /// </summary>
    [SerializeField] private Color[] m_textColors, m_fillColors;

    [Header("UI")]
    [SerializeField] private Text m_BadgeAwardsTxt;
    [SerializeField] private CanvasGroup m_NextBadgeAwardsCgroup;
    [SerializeField] private GameObject m_MoreBadgesTxt;
    [Space]
    [SerializeField] private Text m_MultiplierTxt;
    [SerializeField] private Text m_PlusCoinsTxt;

    public int getBadgePoint(int _getIndex)
    {
        return m_BadgeBars [_getIndex].m_badgePoints;
    }

    private Color getGreyOutColor
    {
        get
        {
            float _colorVal = 0.25f;
            return new Color (_colorVal, _colorVal, _colorVal, 1);
        }
    }

    private void OnEnable()
    {
        int _badgeIndex = PlayerPrefs.GetInt ("BadgeIndex");
        int _maxBadge = 5;
        // BadgeIndex counts earned badges; 5 means all are earned, which hides the next-award
        // section.
        bool _isFinished = _badgeIndex == _maxBadge;

        // Initialize
        foreach (BadgeBarStatus _badge in m_BadgeBars)
        {
            // Every bar first gets the locked look, so the passes below only need to override the
            // earned and current badges.
            _badge.m_BarImage.color = m_fillColors [0];
            _badge.m_ReqText.color = m_textColors [2];
            // Each locked bar shows the same overall trophy total against its own maximum, for
            // example 40 / 100.
            _badge.m_ReqText.text = GameScene.instance.getTotalTrophies.ToString ()+" / "+_badge.m_trophiesMax.ToString ();
            _badge.m_BadgeImage.color = getGreyOutColor;
            _badge.m_glowObject.SetActive (false);
            _badge.m_BadgeGroup.alpha = 0.5f;
            _badge.m_TrophiesBar.fillAmount = 0;
        }

        // Badges below BadgeIndex are complete. With BadgeIndex 2, bars 0 and 1 show COMPLETE and
        // only bar 1, the latest earned, glows.
        for (int i = 0; i < _badgeIndex; i++)
        {
            BadgeBarStatus _badge = m_BadgeBars [i];
            _badge.m_BadgeGroup.alpha = 1;
            _badge.m_ReqText.color = m_textColors [1];
            _badge.m_BarImage.color = m_fillColors [1];
            _badge.m_glowObject.SetActive (i == _badgeIndex - 1);
            _badge.m_BadgeImage.color = Color.white;
            _badge.m_TrophiesBar.fillAmount = 1;
            _badge.m_ReqText.text = "COMPLETE";
        }

        // Current badge
        if (_badgeIndex < m_BadgeBars.Length)
        {
            // The bar at BadgeIndex is the one in progress; this step is skipped once every bar is
            // earned.
            BadgeBarStatus _badge = m_BadgeBars [_badgeIndex];
            _badge.m_BadgeGroup.alpha = 1;
            _badge.m_ReqText.color = m_textColors [0];
            _badge.m_BadgeImage.color = Color.white;
            // Lerp clamps t to 0..1, so 30 trophies against a max of 120 fills a quarter of the
            // bar, and any surplus stays full.
            _badge.m_TrophiesBar.fillAmount = Mathf.Lerp (0f, 1f, (float)GameScene.instance.getTotalTrophies / (float)_badge.m_trophiesMax);
        }

        m_MoreBadgesTxt.SetActive (_isFinished);

        m_BadgeAwardsTxt.text = _isFinished ? string.Empty : "NEXT BADGE AWARDS";
        m_NextBadgeAwardsCgroup.alpha = (_isFinished) ? 0 : 1;

        // Alpha was just set to exactly 0 or 1, so this branch runs only while badges remain.
        if (m_NextBadgeAwardsCgroup.alpha == 1) 
        {
            m_PlusCoinsTxt.text = "+" + GameScene.instance.getBadgeCoinsAmount (_badgeIndex);
            // Shows the stored multiplier plus one, so a missing or zero CoinMultiplier reads 1X
            // COIN.
            m_MultiplierTxt.text = string.Format ("{0}X COIN", PlayerPrefs.GetInt ("CoinMultiplier") + 1);
        }
    }

    public void ButtonCallback(int _getIndex)
    {
        switch(_getIndex)
        {
            case 0: // Open Leaderboard
                ZAudioMgr.Instance.PlaySFX (AudioClips.buttonDown);

                ZPlatformCenterMgr.Instance.ShowLeaderboardUI ("YOUR_LEADERBOARD_ID");
                break;

            case 1:// Share
                Debug.Log ("Share Photo");
                ZAudioMgr.Instance.PlaySFX (AudioClips.buttonDown);
                GameScene.instance.SharePhoto ();
                break;

            case 2: // Remove pop up.
                // Unlike the other two cases, closing plays no click sound.
                GameScene.instance.PopupObject.ClosePopup ();
                GameScene.instance.BadgeButtonUI.setHighlighted (false);
                break;
        }
    }

    /// <summary>
    /// Per-badge inspector data: the UI pieces that OnEnable restyles, plus point and trophy
    /// thresholds.
    /// </summary>
    [System.Serializable]
    private struct BadgeBarStatus
    {
        public CanvasGroup m_BadgeGroup;
        [Space]
        public GameObject m_glowObject;
        public Image m_BarImage;
        public Text m_ReqText;
        public Image m_BadgeImage;
        public Image m_TrophiesBar;
        [Space]
        public int m_badgePoints;
        public int m_trophiesMax;
    }
}
