/*
 * Scrolls the material's main texture offset continuously along a direction at a set speed per
 * second, starting from the offset it has at start.
 */
using UnityEngine;

public class UVUnwrap : MonoBehaviour
{
    public Material m_material;
    private Vector2 m_currentOffset = new Vector2();
    public Vector2 m_direction = new Vector2 (1,0);
    public float m_speed = 1.0f;
	
    // Use this for initialization
    void Start ()
    {
        m_currentOffset = m_material.GetTextureOffset("_MainTex");
    }
	
    // Update is called once per frame
    void Update ()
    {
        m_currentOffset += m_direction * m_speed * Time.deltaTime;
        // The offset is written to the referenced material itself, so every renderer using that
        // material scrolls too.
        m_material.SetTextureOffset("_MainTex", m_currentOffset);
    }
}
