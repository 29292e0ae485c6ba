/*
 * Builds and drives the scrolling mode list. GenerateModeButtons clones a hidden template once per
 * ModeSelectBtnStruct entry and keeps the clones in m_currentModeButtons. Enabling the panel
 * scrolls near the current mode. Once Start has recorded the panel's resting position, enabling
 * also refreshes every button and replays a slide-up animation. While open, the panel owns the
 * corner button and tracks which entry is highlighted, so a new choice can clear the old one. Its
 * close action either starts play or returns home, depending on the previous game state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectController : MonoBehaviour
{
    [SerializeField]
    RectTransform m_ModeItemsRect;

    [SerializeField]
    GameObject m_ReferenceModeObject;

    [SerializeField]
    ScrollRect m_ScrollRect;

    /// <summary>
    /// Set in Start, which also records m_NormalModesPanelPos; OnEnable skips the refresh until
    /// then because the slide animation needs that position.
    /// </summary>
    bool m_isInit;

    [SerializeField]
    Transform m_ModesPanelRect;
    Vector2 m_NormalModesPanelPos;

    [SerializeField]
    Text m_ModeNameTxt;

    [Space]
    [SerializeField]
    private ModeSelectBtnStruct[] m_ModeButtons;

    private ModeSelectButton m_LastButtonSelected;

    [Space]
    [Header("Don't Touch!"), SerializeField]
    List<ModeSelectButton> m_currentModeButtons = new List<ModeSelectButton>();

    private void OnEnable()
    {
        int totalCount = m_ModeButtons.Length;
        // totalCount / 2 is integer division done before rounding, so 6 buttons give 3 steps and 7
        // also give 3.
        int roundedStepsCount = Mathf.RoundToInt(totalCount / 2);
        // Example with 6 buttons and current mode 2: (6 - 2 + 1) / 2 is 2 in integer division,
        // toDecimal is 2 / 3 ≈ 0.667 and Lerp(0.15, 0, 0.667) ≈ 0.05, so the list scrolls to about
        // 0.617.
        int currentStep = (int)Mathf.Round((totalCount - GameScene.instance.GetCurrentMode() + 1) / 2);
        float toDecimal = (float)currentStep / roundedStepsCount;

        m_ScrollRect.verticalNormalizedPosition = Mathf.Clamp(toDecimal - Mathf.Lerp(0.15f, 0f, toDecimal), 0, 1);
        // The last mode always scrolls to the top end.
        if (GameScene.instance.GetCurrentMode() >= (totalCount - 1))
            m_ScrollRect.verticalNormalizedPosition = 1;

        if (m_isInit)
            RefreshModeButtons();
    }

    // Use this for initialization
    void Start()
    {
        m_isInit = true;
        m_NormalModesPanelPos = m_ModesPanelRect.position;
        RefreshModeButtons();
    }

    public void ButtonCallback(int _getIndex)
    {
        gameObject.SetActive(false);
        switch (_getIndex)
        {
            case 0:
                // Closing returns to play if the list was opened from the idle or results state;
                // from anywhere else it goes to the home screen.
                switch (GameScene.instance.m_ePrevState)
                {
                    case GAME_STATE.IDLE:
                    case GAME_STATE.RESULTS:
                        GameScene.instance.Play();
                        break;

                    default:
                        GameScene.instance.ShowHomeUI();
                        break;
                }
                break;
        }
    }

    public void RefreshButtons()
    {
        foreach (ModeSelectButton _getButton in m_currentModeButtons)
        {
            _getButton.RefreshModeButton();
            // Remembers the entry whose highlight is showing so NewSelectedMode can hide it later.
            if (_getButton.SelectedGfx.activeInHierarchy) m_LastButtonSelected = _getButton;
        }
    }

    public void RefreshModeButtons()
    {
        GameScene.instance.UpperLeftButton.SwitchButton(UpperLeftButtonSpr.Return,
                    () => ButtonCallback(0));
        RefreshButtons();
        //layout play jump
        LeanTween.cancel(m_ModesPanelRect.gameObject);
        Vector2 _newModesPanelPos = m_NormalModesPanelPos;
        // Starts the panel 350 units below its resting position and eases it back up over 0.4
        // seconds.
        _newModesPanelPos.y -= 350;
        m_ModesPanelRect.position = _newModesPanelPos;
        LeanTween.moveY(m_ModesPanelRect.gameObject, m_NormalModesPanelPos.y, 0.4f).setEase(LeanTweenType.easeOutCubic);
        Debug.Log("RefreshModeButtons");
        RefreshModeSelectedName();
    }

    void RefreshModeSelectedName()
    {
        m_ModeNameTxt.text = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_modeName + " MODE";
    }

    public void NewSelectedMode(ModeSelectButton _getButton)
    {
        // Expects m_LastButtonSelected to have been set by an earlier RefreshButtons.
        m_LastButtonSelected.SelectedGfx.SetActive(false);
        m_LastButtonSelected = _getButton;
        RefreshModeSelectedName();
    }

    public void GenerateModeButtons()
    {
        GameScene _getMain = FindObjectOfType<GameScene>();
        GameModesController _getModes = FindObjectOfType<GameModesController>();

        m_ReferenceModeObject.SetActive(false);

        // Removes previously generated buttons immediately so a rebuild never leaves duplicates.
        foreach (ModeSelectButton _button in m_currentModeButtons) DestroyImmediate(_button.gameObject);
        m_currentModeButtons.Clear();

        for (int i = 0; i < m_ModeButtons.Length; i++)
        {
            GameObject _newModeObject = Instantiate<GameObject>(m_ReferenceModeObject, m_ModeItemsRect, false);
            _newModeObject.SetActive(true);
            ModeSelectButton _newModeButton = _newModeObject.GetComponent<ModeSelectButton>();
            // Index i also selects the entry in GameModesController.m_gameModes, so that list
            // needs at least as many modes as m_ModeButtons.
            _newModeButton.InitModeButton(this, i, m_ModeButtons[i], _getModes.m_gameModes[i].m_ModeType);

            m_currentModeButtons.Add(_newModeButton);
        }

        m_ScrollRect.verticalNormalizedPosition = 1;

        Debug.LogWarning("Modes select complete!");
    }

}
