/*
 * Singleton that holds bottle names by rarity, read by index through the three getters. It also
 * holds two inspector lists and an unlock count that other code reads and writes.
 */
using UnityEngine;
using System;


[Serializable]
public class BottleData
{
    public string BottleName;
};


public class BottleDataMgr : ZSingleton<BottleDataMgr>
{
    public string[] m_BottleCommonNames;
    public string[] m_BottleRareNames;
    public string[] m_BottleSpecialNames;
    

    [HeaderAttribute("Don't Touch")]
    public System.Collections.Generic.List<int> m_CommonBottleWithAds = new System.Collections.Generic.List<int>();
    public System.Collections.Generic.List<int> m_RareBottleWithAds = new System.Collections.Generic.List<int>();

    [SpaceAttribute]
    [SerializeField]
    int m_bottlesToUnlockCount = 0;

    public int bottlesToUnlockCount
    {
        get
        {
            return m_bottlesToUnlockCount;
        }
        set
        {
            m_bottlesToUnlockCount = value;
        }
    }

    /// <summary>
    /// The index is not checked. A value outside the array throws IndexOutOfRangeException, and the
    /// rare and special getters behave the same way.
    /// </summary>
    public string GetCommonData(int _idx)
    {
        return m_BottleCommonNames[_idx];
    }

    public string GetRareData(int _idx)
    {
        return m_BottleRareNames[_idx];
    }

    public string GetSpecialData(int _idx)
    {
        return m_BottleSpecialNames[_idx];
    }
}
