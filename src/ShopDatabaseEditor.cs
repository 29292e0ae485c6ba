/*
 * Holds one shop item's editor data: its icon, promotion picture and links, and a video ad count.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public struct bottleShopItem
{
    [SerializeField]
    private Sprite m_BottleImage;
    public Sprite BottleImage { get { return m_BottleImage; } }

    [Header("Varied")]
    public Sprite m_CrossPromoIcon;
    public string[] m_PlaystoreLinks;

    public int m_videoAdsCount;
}

public class ShopDatabaseEditor : MonoBehaviour
{
}
