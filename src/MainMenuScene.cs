/*
 * Sets up the menu scene. SetCurrentMode switches to a perspective camera and tints the wall,
 * brick and ground renderers with the current game mode's colors. SetWaterBottle shows one bottle
 * of a chosen rarity.
 */
using UnityEngine;


public class MainMenuScene : MonoBehaviour
{
    [SerializeField]
    Renderer m_objBrick;
    [SerializeField]
    Renderer m_objBrickGround;
    [SerializeField]
    Renderer m_objGround;
    [SerializeField]
    Renderer m_objWall;

    [SpaceAttribute]
    public GameObject m_objCommonBottle;
    public GameObject m_objRareBottle;
    [SerializeField]
    GameObject m_objSpecialBottle;

    public void SetCurrentMode()
    {
        Camera.main.orthographic = false;
        Camera.main.fieldOfView = 73f;

        var modeColors = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_modeColors;
        m_objWall.material.color = modeColors.background;
        m_objBrick.material.color = modeColors.brick;
        m_objBrickGround.material.color = modeColors.brickGround;
        m_objGround.material.color = modeColors.ground;
    }

    /// <summary>
    /// Rarity must be "common", "rare" or "special"; any other string leaves all three groups
    /// hidden.
    /// </summary>
    public void SetWaterBottle(string p_WBRarity, int p_WBCount)
    {
        //Reset Dropped Item
        m_objCommonBottle.SetActive(false);
        m_objRareBottle.SetActive(false);
        m_objSpecialBottle.SetActive(false);

        //WB - water bottle
        switch (p_WBRarity)
        {
            case "common":
                EnableItem(m_objCommonBottle, p_WBCount);
                break;
            case "rare":
                EnableItem(m_objRareBottle, p_WBCount);
                break;
            case "special":
                EnableItem(m_objSpecialBottle, p_WBCount);
                break;
        }
    }

    /// <summary>
    /// Shows the parent and only its child at index p_bottleNum, so 2 shows the third child. An
    /// index past the last child leaves every child hidden.
    /// </summary>
    void EnableItem(GameObject p_objParent, int p_bottleNum)
    {
        p_objParent.SetActive(true);

        for (int i = 0; i < p_objParent.transform.childCount; i++)
        {
            if (i == p_bottleNum)
            {
                p_objParent.transform.GetChild(i).gameObject.SetActive(true);
                continue;
            }
            p_objParent.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
}
