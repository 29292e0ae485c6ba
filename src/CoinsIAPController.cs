/*
 * Maps coin-pack button indices 0 to 5 onto the six coin purchase IDs held by the game manager,
 * then starts the in-app purchase for the chosen pack.
 */
using Stores;
using UnityEngine;

public class CoinsIAPController : MonoBehaviour 
{
    public void ButtonCallback(int _getIndex)
    {
        // The click sound plays before the switch, so it also sounds for an index outside 0 to 5,
        // which starts no purchase.
        ZAudioMgr.Instance.PlaySFX (AudioClips.buttonDown);

        switch (_getIndex) 
        {
            case 0:
                ZIAPMgr.Instance.InitInAppPurchase (ZGameMgr.instance.IAP_ID_COIN1);
                break;

            case 1:
                ZIAPMgr.Instance.InitInAppPurchase (ZGameMgr.instance.IAP_ID_COIN2);
                break;

            case 2:
                ZIAPMgr.Instance.InitInAppPurchase (ZGameMgr.instance.IAP_ID_COIN3);
                break;

            case 3:
                ZIAPMgr.Instance.InitInAppPurchase (ZGameMgr.instance.IAP_ID_COIN4);
                break;

            case 4:
                ZIAPMgr.Instance.InitInAppPurchase (ZGameMgr.instance.IAP_ID_COIN5);
                break; 

            case 5:
                ZIAPMgr.Instance.InitInAppPurchase (ZGameMgr.instance.IAP_ID_COIN6);
                break;
        }
    }
}
