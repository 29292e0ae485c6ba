/*
 * Scrolls the material's main texture sideways, easing its x offset toward a target that
 * UpdateParallaxBg sets.
 */
using UnityEngine;

public class UVUnwrapping : MonoBehaviour 
{

    public Material m_material;

    public Vector2 m_targetMovement;
    
    public Vector2 m_currentOffset;

	public float m_time;
	public float xMovement;
	
	public Vector2  m_direction = new Vector2(1,0); 
    public float m_speed = 1.0f;

	void Start ()
	{
		// Renderer.material gives this renderer its own material instance, so offset changes do
		// not reach other objects sharing the material.
		m_material = GetComponent<Renderer>().material;
		
		m_currentOffset = m_material.GetTextureOffset("_MainTex");
	}

    void Update()
    {
		// m_time grows by 0.6 per second and reaches 1 after about 1.67 seconds; because the lerp
		// start is moved each frame, the offset closes in faster than linearly.
		m_time += 0.6f *Time.deltaTime;

		
		xMovement= Mathf.Lerp(m_currentOffset.x,m_targetMovement.x,m_time);

		if(m_targetMovement.x >= m_currentOffset.x)
		{
			m_currentOffset.x = xMovement;

			m_material.SetTextureOffset("_MainTex",m_currentOffset);
		}

    }

    public void UpdateParallaxBg(float p_speed)
    {
        m_time = 0.0f;
        m_speed = Mathf.Abs(p_speed);
        m_currentOffset = m_material.GetTextureOffset("_MainTex");
        // The target is an absolute offset, not a step: from 0.2, p_speed 1 eases the offset to 1,
        // while any p_speed below 0.2 moves nothing.
        m_targetMovement = new Vector2(p_speed, 0);
    }
}
