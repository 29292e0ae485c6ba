/*
 * Each time it is enabled, fills the badge reward popup with the coin reward and a badge-tier
 * headline, both keyed by the stored BadgeIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class BadgeRewardWindow : MonoBehaviour 
{
    [SerializeField] private Text m_MultiplierTxt;
    [SerializeField] private Text m_CoinsTxt;
    [SerializeField] private Text m_BadgeGotTxt;
    
    private void OnEnable()
    {
        // The stored index counts badges earned, so subtracting one selects the badge just won; a
        // stored 1 shows BRONZE.
        int _badgeIndex = PlayerPrefs.GetInt("BadgeIndex") - 1;

        m_CoinsTxt.text = "+" + GameScene.instance.getBadgeCoinsAmount (_badgeIndex).ToString ();

        string _text = string.Empty;

        switch (_badgeIndex)
        {
            case 0:
                _text = "BRONZE";
                break;
            case 1:
                _text = "SILVER";
                break;
            case 2:
                _text = "GOLD";
                break;
            case 3:
                _text = "PLATINUM";
                break;
            // Index 4 and any value outside 0..3 show DIAMOND, including -1 when no BadgeIndex key
            // is stored.
            default:
                _text = "DIAMOND";
                break;
        }

        m_BadgeGotTxt.text = "YOU WIN " + _text + " BADGE!";
    }
}
