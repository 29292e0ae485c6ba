/*
 * Once at start, also in edit mode, sizes a two-column grid's cells from a reference rect's width
 * clamped to the configured limits. Cell height follows the fixed height-to-width ratio.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GridAspectRatioFix : MonoBehaviour 
{
    [SerializeField] private RectTransform m_RectBasis;
    [SerializeField] private GridLayoutGroup m_GridLayoutGroup;
    [SerializeField] private Vector2 m_rectWidthLimit;

    [SerializeField] private float m_fixedWidth, m_fixedHeight;
    [SerializeField] private RectTransform m_RectTransform;

    void Start () 
    {
        LayoutFix ();
    }

    private void LayoutFix()
    {
        float getClampedWidth = Mathf.Clamp(m_RectBasis.rect.width, m_rectWidthLimit.x, m_rectWidthLimit.y);
        // Two columns share the width minus one gap: a width of 600 with spacing 20 gives cells
        // 290 wide.
        float _newSizeX = (getClampedWidth - m_GridLayoutGroup.spacing.x) / 2;
        // Height scales the full clamped width, not the cell width: a 300x400 ratio at width 600
        // gives 800.
        float _newSizeY = (m_fixedHeight / m_fixedWidth) * getClampedWidth;
        m_GridLayoutGroup.cellSize = new Vector2 (_newSizeX, _newSizeY);
    }
}
