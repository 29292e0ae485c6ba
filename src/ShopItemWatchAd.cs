/*
 * Shop entry that displays a watch-ad count passed to it through RefreshAdsCountText.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemWatchAd : MonoBehaviour 
{
    [SerializeField] private Text m_adsCountText;

    public void RefreshAdsCountText (int _getCount)
    {
        m_adsCountText.text = _getCount.ToString ();
    }
}
