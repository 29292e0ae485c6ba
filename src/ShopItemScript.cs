/*
 * Runs one shop button whose lock state lives in PlayerPrefs, keyed by rarity and item code; some
 * items unlock after a set number of watched ads. ShopItemInit must run before CheckIfUnlocked,
 * because a current ad count of zero on an ad-unlockable item is read as finished and unlocks it.
 * Each watched ad goes through DecrimentAdsAmount, which saves the remaining count and either
 * animates the counter or, at zero, unlocks and selects the item. Pressing the button equips an
 * unlocked item or previews a locked one; for a special item with a promo picture, it opens the
 * link and unlocks the item.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemScript : MonoBehaviour
{
    public ShopItemWatchAd m_watchAdComponent;

    [SerializeField]
    private Image m_ItemButtonImage;
    public Color setButtonColor { set { m_ItemButtonImage.color = value; } }
    [SerializeField]
    private Image m_IconImageComponent;
    [SerializeField]
    private GameObject m_lockedSymbol;
    /// <summary>
    /// Mirrors the lock symbol set by CheckIfUnlocked, so it reports unlocked whenever that symbol
    /// is not active in the hierarchy.
    /// </summary>
    public bool isUnlocked { get { return !m_lockedSymbol.activeInHierarchy; } }
    [SerializeField]
    private Image m_categoryStar;

    [Header("Item Settings")]
    [SerializeField]
    private Sprite[] m_categoryStars;
    [SerializeField]
    private string m_itemCode;
    public string itemCode { get { return m_itemCode; } }
    [SerializeField]
    private bottleRarity m_Rarity;
    public bottleRarity Rarity { get { return m_Rarity; } }

    [Space()]

    [SerializeField]
    private int m_DatabaseId;
    public int DatabaseId { get { return m_DatabaseId; } }

    public int m_sortedId;

    public int m_adsAmount;
    [HideInInspector]
    public int m_currentAdsAmount;

    [SerializeField]
    private RectTransform m_AdAmountRect;

    [Space()]
    [Header("Varied")]
    [SerializeField]
    private GameObject m_DownloadTextObj;

    [SerializeField]
    private Image m_CrossPromoImg;

    [SerializeField]
    private string[] m_GameLinks;

    public void CheckIfUnlocked()
    {
        // The key is the rarity prefix plus the text after the first underscore; e.g. a rare item
        // coded "x_3" reads "rareBottle3". A code without an underscore throws here.
        string[] _parse = m_itemCode.Split('_');
        string _prefSearch = m_Rarity == bottleRarity.rare ? "rareBottle" : (m_Rarity == bottleRarity.special ? "specialBottle" : "birdbought");
        _prefSearch += _parse[1];

        bool _isLocked;
        bool _recheck;
        do
        {
            _recheck = false;
            // A missing key reads as 0, so items start locked.
            _isLocked = PlayerPrefs.GetInt(_prefSearch) == 0;
            m_lockedSymbol.SetActive(_isLocked);
            m_watchAdComponent.gameObject.SetActive(false);
            if (_isLocked)
            {
                if (m_currentAdsAmount > 0)
                {
                    //if lock is on and there is more than 0 ads, set it up.
                    m_watchAdComponent.gameObject.SetActive(true);
                    m_watchAdComponent.RefreshAdsCountText(m_currentAdsAmount);
                }
                else
                {
                    if (m_adsAmount > 0)
                    {
                        //is out of ads but needs to be unlocked.
                        PlayerPrefs.SetInt(_prefSearch, 1);
                        m_watchAdComponent.gameObject.SetActive(false);
                        ShopScene.instance.RefreshSelectedItemUI(itemCode, false);

                        PlayerPrefs.SetInt("currentBird", m_DatabaseId);
                        PlayerPrefs.SetString("currentRarity", m_Rarity.ToString());

                        GameScene.instance.refreshCurrentBird();
                        // The loop runs once more so the fresh unlock is read back and the lock
                        // symbol is hidden; on that pass the key is 1, so the loop ends.
                        _recheck = true;
                    }
                    else
                    {
                        m_watchAdComponent.gameObject.SetActive(false);
                    }
                }
            }
        }
        while (_recheck);

        if (m_Rarity == bottleRarity.special)
        {
            bool _containType = m_CrossPromoImg.sprite != null;

            // The download label and promo picture show only for a locked special item that has a
            // promo sprite.
            m_DownloadTextObj.SetActive(_containType ? _isLocked : false);
            m_CrossPromoImg.gameObject.SetActive(_containType ? _isLocked : false);
        }
    }

    private void refreshItemProperty()
    {
        CheckIfUnlocked();
        ShopScene.instance.CheckBottleQuantities();
    }

    public void DecrimentAdsAmount()
    {
        m_currentAdsAmount--;
        // Saved per item under "ads_" plus the item code, the same key that ShopItemInit reads.
        PlayerPrefs.SetInt("ads_" + m_itemCode, m_currentAdsAmount);

        if (m_currentAdsAmount < 1)
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.WinSpacey, 1f);
            // At zero, the refresh takes the unlock branch of CheckIfUnlocked.
            refreshItemProperty();
        }
        else
            StartCoroutine("ItemAdWatchedSequence");
    }

    private IEnumerator ItemAdWatchedSequence()
    {
        // The flag stays set for the whole 2 s sequence; the refresh runs while the counter is
        // enlarged.
        RewardsCoinAnimation.Instance.IsAnimating = true;

        float _setScale = 1.6f;
        yield return new WaitForSeconds(0.25f);
        LeanTween.scale(m_AdAmountRect.gameObject, new Vector2(_setScale, _setScale), 0.35f).setEase(LeanTweenType.easeOutQuart);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.plunkBlip, 1f);
        yield return new WaitForSeconds(0.5f);
        refreshItemProperty();
        yield return new WaitForSeconds(0.75f);
        LeanTween.scale(m_AdAmountRect.gameObject, Vector2.one, 0.5f).setEase(LeanTweenType.easeOutQuart);
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.plunkBlip, 1f);
        yield return new WaitForSeconds(0.5f);

        RewardsCoinAnimation.Instance.IsAnimating = false;
    }

    public void ShopItemInit()
    {
        if (m_adsAmount > 0)
        {
            string _itemPrefName = "ads_" + m_itemCode;
            // The first run seeds the saved count with the full amount; later runs resume from the
            // saved count.
            if (!PlayerPrefs.HasKey(_itemPrefName))
            {
                PlayerPrefs.SetInt(_itemPrefName, m_adsAmount);
                m_currentAdsAmount = m_adsAmount;
            }
            else
            {
                m_currentAdsAmount = PlayerPrefs.GetInt(_itemPrefName);
            }
        }
    }
    public void UseBottleItem()
    {
        // Pressing the item that is already selected does nothing.
        if (ShopScene.instance.currentItemCode == m_itemCode)
            return;

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.buttonDown, 1f);

        if (m_Rarity == bottleRarity.special)
        {
            if (m_lockedSymbol.activeInHierarchy && m_CrossPromoImg.sprite != null)
            {
                Application.OpenURL(m_GameLinks[0]);

                // Keyed by the database id, so CheckIfUnlocked sees it only when the part of the
                // item code after the underscore equals that id.
                PlayerPrefs.SetInt("specialBottle" + m_DatabaseId.ToString(), 1);
                CheckIfUnlocked();
                ShopScene.instance.CheckBottleQuantities();
                return;
            }
        }

        if (m_lockedSymbol.activeInHierarchy)
            ShopScene.instance.RefreshSelectedItemUI(m_itemCode, true);
        else
        {
            GameScene.instance.UseBird(m_itemCode);
            ShopScene.instance.RefreshSelectedItemUI(m_itemCode, false);
        }
    }

    public void NormalizeButtonFromEditor(string _itemCode, int _databaseID, Sprite _getIcon, bottleRarity _rarity, string[] _getLinks, Sprite _crossPromoPic, int _videoAdsCount)
    {
        m_DownloadTextObj.SetActive(false);

        m_itemCode = _itemCode;
        m_DatabaseId = _databaseID;
        m_IconImageComponent.sprite = _getIcon;
        m_Rarity = _rarity;
        m_adsAmount = _videoAdsCount;

        m_categoryStar.gameObject.SetActive(!(_rarity == bottleRarity.common));
        if (m_categoryStar.gameObject.activeInHierarchy)
        {
            // Non-common rarities index the star sprites by their enum value minus one; links and
            // the promo picture are set only for them.
            m_categoryStar.sprite = m_categoryStars[(int)_rarity - 1];

            m_GameLinks = _getLinks;
            m_CrossPromoImg.sprite = _crossPromoPic;
        }

        gameObject.name = m_itemCode;
    }
}
