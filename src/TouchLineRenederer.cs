/*
 * Draws a two-point LineRenderer in world space, through the main camera, from where the pointer
 * went down to where it is now, with a marker at each end. GetDistance turns the line's length
 * into a scaled value. Updates run only while the game is IDLE.
 */
using UnityEngine;

[RequireComponent( typeof( LineRenderer ) )]
public class TouchLineRenederer : MonoBehaviour 
{

	LineRenderer line;
	public Vector3 m_initialTouch;

	public Vector3 m_currentTouch;
	
	
	public GameObject m_objInitTouch;
	public GameObject m_objCurTouch;


	void Awake()
	{
		line = GetComponent<LineRenderer>();
	}


	void Update() 
	{

		if(GameScene.instance.m_eState != GAME_STATE.IDLE)
			return;

		if (Input.GetMouseButtonDown (0)) 
		{
			line.enabled=true;

            // Casting to Vector2 drops the camera-derived z, which is replaced by a fixed depth
            // chosen by height: -25 above y = 30, otherwise -31.
            Vector2 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition);

            float depth_level = 0;

            if (pos.y > 30.0f)
            {
                depth_level = -25f;
            }
            else
            {
                depth_level = -31;
            }

            m_initialTouch= new Vector3(pos.x, pos.y, depth_level);
			m_objCurTouch.gameObject.SetActive(true);
			m_objInitTouch.gameObject.SetActive(true);
			m_objInitTouch.transform.position = m_initialTouch;
			
		}

		if(Input.GetMouseButtonUp(0))
		{
			line.enabled=false;
			m_objCurTouch.gameObject.SetActive(false);
			m_objInitTouch.gameObject.SetActive(false);
		}


		// The current point and the line ends are refreshed every idle frame, even with no button
		// held, while the line itself is shown only between press and release.
		Vector2 currentPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);

        float currentDepthLevel = 0;

        if (currentPos.y > 30.0f)
        {
            currentDepthLevel = -25f;
        }
        else
        {
            currentDepthLevel = -31;
        }

		m_currentTouch = new Vector3(currentPos.x, currentPos.y, currentDepthLevel);

		m_objCurTouch.transform.position = m_currentTouch;


		line.SetPosition(0, m_initialTouch);
		line.SetPosition(1, m_currentTouch);
	}

	public float GetDistance()
	{
		// This is the full 3D distance, so differing depths add to it: a start at (0,40,-25) and a
		// current point at (0,0,-31) give about 40.4, returned as about 0.67.
		float dist = Vector3.Distance(m_currentTouch, m_initialTouch);

		float optimizedDist = dist/60;//adjust this number according to level


		return optimizedDist;
	} 

}
