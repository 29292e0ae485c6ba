/*
 * Runs the side-scrolling level mode: GameScene.RefreshPlatforms supplies the platforms, and the
 * bottle is placed on the current one. The camera size and height follow the level reported by
 * GameScene.GetCameraLevel. Scoring refreshes platforms, resets the bottle's rotation and
 * re-applies the camera. Moving the camera shifts it along x ahead of the bottle by a
 * level-dependent offset; a parallax background is started at setup and reset on unload.
 */
using UnityEngine;

public class GameMode_Level : GameMode
{
	[Space] 
	public float[] m_cameraSizes; 
	public float[] m_cameraHeights;
	[Header("Tuning"), Space]
	public Vector3[] m_levelTuning;
	public bool didGameStarted;

#region OVERRIDE METHODS
	public override void Gamescene_SetupLevel()
	{
		// Must run before m_currentPlatform is read, since the bottle is placed on that platform's
		// spawn area.
		GameScene.instance.RefreshPlatforms();
		
		GameObject platformObj = GameScene.instance.m_currentPlatform;
		
		WaterBottle wb = WaterBottle.Instance;
		
		wb.transform.position = platformObj.GetComponent<PlatformObject>().spawnArea.transform.position;
		wb.transform.localEulerAngles = Vector3.zero;
		wb.Reset();

		wb.SetGravity(8f);
		
		GameScene.instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
		GameScene.instance.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

		GameModesController.Instance.m_parallaxObj.gameObject.SetActive(true);
		GameModesController.Instance.m_parallaxObj.InitBackground(wb.transform.position.x);
		
		base.Gamescene_SetupLevel();
	}

	public override void Gamescene_Unloadlevel()
	{
		GameModesController.Instance.m_parallaxObj.Reset();
		base.Gamescene_Unloadlevel();
	}

	public override void Gamescene_Score(int _score)
	{
		GameScene gs = GameScene.instance;
		gs.RefreshPlatforms();

		WaterBottle.Instance.transform.localEulerAngles = Vector3.zero;
		WaterBottle.Instance.Reset();

		GameScene_UpdateCamera();

		base.Gamescene_Score(_score);
	}

	public override void GameScene_UpdateCamera()
	{
		int camLevel = GameScene.instance.GetCameraLevel;
		m_refOrthoSize = m_cameraSizes[camLevel];

		Vector3 newCamPos = Camera.main.transform.localPosition;
		newCamPos.y = m_cameraHeights[camLevel];
		Camera.main.transform.localPosition = newCamPos;

		Vector3 temp = GameScene.instance.m_objectFloorObject.transform.position;
		temp.x = Camera.main.transform.position.x;
		GameScene.instance.m_objectFloorObject.transform.position = temp;
		base.GameScene_UpdateCamera();
	}

	public override PreviewCamSettings GameScene_SetupPreviewCamera()
	{
		return new PreviewCamSettings(new Vector3(10.1f,-20.1f,-38f), 33.5f);
	}

	public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
	{
		GameScene gs = GameScene.instance;
		float offset = 6; //HARDCODED OFFSET
		// Levels 0 to 4 map to offsets 2, 4, 6, 8 and 12, and any other level keeps the default 6;
		// at level 3 with the bottle at x 10 the camera goes to x 18.
		switch(gs.GetCameraLevel)
		{
			case 0: offset = 2; break;
			case 1: offset = 4; break;
			case 2: offset = 6; break;
			case 3: offset = 8; break;
			case 4: offset = 12; break;
		}
		// A mode switch snaps the camera; otherwise it tweens along x over 0.6 seconds.
		if(gs.isChangeModeFromButton)
		{
			Vector3 cachePos = Camera.main.transform.position;
			cachePos.x = _getBottlePos.x + offset;
			Camera.main.transform.position = cachePos;
		}
		else
		{
			LeanTween.moveX(Camera.main.gameObject, _getBottlePos.x + offset, 0.6f );
		}
		// The floor object follows the bottle's x here, not the camera's x as in
		// GameScene_UpdateCamera.
		Vector3 temp = gs.m_objectFloorObject.transform.position;
		temp.x = _getBottlePos.x;
		gs.m_objectFloorObject.transform.position = temp;
		base.Gamescene_MoveCamera( _getBottlePos );
	}
#endregion OVERRIDE METHODS
}
