/*
 * Drives the bottle shop screen: SetupItem, reached through ShowShop, moves the camera, refreshes
 * every ShopItemScript, counts owned bottles, selects the equipped bottle, scrolls the grid toward
 * it and slides the grid in. RefreshSelectedItemUI turns an item code of the form rarity_index
 * into the spinning preview model, name, rarity label and main button state, and records that code
 * as the current item. ButtonCallback routes the main button either to Back, which restores the
 * game screen, or to a rewarded video whose finish lowers the current item's ad count. A per-day
 * ad allowance is kept in PlayerPrefs and reloaded on each opening.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ShopScene : MonoBehaviour
{
    //
    // FIELDS
    //
    [Header("Audio"), SerializeField] private AudioClip m_audioButton;
	/// <summary>
	/// Number of rewarded ads allowed per reset window; checkAdsTime restores it when no window is
	/// stored or the stored one has expired.
	/// </summary>
	[SerializeField] private int m_adsLimitation;
	/// <summary>
	/// Ads left in the current window; saved to PlayerPrefs on each watch and reloaded by
	/// checkAdsTime.
	/// </summary>
	private int m_currentAdsCount;

	/// <summary>
	/// PlayerPrefs key for the reset time, stored as a DateTime string one day after the first ad
	/// of a window.
	/// </summary>
	private const string m_shopAdsDateTimePref = "dateTimeRecoverShopAds";
	/// <summary>
	/// Key for the saved remaining count, read only while the reset time key exists.
	/// </summary>
	private const string m_shopAdsCountPref    = "ShopAdsWatchCount";

	[Header("UI")]
    [SerializeField] private Text m_BottleNameTxt;
    [SerializeField] private Text m_RarityTxt;
    [SerializeField] private Text m_txtTotalBottlesCollected;
    /// <summary>
    /// Set by the first SetupItem so item init and the grid rest position happen only once.
    /// </summary>
    private bool m_isInit = false;

    [Header("Grid Fix in Game")]
    [SerializeField] private RectTransform m_ItemsRectBasis;
    [SerializeField] private RectTransform m_ItemsGrid;
    /// <summary>
    /// x is the smallest and y the largest width used when sizing grid cells.
    /// </summary>
    [SerializeField] private Vector2 m_itemRectLimit;
    [SerializeField] private GridLayoutGroup m_ItemsGridLayoutGroup;

    [Header("Red Button")]
    [SerializeField] private Sprite[] m_buttonSprites;
    [SerializeField] private Image m_buttonIconComponent;
    /// <summary>
    /// Index 0 is the ad button and index 1 the play button; setPlayButton keeps exactly one
    /// active, and ButtonCallback branches on which one is shown.
    /// </summary>
    [SerializeField] private GameObject[] m_PlayButtonGfx;

    [Header("New Variables")]
    [SerializeField] private GameObject m_PreviewObj;
	[SerializeField] private ScrollRect m_ItemsScrollRect;
    [SerializeField] private Transform m_ItemsRectTransform;

    [Space]
	[SerializeField] private Transform m_PreviewBottleTrans;
    [SerializeField] private MeshFilter m_PreviewBottleMeshFilter;
	[SerializeField] private MeshRenderer m_BottleMeshRenderer;

	[Space]
	[SerializeField] private Transform[] m_bottleRarityTransform;

    [Space]
    [SerializeField] private List<ShopItemScript> m_FlippyStyleShopButtons = new List<ShopItemScript>();
    public List<BottleCollectionObj> m_BottleCollectionStrips;

    /// <summary>
    /// Index 0 is the normal item tint, index 1 the tint of the selected item.
    /// </summary>
    [SerializeField] private Color[] m_itemStatsColors;

	/// <summary>
	/// Set in Awake, so the last ShopScene to wake is the one held here.
	/// </summary>
	public static ShopScene instance;

	/// <summary>
	/// Grid local position captured on first setup; the slide-in animation always returns to it.
	/// </summary>
	private Vector2 m_itemsGridNormalPos;
    //
    // PROPERTIES
    //

    public Color[] itemStatsColors { get { return m_itemStatsColors; } }
    public List<ShopItemScript> FlippyStyleShopButtons { get { return m_FlippyStyleShopButtons; } set { m_FlippyStyleShopButtons = value; } }

	private string m_currentItemCode = "";
	public string currentItemCode { get{ return m_currentItemCode; } set{ m_currentItemCode = value; } }


    //
    // METHODS
    //
    void Awake() 
	{
        instance = this;
        GridConstraintFix();
	}

    void GridConstraintFix()
    {
        // Four columns fill the clamped width, less half the left padding, and the result is used
        // for both sides so cells are square; e.g. width 800 and padding 20 give 200 − 10 = 190.
        // padding.left is an int, so an odd padding drops the half unit.
        float width = Mathf.Clamp(m_ItemsRectBasis.rect.width, m_itemRectLimit.x, m_itemRectLimit.y);
        float calc = (width / 4) - (m_ItemsGridLayoutGroup.padding.left / 2);
        m_ItemsGridLayoutGroup.cellSize = new Vector2(calc, calc);
    }

	void BottleAdShowResult(ShowResult result) 
	{
		switch (result)
		{
			case ShowResult.Finished:
				// Only a finished ad lowers the item's ad count; the shop-wide allowance was
				// already spent when the ad was shown.
				m_FlippyStyleShopButtons[getCurrentBottleIndex].DecrimentAdsAmount();
				break;
			case ShowResult.Skipped:
				break;
			case ShowResult.Failed:
				break;
		}
	}

    /// <summary>
    /// Receives a ShopButtonsOption value cast to int; values not listed do nothing.
    /// </summary>
    public void ButtonCallback(int _getIndex)
	{
		switch (_getIndex)
		{
			case (int)ShopButtonsOption.GotMoney:
				GameScene.instance.OpenIAPWindow();	
				break;
			case (int)ShopButtonsOption.SpecialBottle:
				if (GameScene.instance.CanUnlockNextBottle)
				{
					// CheckUnlockItem does nothing in the SHOP state, so the state the shop was opened
					// from is put back first; the chest then closes the shop and reopens it when done.
					GameScene.instance.m_eState = GameScene.instance.m_ePrevState;
					GameScene.instance.CheckUnlockItem();	
				}
				else
				{
					GameScene.instance.InitiatePopUp(PopUps.UnlockBottleNotEnoughCoins);
				}
				break;
			case (int)ShopButtonsOption.Choose:

                // The play graphic appears for owned bottles and for locked bottles with no ads
                // left; only the owned case, with sprite 0, leaves the shop.
                if (m_PlayButtonGfx[1].activeInHierarchy)
                {
                    //playAction

                    if (m_buttonIconComponent.sprite == m_buttonSprites[0])
                    {
                        Back();
                    }
                }
                else
                {
                    //ads action

                    ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown);

                    if (m_currentAdsCount > 0)
                    {
                        // When no ad is ready nothing happens and the allowance is not spent.
                        if (Advertisement.IsReady("rewardedVideo"))
                        {
                            var options = new ShowOptions { resultCallback = BottleAdShowResult };
                            Advertisement.Show("rewardedVideo", options);

							// The allowance is spent as the ad starts, whatever its result turns
							// out to be.
							m_currentAdsCount--;

							// Only the first ad of a window writes the reset time, so the
							// allowance refills one day after that first watch.
							if (!PlayerPrefs.HasKey(m_shopAdsDateTimePref))
							{
								PlayerPrefs.SetString(m_shopAdsDateTimePref, DateTime.Now.AddDays(1).ToString());
							}

							PlayerPrefs.SetInt(m_shopAdsCountPref, m_currentAdsCount);

                            // getCurrentBottleIndex reads m_currentItemCode, which the last
                            // RefreshSelectedItemUI set.
                            ShopItemScript myCurrentItemScript = m_FlippyStyleShopButtons[getCurrentBottleIndex];
                            ZSingleton<ZAnalytics>.Instance.SendShopWatchedAd(myCurrentItemScript.itemCode, myCurrentItemScript.m_adsAmount);
                        }
                    }
                    else
                    {
                        GameScene.instance.InitiatePopUp(PopUps.NoAdsAvailable);
                    }
                }
				break;
		}
	}

	public void Back()
	{
		// Restores the game view's field of view after SetupItem set it to 89; the camera position
		// and angles set there are not restored here.
		Camera.main.fieldOfView = 73.0f;

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioButton);

		GameScene.instance.SetBird();

		GameScene.instance.ShowBadgeTutorial();

		ZSingleton<ZLootBoxUnlock>.Instance.m_objUnlockScene.SetActive(false);

		m_PreviewObj.SetActive(false);

		gameObject.SetActive(false);

		GameScene.instance.RefreshModeNameOnTab();
		GameScene.instance.normalizeBadgeUI();
	}

	public void Update()
	{
		// Spins the preview 100 degrees per second about its local up axis, independent of frame
		// rate.
		m_PreviewBottleTrans.Rotate(Vector3.up * Time.deltaTime * 100);
	}

    void setPlayButton(bool _isPlay)
    {
        m_PlayButtonGfx[0].SetActive(!_isPlay);
        m_PlayButtonGfx[1].SetActive(_isPlay);
    }

    /// <summary>
    /// Index of the item whose code equals m_currentItemCode, or -1 when none matches, in which
    /// case callers that index the list with it throw.
    /// </summary>
    int getCurrentBottleIndex { get { return m_FlippyStyleShopButtons.FindIndex(_findCode => _findCode.itemCode == m_currentItemCode); } }

	/// <summary>
	/// _itemCode must be rarity_index, such as rare_3, and must match a shop item or the lookups
	/// below fail: the rarity part, matched to bottleRarity ignoring case, picks an entry of
	/// m_bottleRarityTransform and the number picks which child of that entry to show.
	/// </summary>
	public void RefreshSelectedItemUI(string _itemCode, bool _isLocked = false)
	{
		string[] _splittedCode = _itemCode.Split(new char[]{'_'});
		int _getIndex = m_FlippyStyleShopButtons.FindIndex(_findCode => _findCode.itemCode == _itemCode);

		ShopItemScript myTargetScript = m_FlippyStyleShopButtons.Find(_findBottle => _findBottle.itemCode == _itemCode);

		int _getDatabaseId = myTargetScript.DatabaseId;
		bottleRarity _getBottleRarity = myTargetScript.Rarity;


        // Locked with ads left shows the ad button; locked with none left shows the play graphic
        // with sprite 1, which ButtonCallback ignores; owned shows sprite 0, which goes back.
        if (_isLocked)
        {
            //unlock buttons 

            if (myTargetScript.m_adsAmount > 0)
            {
                 setPlayButton(false);
             }
            else
            {
                 setPlayButton(true);
                 m_buttonIconComponent.sprite = m_buttonSprites[1];
            }

        }
        else
        {
            //char button

            setPlayButton(true);
            m_buttonIconComponent.sprite = m_buttonSprites[0];
        }

		string _getBottleName = "";

		if (_isLocked)
		{
			_getBottleName = "???";
		}
		else
		{
			_getBottleName = (_getBottleRarity == bottleRarity.rare) ? ZSingleton<BottleDataMgr>.Instance.GetRareData(_getDatabaseId) : (_getBottleRarity == bottleRarity.special) ? ZSingleton<BottleDataMgr>.Instance.GetSpecialData(_getDatabaseId) : ZSingleton<BottleDataMgr>.Instance.GetCommonData(_getDatabaseId);
		}

		// Common bottles get no label; the others show the enum name in capitals, e.g. RARE.
		m_RarityTxt.text = (_getBottleRarity == bottleRarity.common) ? string.Empty : _getBottleRarity.ToString().ToUpper();
		m_RarityTxt.color = (_getBottleRarity == bottleRarity.rare) ? Color.yellow : ( (_getBottleRarity == bottleRarity.special) ? GameScene.instance.getHexColor("00FDFF") : Color.white);

		for (int i = 0; i < m_bottleRarityTransform.Length; i++)
		{
			m_bottleRarityTransform[i].gameObject.SetActive(false);
		}

		// For rare_3, _splittedCode is {rare, 3}; the enum value of rare indexes the group, so the
		// enum order must match m_bottleRarityTransform.
		int _getRarityIndex = (int)Enum.Parse( typeof(bottleRarity), _splittedCode[0], true);

        GameObject raritySelectableObj = m_bottleRarityTransform[_getRarityIndex].gameObject;
        raritySelectableObj.SetActive(true);

        MeshRenderer myTargetMeshRdr = null;

        // Only the child at the parsed position stays active, so for rare_3 child 3 is shown; if
        // there is no such child, myTargetMeshRdr stays null and the material line throws.
        for (int i = 0; i < raritySelectableObj.transform.childCount; i++)
        {
            bool isActive = (int.Parse(_splittedCode[1]) == i);
            GameObject myChild = raritySelectableObj.transform.GetChild(i).gameObject;
            myChild.SetActive(isActive);

            if (isActive && myTargetMeshRdr == null)
            {
                myTargetMeshRdr = myChild.GetComponent<MeshRenderer>();
            }
        }

        // Tints a new copy of the material so other users of the original keep their colour;
        // locked bottles get 0.2 grey, owned ones white.
        myTargetMeshRdr.material = new Material(myTargetMeshRdr.material);
        myTargetMeshRdr.material.name = "bottleMaterial";
        float halfLightness = _isLocked ? 0.2f : 1.0f;
        myTargetMeshRdr.material.color = new Color(halfLightness, halfLightness, halfLightness, 1);

        switch (_itemCode)
        {
            // This bottle's first child carries a fire effect; its material is copied and given
            // the same tint so it darkens along with the bottle.
            case "rare_3":
                {
                    Transform fireEffect = myTargetMeshRdr.transform.GetChild(0);
                    MeshRenderer fireMeshRdr = fireEffect.GetComponent<MeshRenderer>();

                    fireMeshRdr.material = new Material(fireMeshRdr.material);
                    fireMeshRdr.name = "FireMat";
                    fireMeshRdr.material.color = myTargetMeshRdr.material.color;
                }
                break;
        }

        m_BottleNameTxt.text = _getBottleName;

        // Resets every item tint, then marks only the selected one.
        foreach (ShopItemScript _Items in m_FlippyStyleShopButtons)
        {
            _Items.setButtonColor = m_itemStatsColors[0];
        }

        m_FlippyStyleShopButtons[_getIndex].setButtonColor = m_itemStatsColors[1];

		// Recorded only after every lookup has succeeded; getCurrentBottleIndex and the ad flow
		// read it.
		m_currentItemCode = _itemCode;
	}

	/// <summary>
	/// Any rarity other than special or rare falls back to the common table, the same choice
	/// RefreshSelectedItemUI makes for owned bottles.
	/// </summary>
	public void ShowBottleData(string p_rarity, int p_idx)
	{
		if (p_rarity == "special")
		{
			m_BottleNameTxt.text = ZSingleton<BottleDataMgr>.Instance.GetSpecialData(p_idx);
		}
		else if (p_rarity == "rare")
		{
			m_BottleNameTxt.text = ZSingleton<BottleDataMgr>.Instance.GetRareData(p_idx);
		}
		else
		{
			m_BottleNameTxt.text = ZSingleton<BottleDataMgr>.Instance.GetCommonData(p_idx);
		}
	}

	/// <summary>
	/// Each strip counts only its own listed items, so CheckIfUnlocked has to run first, as it does
	/// in SetupItem.
	/// </summary>
	public void CheckBottleQuantities()
	{
        for (int i = 0; i < m_BottleCollectionStrips.Count; i++)
        {
            BottleCollectionObj myCurrentObj = m_BottleCollectionStrips[i];
            int unlockedCount = 0;

            foreach (ShopItemScript itemToCheck in myCurrentObj.m_ShopItemsToCheck)
            {
                if (itemToCheck.isUnlocked) unlockedCount++;
            }

            // Shows unlocked / total, e.g. 3 / 8; the strip at index 6 shows the unlocked count
            // alone.
            myCurrentObj.m_QuantityText.text = unlockedCount.ToString() + (i == 6 ? string.Empty : " / " + myCurrentObj.m_ShopItemsToCheck.Count);
        }
	}

	/// <summary>
	/// With no reset time stored, the full allowance is available; otherwise the saved count holds
	/// until that time passes, when the key is deleted and the allowance refilled. The saved count
	/// is left as is, and it is ignored until the next ad writes both keys again.
	/// </summary>
	void checkAdsTime()
	{
		if (!PlayerPrefs.HasKey(m_shopAdsDateTimePref))
		{
			m_currentAdsCount = m_adsLimitation;
		}
		else
		{
			m_currentAdsCount = PlayerPrefs.GetInt(m_shopAdsCountPref);


			if (PlayerPrefs.HasKey(m_shopAdsDateTimePref))
			{
				DateTime dateToCompare = Convert.ToDateTime(PlayerPrefs.GetString(m_shopAdsDateTimePref));

				if (DateTime.Now >= dateToCompare)
				{
					PlayerPrefs.DeleteKey(m_shopAdsDateTimePref);
					m_currentAdsCount = m_adsLimitation;
				}
			}
		}
	}

	public void SetupItem()
	{
        // Items are initialized and the grid rest position is captured only once, before any slide
        // has moved the grid.
        if (!m_isInit)
        {
            foreach (ShopItemScript _ItemsToCount in m_FlippyStyleShopButtons)
            {
                _ItemsToCount.ShopItemInit();
            }

            m_itemsGridNormalPos = m_ItemsRectTransform.localPosition;
            m_isInit = true;
        }

		// Runs on every opening so an expired window refills the allowance.
		checkAdsTime();

		ZSingleton<GameModesController>.Instance.SetCurrentModeActive = false;

		GameScene.instance.m_textModeBanner.text = "SHOP";

		Camera.main.orthographic = false;

		Camera.main.transform.position = new Vector3(-453.4f,461.7f,-37.5f);
		Camera.main.fieldOfView = 89.0f;
		Camera.main.transform.eulerAngles = new Vector3(0,0,0);
		Camera.main.backgroundColor = GameScene.instance.m_normalCameraBkgColor;

		ZSingleton<ZLootBoxUnlock>.Instance.m_objUnlockScene.SetActive(true);


		int _CounterItems = 0;

		// The equipped bottle's code is rebuilt from GameScene's current rarity and the saved
		// currentBird index, e.g. rare and 3 give rare_3.
		string _BottleName = GameScene.instance.m_currentItemRarity;
		int _BottleType = PlayerPrefs.GetInt("currentBird");


		string _getCodeToUnlock = _BottleName + "_" + _BottleType.ToString();

		// The equipped bottle is shown as owned, because _isLocked defaults to false.
		RefreshSelectedItemUI(_getCodeToUnlock);

		foreach ( ShopItemScript _ItemsToCount in m_FlippyStyleShopButtons)
		{
			// Each item rechecks its unlock state before it is counted, so the totals and the
			// achievement reflect current ownership.
			_ItemsToCount.CheckIfUnlocked();

			if (_ItemsToCount.isUnlocked)
				_CounterItems++;
		}


		CheckBottleQuantities();


		ShowBottleData(_BottleName, _BottleType);


		m_txtTotalBottlesCollected.text = _CounterItems + "/" + m_FlippyStyleShopButtons.Count;


		GameScene.instance.m_rootUIScore.gameObject.SetActive(false);
		GameScene.instance.m_rootMain.gameObject.SetActive(false);

        m_PreviewObj.SetActive(true);


		m_currentItemCode = _getCodeToUnlock;
		int _getCurrentItemIdx = getCurrentBottleIndex;
		int _getSortedId = m_FlippyStyleShopButtons[_getCurrentItemIdx].m_sortedId;

        // rowSize is the last row index and inRowIdx is the sorted item's row counted from the
        // bottom; their ratio sets the scroll. With 40 items rowSize is 9; sortedId 3 gives (40 −
        // 0) / 4 − 1 = 9, which scrolls to the top, and sortedId 39 gives 4 / 4 − 1 = 0, the
        // bottom.
        int rowSize = Mathf.RoundToInt(m_FlippyStyleShopButtons.Count / 4) - 1;
        int inRowIdx = (int)Mathf.Round(m_FlippyStyleShopButtons.Count - (_getSortedId - 3)) / 4 - 1;

        m_ItemsScrollRect.verticalNormalizedPosition = Mathf.Lerp(0f, 1f, inRowIdx / (float)rowSize);

        //DOWN ANIM

        Vector2 endVector = m_itemsGridNormalPos;
        // The grid starts 195 units below its rest position and eases back up over 0.35 s;
        // cancelling first stops an earlier slide from fighting this one when the shop is reopened
        // quickly.
        endVector.y -= 195;
        LeanTween.cancel(m_ItemsRectTransform.gameObject);
        m_ItemsRectTransform.localPosition = endVector;
        LeanTween.moveLocalY(m_ItemsRectTransform.gameObject, m_itemsGridNormalPos.y, 0.35f).setEase(LeanTweenType.easeOutCubic);

		// Posts the achievement only when every shop bottle is unlocked.
		ZSingleton<ZPlatformCenterMgr>.Instance.PostAchievementWithCondition(_CounterItems == m_FlippyStyleShopButtons.Count, "YOUR_ACHIEVEMENT_ID");
	}

	public void ShowShop(bool p_willAnimate = false)
	{
		GameScene.instance.m_directionalLight.intensity = 1.2f;

		SetupItem();
	}
}
