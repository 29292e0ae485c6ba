/*
 * Serializable colour set with inner and outer colours and a read-only best colour.
 */
using UnityEngine;

[System.Serializable]
public struct ModeSelectBtnStruct {

    public Color m_InnerColor;
    public Color m_OuterColor;

    [SerializeField]
    Color m_BestColor;
    public Color BestColor { get { return m_BestColor; } }

}
