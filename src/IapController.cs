/*
 * Runs the in-app shop panel. Enabling it freezes game time, scrolls the list to the top, points
 * the corner button at closing the shop and refreshes the bottle collection buttons. Coin buttons
 * map an index to a product id and pass it straight to ZIAPMgr. Bottle buttons start a coroutine
 * that waits for isBottleCollectionBought to become true, then writes each bottle's PlayerPrefs
 * flag and redraws the buttons. Closing through ButtonCallback restores time and rebuilds the
 * corner button for the screen underneath, and an open credits or settings panel takes precedence
 * over the game state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IapController : ZSingleton<IapController>
{

    [SerializeField]
    private ScrollRect m_ScrollRect;

    [SerializeField]
    private List<IapBuyButtonObj> m_bottlesIapButtons = new List<IapBuyButtonObj>();

    /// <summary>
    /// Set to true through isBottleCollectionBought by code outside this class; the purchase
    /// coroutine polls it and clears it once the unlock is written.
    /// </summary>
    bool m_isBottleCollectionBought;
    public bool isBottleCollectionBought
    {
        get { return m_isBottleCollectionBought; }
        set { m_isBottleCollectionBought = value; }
    }

    private void OnEnable()
    {
        // Every step touches GameScene or its panels. If any of them throws because the game is
        // not set up yet, the catch undoes the time freeze and closes the shop again.
        try
        {
            // Pauses gameplay while the shop is open; ButtonCallback(0) sets it back to 1.
            Time.timeScale = 0;
            m_ScrollRect.verticalNormalizedPosition = 1;
            GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Return,
                    () => ButtonCallback(0));
            GameScene.instance.m_textModeBanner.text = "IAP SHOP";
            GameScene.instance.trophyBadgeUIVisible = false;
            GameScene.instance.NextTrophyPanel.DisappearNotification();
            refreshBottleIapButtons();
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1.0f);
        }
        catch //if popup isn't opened because game wasn't initialized, let it deactivate.
        {
            Time.timeScale = 1;
            gameObject.SetActive(false);
        }

    }


    public void CoinIapButton(int _getIndex)
    {
        // Indices 0 to 4 pick coin packs one to five; any other value, negative included, falls
        // through to the sixth pack.
        string createdIapId = (_getIndex == 0) ? ZGameMgr.instance.IAP_ID_COIN1 :
            (_getIndex == 1) ? ZGameMgr.instance.IAP_ID_COIN2 : (_getIndex == 2) ? ZGameMgr.instance.IAP_ID_COIN3 : (_getIndex == 3) ?
            ZGameMgr.instance.IAP_ID_COIN4 : (_getIndex == 4) ? ZGameMgr.instance.IAP_ID_COIN5 : ZGameMgr.instance.IAP_ID_COIN6;

        ZSingleton<ZIAPMgr>.Instance.InitInAppPurchase(createdIapId);

    }

    public void BottleIapButton(int _getIndex)
    {
        // Indices 0 to 3 pick the classic, food, gamer and man-made collections; every other value
        // picks the fantasy one.
        string createdIapId = (_getIndex == 0) ? ZGameMgr.instance.IAP_ID_CLASSICBOTTLES :
            (_getIndex == 1) ? ZGameMgr.instance.IAP_ID_FOODBOTTLES : (_getIndex == 2) ? ZGameMgr.instance.IAP_ID_GAMERBOTTLES : (_getIndex == 3) ?
            ZGameMgr.instance.IAP_ID_MANMADEBOTTLES : ZGameMgr.instance.IAP_ID_FANTASYBOTTLES;
        StartCoroutine(bottleBuySequence(createdIapId, _getIndex));

    }

    IEnumerator bottleBuySequence(string _getId, int _getIndex)
    {
        yield return new WaitForEndOfFrame();
        ZSingleton<ZIAPMgr>.Instance.InitInAppPurchase(_getId);
        // Suspends until the flag turns true. WaitUntil is checked every frame regardless of
        // Time.timeScale, so the paused shop does not stall it.
        yield return new WaitUntil(() => m_isBottleCollectionBought);

        IapBuyButtonObj _getIapBtn = m_bottlesIapButtons[_getIndex];

        // The key named by inAppIdBasis acts as the record of purchase; without it the coroutine
        // ends without unlocking anything.
        if (!PlayerPrefs.HasKey(_getIapBtn.inAppIdBasis))
            yield break;

        // Unlocks each bottle of the collection by storing 1 under its PlayerPrefs key.
        for (int i = 0; i < _getIapBtn.bottlePlayerPrefs.Length; i++)
        {
            PlayerPrefs.SetInt(_getIapBtn.bottlePlayerPrefs[i], 1);
        }

        //refresh button after buyment done
        refreshBottleIapButtons();
        m_isBottleCollectionBought = false;

    }

    void refreshBottleIapButtons()
    {
        for (int i = 0; i < m_bottlesIapButtons.Count; i++)
        {
            m_bottlesIapButtons[i].refreshButton();
        }

    }

    /// <summary>
    /// Only index 0 (close) does anything beyond playing the click sound.
    /// </summary>
    public void ButtonCallback(int _getIndex)
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1.0f);

        switch (_getIndex)
        {
            case 0:
                gameObject.SetActive(false);
                GameScene.instance.trophyBadgeUIVisible = true;
                GameScene.instance.RefreshModeNameOnTab();
                GameScene.instance.ShowBadgeTutorial();
                Time.timeScale = 1f;
                // Chooses the corner button for the screen under the shop. Mode select rebuilds
                // its buttons, which also sets a Return action. The start screen gets Settings,
                // the item shop gets Return and keeps badges hidden, and anything else gets Home.
                switch (GameScene.instance.m_eState)
                {
                    case GAME_STATE.MODE_SELECT:
                        GameScene.instance.m_ModeSelectController.RefreshModeButtons();
                        break;
                    case GAME_STATE.START:
                        GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Settings,
                                () => GameScene.instance.SettingsMenuVisible(true));
                        break;
                    case GAME_STATE.SHOP:
                        GameScene.instance.trophyBadgeUIVisible = false;
                        ShopScene.instance.SetupItem();
                        GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Return, () => ShopScene.instance.Back());
                        break;

                    default:
                        GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Home,
                                () => GameScene.instance.ShowHomeUI());
                        break;
                }

                // Checked after the state switch so that an open credits or settings panel
                // overrides the button chosen above; their Return actions close that panel.
                if (GameScene.instance.m_CreditsObject.gameObject.activeInHierarchy)
                {
                    GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Return,
                                                        () => GameScene.instance.m_CreditsObject.ButtonCallback(0));
                }
                else if (GameScene.instance.m_SettingsObject.gameObject.activeInHierarchy)
                {
                    GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Return,
                                                        () => GameScene.instance.m_SettingsObject.ButtonCallback(3));
                }
                break;

        }
    }
}
