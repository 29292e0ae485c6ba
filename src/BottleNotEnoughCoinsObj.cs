/*
 * Popup that shows how many more coins a bottle needs, refreshed on each enable, with a button
 * that opens the coin purchase popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class BottleNotEnoughCoinsObj : MonoBehaviour 
{
    [SerializeField] private Text m_bodyText;

    private void OnEnable()
    {
        m_bodyText.text = string.Format ("YOU NEED {0} MORE COINS TO UNLOCK A BOTTLE. DO YOU WANT TO BUY SOME COINS?", GameScene.instance.getCoinsLeftToUnlockBottle);
    }

    public void buttonCallback(int _getIndex)
    {
        // Only index 0 acts; any other index does nothing.
        switch(_getIndex)
        {
            case 0:
                GameScene.instance.InitiatePopUp (PopUps.CoinsIAP);
                break;
        }
    }
}
