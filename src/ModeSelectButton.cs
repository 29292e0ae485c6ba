/*
 * One entry in the mode list. InitModeButton is called by ModeSelectController while generating
 * the list; it copies the mode's name and tint colours, chooses a BEST or LEVEL score template and
 * loads the mode's icon sprites from Resources. Tapping the entry switches the game to its mode
 * and tells the controller. RefreshModeButton rewrites trophies and score from GameScene and
 * PlayerPrefs, and RefreshSelection marks and pulses the selected entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectButton : MonoBehaviour
{
    [SerializeField]
    ModeSelectController m_ModesSelector;

    [SerializeField]
    int m_ModeID;

    [Space, SerializeField]
    ModeIconAnimObj m_ModeAnimObj;

    [Header("For Tint"), SerializeField]
    Image m_outerImg, m_InnerImg;

    [Space, SerializeField]
    Text m_ModeNameTxt;

    [SerializeField]
    Text m_trophiesCountText;

    [SerializeField]
    Text m_StatsText;

    [SerializeField]
    Image m_BadgeImage;

    [SerializeField]
    GameObject m_SelectedGfx;

    /// <summary>
    /// Holds the unformatted score template with its {0} placeholder, kept apart from the displayed
    /// text so each refresh can format it again after the placeholder has been replaced on screen.
    /// </summary>
    [SerializeField]
    string m_NormalBestText;

    public GameObject SelectedGfx
    {
        get { return m_SelectedGfx; }
    }

    public void InitModeButton(ModeSelectController _getController, int _getID, ModeSelectBtnStruct _getModeBtnStruct, ModeType _modeType)
    {
        m_ModesSelector = _getController;

        //Look for GameModes list and locate mode info and pass it to Button
        GameModesController _getModes = FindObjectOfType<GameModesController>();
        m_ModeID = _getID;
        m_ModeNameTxt.text = FindObjectOfType<GameModesController>().m_gameModes[m_ModeID].m_modeName;
        m_InnerImg.color = _getModeBtnStruct.m_InnerColor;
        m_outerImg.color = _getModeBtnStruct.m_OuterColor;
        Color ModeFontCol = _getModeBtnStruct.BestColor;
        m_StatsText.color = ModeFontCol;
        m_trophiesCountText.color = ModeFontCol;
        // High-score modes show their best score and others their level; both values are read
        // later from the PlayerPrefs key m_saveName.
        if (_modeType == ModeType.HighScore)
        {
            m_StatsText.text = "BEST {0}";
        }
        else
        {
            m_StatsText.text = "LEVEL {0}";
        }
        m_NormalBestText = m_StatsText.text;
        // Sprites are looked up under ModeSheets by the mode name in lower case; an empty result
        // means the mode has no icon sheet.
        Sprite[] _getFrames = Resources.LoadAll<Sprite>("ModeSheets/" + _getModes.m_gameModes[_getID].m_modeName.ToLower());
        bool animationAssetExists = _getFrames.Length > 0;
        // With an icon, the name's right edge moves in by 30 units to leave room for it; without
        // one, both edges use -1.9.
        m_ModeNameTxt.rectTransform.offsetMin = new Vector2(animationAssetExists ? 0f : -1.9f, m_ModeNameTxt.rectTransform.offsetMin.y);
        m_ModeNameTxt.rectTransform.offsetMax = new Vector2(animationAssetExists ? -30f : -1.9f, m_ModeNameTxt.rectTransform.offsetMax.y);

        m_ModeAnimObj.gameObject.SetActive(animationAssetExists);
        if (m_ModeAnimObj.gameObject.activeSelf)
            m_ModeAnimObj.initFramesFromEditor(_getFrames);

        Sprite _getSingleFrame = Resources.Load<Sprite>("ModeSheets/" + _getModes.m_gameModes[_getID].m_modeName.ToLower());
        Debug.Log("ModeSheets/" + _getModes.m_gameModes[_getID].m_modeName.ToLower());

        if (!animationAssetExists && _getSingleFrame != null)
        {
            m_ModeAnimObj.gameObject.SetActive(true);
            m_ModeAnimObj.setFrame(_getSingleFrame);
        }
    }

    public void ModeButtonCallback()
    {
        // Tapping the mode that is already active does nothing.
        if (GameScene.instance.GetCurrentMode() != m_ModeID)
        {
            // The mode state is updated first, then this button is highlighted, then the
            // controller hides the previous highlight and refreshes every entry.
            ZSingleton<GameModesController>.Instance.SetCurrentModeActive = false;
            ZSingleton<GameModesController>.Instance.m_currentMode = m_ModeID;

            GameScene.instance.ChangeMode(m_ModeID);
            RefreshSelection();

            m_ModesSelector.NewSelectedMode(this);
            m_ModesSelector.RefreshButtons();
        }
    }

    public void RefreshModeButton()
    {
        RefreshSelection();
        // TrophiesCount is indexed by mode id, so it needs an entry for every generated button.
        m_trophiesCountText.text = string.Format("{0}", GameScene.instance.TrophiesCount[m_ModeID]);
        m_StatsText.text = string.Format(m_NormalBestText, PlayerPrefs.GetInt(ZSingleton<GameModesController>.Instance.m_gameModes[m_ModeID].m_saveName));
    }

    public void RefreshSelection()
    {
        m_SelectedGfx.SetActive(GameScene.instance.GetCurrentMode() == m_ModeID);
        if (GameScene.instance.GetCurrentMode() == m_ModeID)
        {
            // The selected entry pulses between its scale and 0.03 smaller, 0.65 seconds each way,
            // until the tween is cancelled.
            LeanTween.scale(gameObject, transform.localScale - new Vector3(0.03f, 0.03f, 0.03f), 0.65f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
        }
        else
        {
            // Stops any pulse and resets the scale so a deselected entry returns to normal size.
            LeanTween.cancel(gameObject);
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
