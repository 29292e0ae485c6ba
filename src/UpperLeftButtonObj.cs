/*
 * A single corner button whose picture and tap action each screen swaps through SwitchButton;
 * ButtonPressed runs whichever action was set last.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UpperLeftButtonObj : MonoBehaviour
{
    [SerializeField]
    private Image m_ImageComponent;

    Action m_ButtonAction;

    [SerializeField]
    Sprite[] m_ButtonSprites;

    UpperLeftButtonSpr m_currentButton;

    private void Start()
    {
        // The initial action opens the settings menu.
        m_ButtonAction = () => GameScene.instance.SettingsMenuVisible(true);
    }

    public void ButtonPressed()
    {
        Debug.Log("ButtonP");
        m_ButtonAction();
    }

    public void SwitchButton(UpperLeftButtonSpr _whichButton, Action _newButtonAction)
    {
        m_ButtonAction = _newButtonAction;
        m_currentButton = _whichButton;
        // m_ButtonSprites must be ordered like UpperLeftButtonSpr, because the enum value is used
        // as the array index.
        m_ImageComponent.sprite = m_ButtonSprites[(int)m_currentButton];

        // Home shows at 70% size; every other icon shows at full size.
        float _scaleComponent = _whichButton == UpperLeftButtonSpr.Home ? 0.7f : 1.0f;
        transform.localScale = new Vector2(_scaleComponent, _scaleComponent);

    }
}
