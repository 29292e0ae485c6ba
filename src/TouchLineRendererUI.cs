/*
 * Draws a drag guide on a UI canvas. When the pointer goes down, a start marker appears there.
 * While it is held, a current marker follows it and the circles are spread evenly between the two
 * markers. Release hides everything. Input is ignored outside the IDLE state, during a loot
 * unlock, and after ButtonIsPressed until the button is let go.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchLineRendererUI : MonoBehaviour 
{
	

	public GameObject m_objInitialTouch;
	public GameObject m_objCurrentTouch;
	public List<GameObject>m_listObjCircle;
	public Canvas m_canvas;
	public Vector3 m_initTouch;
	public Vector3 m_curTouch;
	private bool m_isSafeTouch=true;
	public bool m_isButtonPressed=false;

	void Update () 
	{
		//force touch from being played during loot unlock sequence
		if(GameScene.instance.m_eState!=GAME_STATE.IDLE || ZSingleton<ZLootBoxUnlock>.Instance.m_isCurrentlyUnlocking)
		{
			return;
		}

		// After a UI button press, drag handling stays off until the mouse is released, so a
		// button tap does not also start a drag.
		if(m_isButtonPressed)
		{
			if(!Input.GetMouseButton(0))
			{
				m_isButtonPressed=false;
			}
			return;
		}

		if (Input.GetMouseButtonDown (0)) 
		{
			m_objInitialTouch.gameObject.SetActive(true);

			Vector2 anchoredPos;
			// The screen point is converted into canvas-local coordinates through the canvas
			// camera and then into world space, so the marker lines up with the pointer at any
			// canvas scale.
			RectTransformUtility.ScreenPointToLocalPointInRectangle(m_canvas.transform as RectTransform, Input.mousePosition, m_canvas.worldCamera, out anchoredPos);
			m_objInitialTouch.transform.position = m_canvas.transform.TransformPoint(anchoredPos);

			foreach(GameObject g in m_listObjCircle)
			{
				g.SetActive(true);
			}
			m_initTouch = m_objInitialTouch.transform.position;
		}
		if(Input.GetMouseButtonUp(0))
		{
			m_objInitialTouch.gameObject.SetActive(false);
			m_objCurrentTouch.gameObject.SetActive(false);
			foreach(GameObject g in m_listObjCircle)
			{
				g.SetActive(false);
			}
		}

		if(Input.GetMouseButton(0))
		{

			m_objCurrentTouch.gameObject.SetActive(true);
			
			Vector2 anchoredPos;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(m_canvas.transform as RectTransform, Input.mousePosition, m_canvas.worldCamera, out anchoredPos);
			m_objCurrentTouch.transform.position = m_canvas.transform.TransformPoint(anchoredPos);

			m_curTouch = m_canvas.transform.TransformPoint(anchoredPos);

			UpdateLineCircle();

		}


	}

	/// <summary>
	/// The argument is ignored; any call blocks drag input until the next release.
	/// </summary>
	public void ButtonIsPressed(bool p_isButtonPressed)
	{
		m_isButtonPressed= true;
	}

	//reset
	private void ResetTouch()
	{
		m_objInitialTouch.gameObject.SetActive(false);
		m_objCurrentTouch.gameObject.SetActive(false);
		foreach(GameObject g in m_listObjCircle)
		{
			g.SetActive(false);
		}
	}

	private bool IsPressable()
	{

		return m_isButtonPressed;
	}

	private void UpdateLineCircle()
	{
		float dis = Vector3.Distance(m_curTouch, m_initTouch);
		
		// Dividing by count + 1 leaves equal gaps at both ends: with 3 circles and a 100-unit
		// drag, they sit 25, 50 and 75 units from the start.
		float distance = dis/(m_listObjCircle.Count+1);
		
		for(int i=0; i<m_listObjCircle.Count;i++)
		{
			float divider = distance *(i+1);
			
			Vector3 lerpDis = LerpByDistance(m_initTouch, m_curTouch, divider);
			m_listObjCircle[i].transform.position = lerpDis;
		}
	}
	
	/// <summary>
	/// Returns the point x units from A toward B; when A equals B the normalized direction is zero,
	/// so every circle lands on A.
	/// </summary>
	Vector3 LerpByDistance(Vector3 A, Vector3 B, float x)
	{
		Vector3 P = x * Vector3.Normalize(B - A) + A;
		return P;
	}
}
