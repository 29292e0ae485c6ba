/*
 * Scrolls the texture of its renderer's material along y. GameMode_Matrix calls UpdateYOffset
 * every frame while the bottle falls, so the backdrop streams past; the argument scales m_speed.
 */
using UnityEngine;

public class OffsetMover : MonoBehaviour
{
    [SerializeField]
    private float m_speed = 0.5f;

    private Material m_material;

    private void Awake()
    {
        m_material = GetComponent<Renderer>().material;
    }

    public void UpdateYOffset(float p_offset)
    {
        Vector2 l_offset = m_material.GetTextureOffset("_MainTex");
        l_offset.y += p_offset * m_speed * Time.deltaTime;
        m_material.SetTextureOffset("_MainTex", l_offset);
    }
}
