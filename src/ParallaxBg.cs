/*
 * Keeps background city models laid out ahead of the bottle as it moves right, and recolours and
 * places the brick layers for the current game mode. InitBackground lays things out once per game
 * start, or on every call while the scene is in mode select: it hides every model, centres a free
 * one on the given x and, in City mode, seeds the cycle index through UpdateBackground.
 * UpdateBackground compares an x position with bounds taken from the current model's
 * BoxCollider2D. City mode cycles models by index, while other modes reuse inactive models as the
 * bottle passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxBg : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened component.
	/// </summary>
	public static ParallaxBg instance;
	/// <summary>
	/// Pool of background models: GetUnusedObj hands out the first inactive one, and City mode
	/// steps through them by m_cityObjIndex.
	/// </summary>
	public List<GameObject> m_cityModels;
	public GameObject m_currentCity, m_nextCity, m_prevCity;
	public List<GameObject> m_brickWalls, m_brickFloors, m_brickEdges, m_brickSolidColor;

	/// <summary>
	/// Next model index for City mode; -1 tells UpdateBackground to seed it from index 0.
	/// </summary>
	private int m_cityObjIndex;
	/// <summary>
	/// Guards InitBackground so the layout runs once per game; cleared by Reset or by entering mode
	/// select.
	/// </summary>
	public bool didGameStarted;

	void Awake(){
		instance = this;
	}

	public void Reset(){
		didGameStarted = false;
	}

	public void InitBackground(float p_bottlePosX){
		// In mode select the guard is cleared and never set, so the layout runs each call and the
		// next real game start can still run it.
		if(GameScene.instance.m_eState == GAME_STATE.MODE_SELECT){
			didGameStarted = false;
		}
		if(!didGameStarted){
			if(GameScene.instance.m_eState != GAME_STATE.MODE_SELECT){
				didGameStarted = true;
			}
		}else{
			// Already laid out for this game, so later calls do nothing until Reset.
			return;
		}

		LevelColors _getModeColors = ZSingleton<GameModesController>.Instance.GetCurrentMode.m_modeColors;
		// With nothing pending, non-City UpdateBackground picks a fresh model once the bottle
		// passes halfMinX.
		m_nextCity = null;

		// Hiding every model first makes GetUnusedObj below return the first model in the list.
		foreach(GameObject obj in m_cityModels)
		{
			obj.SetActive(false);
		}

		m_currentCity = GetUnusedObj;
		m_currentCity.SetActive(true);
		// Only x follows the bottle; y and z keep the model's own values.
		m_currentCity.transform.position = new Vector3(p_bottlePosX, m_currentCity.transform.position.y, m_currentCity.transform.position.z);

		int _getMode = ZSingleton<GameModesController>.Instance.m_currentMode;
		if(_getMode == (int)GameModes.City)
		{
			// -1 sends the UpdateBackground call below into its seeding branch: model 0 becomes
			// m_nextCity and the index moves to 1, or wraps to 0 when there is one model.
			m_cityObjIndex = -1;
			UpdateBackground(WaterBottle.Instance.transform.position.x);
			if(GameScene.instance.m_eState != GAME_STATE.MODE_SELECT){
				((GameMode_City)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.City]).m_backgroundOn = true;
			}
		}

		// Walls get a local z depth per mode, and the solid-colour layer further down uses the
		// same table plus 0.1 (Fidget 16.7 against 16.8), so the two layers stay a fixed distance
		// apart.
		foreach(GameObject obj in m_brickWalls)
		{
			obj.GetComponent<Renderer>().material.color = _getModeColors.brick;

			if(_getMode == (int)GameModes.Fidget){
				obj.transform.localPosition = new Vector3(0f,0f,16.7f);
			}else if(_getMode == (int)GameModes.Endless || _getMode == (int)GameModes.BottleCap){
				obj.transform.localPosition = new Vector3(0f,0f,17.7f);
			}else if(_getMode == (int)GameModes.Marker){
				obj.transform.localPosition = new Vector3(0f,0f,44f);
			}else if(_getMode == (int)GameModes.Table){
				obj.transform.localPosition = new Vector3(0f,0f,50.03f);
			}else{
				obj.transform.localPosition = new Vector3(0f,0f,11.53f);
			}
		}
		foreach(GameObject obj in m_brickFloors)
		{
			obj.GetComponent<Renderer>().material.color = _getModeColors.brickGround;
		}
		foreach(GameObject obj in m_brickEdges)
		{
			obj.GetComponent<Renderer>().material.color = _getModeColors.topbar;

			// Edge strips are hidden in Marker, Table, Endless and BottleCap and shown in every
			// other mode.
			if(_getMode == (int)GameModes.Marker || _getMode == (int)GameModes.Table || _getMode == (int)GameModes.Endless || _getMode == (int)GameModes.BottleCap){
				obj.SetActive(false);
			}else{
				obj.SetActive(true);
			}
		}
		foreach(GameObject obj in m_brickSolidColor)
		{
			obj.GetComponent<Renderer>().material.color = _getModeColors.background;

			if(_getMode == (int)GameModes.Fidget){
				obj.transform.localPosition = new Vector3(0f,0f,16.8f);
			}else if(_getMode == (int)GameModes.Endless || _getMode == (int)GameModes.BottleCap){
				obj.transform.localPosition = new Vector3(0f,0f,17.8f);
			}else if(_getMode == (int)GameModes.Marker){
				obj.transform.localPosition = new Vector3(0f,0f,44.1f);
			}else if(_getMode == (int)GameModes.Table){
				obj.transform.localPosition = new Vector3(0f,0f,50.13f);
			}else{
				obj.transform.localPosition = new Vector3(0f,0f,11.63f);
			}
		}
	}

	void IncrementCityObjIndex(){
		// Mathf.Repeat wraps into 0..Count-1; with 3 models, index 2 + 1 becomes 0.
		m_cityObjIndex = (int) Mathf.Repeat(m_cityObjIndex + 1, m_cityModels.Count);
	}


	public void UpdateBackground(float p_bottlePosX){
		ObjBounds _getObjBounds = GetObjectBounds(m_currentCity);

		if(ZSingleton<GameModesController>.Instance.m_currentMode == (int)GameModes.City)
		{
			if(m_cityObjIndex == -1){
				m_cityObjIndex = 0;
				m_nextCity = m_cityModels[m_cityObjIndex];
				IncrementCityObjIndex();
			}else{
				// halfMaxX is centre + extents/2. For a model centred at 0 with extents 100, the
				// switch happens past x 50, and the next model is placed at 100 + 100 + 40 = 240.
				if(p_bottlePosX > _getObjBounds.halfMaxX){
					m_nextCity = m_cityModels[m_cityObjIndex];
					IncrementCityObjIndex();
					m_nextCity.SetActive(true);
					Vector3 _setPos = m_nextCity.transform.position;
					_setPos.x = _getObjBounds.fullMaxX + _getObjBounds.extends + 40f;
					m_nextCity.transform.position = _setPos;
					// The new model becomes current at once, so the next threshold is measured
					// from its bounds.
					m_currentCity = m_nextCity;

				}
			}
		}else{
			// The threshold is fullMaxX + extents, where the pending model's centre was placed
			// (200 for centre 0 and extents 100). Past it, the current model is hidden and the
			// pending one takes over.
			if(p_bottlePosX > _getObjBounds.extends + _getObjBounds.fullMaxX){
				m_prevCity = m_currentCity;
				m_prevCity.gameObject.SetActive(false);
				m_currentCity = m_nextCity;
				m_nextCity = null;
			}else if(p_bottlePosX > _getObjBounds.halfMinX && m_nextCity == null){
				m_nextCity = GetUnusedObj;
				m_nextCity.gameObject.SetActive(true);
				float _setXpos = _getObjBounds.fullMaxX + _getObjBounds.extends;
				m_nextCity.transform.localPosition = new Vector3(_setXpos ,m_nextCity.transform.position.y, m_nextCity.transform.position.z);
			}
		}
	}

	private void RestObj(){
		foreach(GameObject obj in m_cityModels)
		{
			obj.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Combines local x with the collider's world-space half width: the half bounds are ±extents/2
	/// and the full bounds ±extents. For example, x 10 with extents 4 gives 8/12 and 6/14.
	/// </summary>
	ObjBounds GetObjectBounds(GameObject p_obj){
		float _getExtends = p_obj.GetComponent<BoxCollider2D>().bounds.extents.x;
		float _gethalfMinX = (p_obj.transform.localPosition.x) - (p_obj.GetComponent<BoxCollider2D>().bounds.extents.x / 2);
		float _gethalfMaxX = (p_obj.transform.localPosition.x) + (p_obj.GetComponent<BoxCollider2D>().bounds.extents.x / 2);	

		float _getfullMinX = (p_obj.transform.localPosition.x) - (p_obj.GetComponent<BoxCollider2D>().bounds.extents.x);
		float _getfullMaxX = (p_obj.transform.localPosition.x) + (p_obj.GetComponent<BoxCollider2D>().bounds.extents.x);

		return new ObjBounds(_gethalfMinX, _gethalfMaxX, _getfullMinX, _getfullMaxX, _getExtends);
	}

	/// <summary>
	/// First inactive model in list order, or null when every model is active.
	/// </summary>
	GameObject GetUnusedObj{
		get{
			foreach(GameObject obj in m_cityModels)
			{
				if(!obj.activeSelf){
					return obj;
				}
			}
			return null;
		}
	}

	float remapValue(float p_value, float p_from1, float p_to1, float p_from2, float p_to2){
		return ((p_value - p_from1) / (p_to1 - p_from1)) * (p_to2 - p_from2) + p_from2;
	}
}
