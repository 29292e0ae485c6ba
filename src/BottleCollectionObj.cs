/*
 * Holds a quantity label and a list of shop items for other code to read, with no behaviour of its
 * own.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class BottleCollectionObj : MonoBehaviour
{
    public Text m_QuantityText;
    public List<ShopItemScript> m_ShopItemsToCheck;
}
