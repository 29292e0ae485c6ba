/*
 * Runs a game mode by overriding GameMode hooks. The camera reuses the Level mode's size and
 * height tables, clamped at the Tall entry, while level setup puts the bottle back on the current
 * platform's spawn area and starts the parallax background, which unloading resets. Platform
 * tuning comes from the Level mode's table through two inspector-set index arrays that cycle by
 * level. The camera follows two units right of the bottle.
 */
using UnityEngine;

public class GameMode_Zen : GameMode {

	[Space(10)]
	public int[] m_controlledRandomValues;
	[Space(10)]
	public int[] m_controlledRandomDefaultValues;


	public override void GameScene_UpdateCamera()
	{
		GameMode_Level levelMode = (GameMode_Level)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Level];
		int camIndex = GameScene.instance.GetCameraLevel;
		// A negative camera level falls back to entry 0, so the table lookups never use a negative
		// index.
		if (camIndex < 0) {
			camIndex = 0;
		}

		float targetSize 	= levelMode.m_cameraSizes[camIndex];
		float targetHeight	= levelMode.m_cameraHeights[camIndex];

		// Values at or above the Tall entry are capped to it, so this mode never zooms out past
		// Tall.
		if( targetSize >= levelMode.m_cameraSizes[(int)CameraSize.Tall])	targetSize 		= levelMode.m_cameraSizes[(int)CameraSize.Tall];
		if( targetHeight >= levelMode.m_cameraHeights[(int)CameraSize.Tall])targetHeight	= levelMode.m_cameraHeights[(int)CameraSize.Tall];

		m_refOrthoSize = targetSize;

		Vector3 cam = Camera.main.transform.localPosition;
		cam.y = targetHeight;
		Camera.main.transform.localPosition = cam;

		Vector3 floorPos = GameScene.instance.m_objectFloorObject.transform.position;
		// The floor follows the camera on X only.
		floorPos.x = Camera.main.transform.position.x;
		GameScene.instance.m_objectFloorObject.transform.position = floorPos;

        base.GameScene_UpdateCamera();
	}

		
	public override void Gamescene_SetupLevel()
	{
		GameScene.instance.RefreshPlatforms();

		GameObject platform = GameScene.instance.m_currentPlatform;

		WaterBottle Bottle 				= WaterBottle.Instance;
		Bottle.transform.position 		= platform.GetComponent<PlatformObject>().spawnArea.transform.position;
		Bottle.transform.localEulerAngles 	= Vector3.zero;
		Bottle.Reset();
		Bottle.SetGravity(8);

		GameScene.instance.m_bottleCollider.size		= new Vector2(1.77f, 0.61f);
		GameScene.instance.m_bottleSideCollider.size 	= new Vector2(2.41f, 2.56f);

		ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
		// This runs after the bottle is moved to the spawn area, so the background starts at the
		// bottle's new X.
		ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(Bottle.transform.position.x);
	}

	public override void Gamescene_Unloadlevel()
	{
		ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
		base.Gamescene_Unloadlevel();
	}


	//MAIN MENU
	public override PreviewCamSettings GameScene_SetupPreviewCamera()
	{
		return new PreviewCamSettings ( new Vector3(10.1f, -21f, -38f), 35.62f );
	}

	public override Vector3 Gamescene_GetPlatform(int _getLevel)
	{		
		// Levels 0 and 1 read levelArr directly. For example, level 305 with a four-entry default
		// array uses levelArr[m_controlledRandomDefaultValues[2]], since (305-299)%4 = 2.
		Vector3[] levelArr = ((GameMode_Level)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Level]).m_levelTuning;

		// from level 299 on the default sequence is used, from level 2 on the controlled one
		Vector3 newValues = (_getLevel >= 299) ? levelArr[m_controlledRandomDefaultValues[(_getLevel - 299) % m_controlledRandomDefaultValues.Length]] : (_getLevel >= 2) ? levelArr[m_controlledRandomValues[(_getLevel - 2) % m_controlledRandomValues.Length]] : levelArr[_getLevel];

		// caps the X value at 17, otherwise the Y value at 8
		newValues = (newValues.x > 17.0f) ? new Vector3(17.0f, newValues.y, newValues.z) : (newValues.y > 8.0f) ? new Vector3(newValues.x, 8.0f, newValues.z) : newValues;
		return newValues;
	}


	public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
	{
		// A mode change from the button snaps the camera at once; otherwise it tweens over 0.6
		// seconds.
		if(GameScene.instance.isChangeModeFromButton == true)
		{
			Vector3 p = Camera.main.transform.position;
			p.x = _getBottlePos.x + 2f;
			Camera.main.transform.position = p;			
		}
		else
		{
			LeanTween.moveX (Camera.main.gameObject, _getBottlePos.x + 2f, 0.6f);
		}

		base.Gamescene_MoveCamera (_getBottlePos);
	}
}
