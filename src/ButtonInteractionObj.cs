/*
 * Each frame, treats the button as held when its image's override sprite is the button's pressed
 * sprite. While held, it shifts the parent down and hides the shadow.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonInteractionObj : MonoBehaviour 
{
    /// <summary>
    /// Vertical offset in anchored units added while held; a negative value moves the parent down.
    /// </summary>
    [SerializeField] private float m_ParentPressedPos = -6.75f;
    [SerializeField] private Button m_ButtonComponent;
    [SerializeField] private Image m_ButtonImg;
    private Vector2 m_normalParentPos;
    [Space]
    [SerializeField] private RectTransform m_ParentObjRect;

    [SerializeField] private Shadow m_Shadow;

    private void Awake()
    {
        // Captured once as the rest position, and each frame's offset is applied from it, so
        // offsets never accumulate.
        m_normalParentPos = m_ParentObjRect.anchoredPosition;
    }

    private void Update()
    {
        bool _isHold = (m_ButtonImg.overrideSprite == m_ButtonComponent.spriteState.pressedSprite);

        // Move Button
        m_ParentObjRect.anchoredPosition = new Vector2 (m_normalParentPos.x, m_normalParentPos.y + (_isHold ? m_ParentPressedPos : 0f));

        // Enable / Disable Shadow
        if (m_Shadow != null)
            m_Shadow.enabled = !_isHold;
    }
}
