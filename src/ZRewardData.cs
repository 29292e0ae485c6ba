/*
 * Inspector-editable reward settings: type, label, icon, amount, two timing values and display
 * colors.
 */
using UnityEngine;

[System.Serializable]
public class ZRewardData
{
    public REWARD_TYPES types;
    public string displayName;
    public Sprite icon;
    public int rewardValue;
    public int timeInitial;
    public int timeReccuring;

    [Space]
    public Color baseColor;
    public Color highlightColor;

    [Space]
    public Color[] m_innerColors;
}
