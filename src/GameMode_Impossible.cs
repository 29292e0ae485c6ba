/*
 * Builds an endless run from pooled platforms. The prefabs are registered with ZObjectMgr once,
 * and each platform's row is picked at random from Level mode's tuning table. Setup spawns an
 * initial platform under the bottle, picks a gap pattern for the session and spawns the first
 * target. Each score promotes m_targetPlatform to current, spawns the next target at a
 * score-dependent distance past the bottle, and refreshes the camera. Gamescene_MoveCamera keeps
 * the camera 6 units ahead and the floor under the bottle. Challenge mode also borrows it.
 */
using UnityEngine;

public class GameMode_Impossible : GameMode
{
	#region Attributes
	[Space]
	public GameObject[] m_platforms;

	/// <summary>
	/// Running sum of tuning x offsets, used as each platform's spawn x before non-initial
	/// platforms are moved relative to the bottle.
	/// </summary>
	private float m_currentPlatformWidth;
	private int m_currentPlatformIndex;
	/// <summary>
	/// Picked per setup from 2–7, because the integer Random.Range excludes its maximum. It drives
	/// the gap pattern in SpawnPlatforms.
	/// </summary>
	private int m_impossibleModeModulo;

	bool m_isInit;
	#endregion

	public override void GameScene_UpdateCamera()
	{
		Debug.Log("UpdateCamera");
		Vector3 setCamY = Camera.main.transform.localPosition;
		setCamY.y = 6.62f;
		Camera.main.transform.localPosition = setCamY;

		Vector3 floorPosition = GameScene.instance.m_objectFloorObject.transform.position;
		floorPosition.x = Camera.main.transform.position.x;
		GameScene.instance.m_objectFloorObject.transform.position = floorPosition;
		base.GameScene_UpdateCamera();
	}

	public override void Gamescene_Unloadlevel()
	{
		ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
		base.Gamescene_Unloadlevel();
	}

	public override void Gamescene_SetupLevel()
	{
		// The prefabs are registered only on the first setup. Spawning them by name later depends
		// on this registration.
		if(!m_isInit) {
			foreach(var item in m_platforms) {
				ZSingleton<ZObjectMgr>.Instance.RegisterNewObject(item);
			}

			m_isInit = true;
		}

		GameScene.instance.isChangeModeFromButton = true;

		m_currentPlatformWidth = 0;
		m_currentPlatformIndex = 0;

		GameObject platform = SpawnPlatforms(true);
		GameScene.instance.m_currentPlatform = platform;

		WaterBottle bottle = WaterBottle.Instance;
		bottle.transform.position = GameScene.instance.m_currentPlatform.GetComponent<PlatformObject>().spawnArea.transform.position;
		bottle.transform.localEulerAngles = Vector3.zero;

		bottle.Reset();
		bottle.SetGravity(8f);

        m_impossibleModeModulo = Random.Range(2, 8);
        SpawnPlatforms();

        GameScene.instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
        GameScene.instance.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(bottle.transform.position.x);

        GameScene.instance.currentScore = 0;

        base.Gamescene_SetupLevel();
	}

    public GameObject SpawnPlatforms(bool isInitial = false)
    {
		GameObject nextRegisterObject;
		// Uses a random row 0–99 of Level mode's tuning table: x offset, y height, and z as the
		// platform kind.
		Vector3 level = ((GameMode_Level)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Level]).m_levelTuning[Random.Range(0, 100)];

		if (!isInitial) {
			m_currentPlatformWidth += level.x;
        }

		int randomPlatform = Mathf.FloorToInt(level.z);
		// Kinds above 8 are replaced by a random index 0–7. Kinds of 8 and below index m_platforms
		// directly.
		if (randomPlatform > 8) {
			randomPlatform = Random.Range(0, 8);
		}

		nextRegisterObject = ZSingleton<ZObjectMgr>.Instance.SpawnRegisteredObject(
			m_platforms[randomPlatform].name,
			new Vector2(m_currentPlatformWidth, level.y)
		);

		PlatformObject platformObject = nextRegisterObject.GetComponent<PlatformObject>();

		platformObject.currentNumber = m_currentPlatformIndex;
		// Height-locked platforms ignore the tuning y and sit at their defaultHeight with z
		// zeroed.
		if (platformObject.isHeightLock) {
			nextRegisterObject.transform.localPosition = new Vector3(
				nextRegisterObject.transform.localPosition.x,
				platformObject.defaultHeight,
				0
			);
		}

        m_currentPlatformIndex++;

		if ( !isInitial)
		{
			Vector3 currentPos = WaterBottle.Instance.transform.position;
			Vector3 posObj = nextRegisterObject.transform.position;
			float gap = 0;

			// Gaps follow the score. Example with modulo 3: score 6 (6 % 3 = 0) gets 15–27.85,
			// score 7 (7 % 7 = 0) gets 8–16.85, score 4 (4 % 4 = 0) gets 7.55–10.85, and score 5
			// falls through to 10–22.85. Score 0 always takes the first branch.
			if (GameScene.instance.currentScore % m_impossibleModeModulo == 0) {
				gap = Random.Range(15f, 27.85f);
			}
			else if (GameScene.instance.currentScore % ( m_impossibleModeModulo + 4 ) == 0) {
				gap = Random.Range(8f, 16.85f);
			} else if (GameScene.instance.currentScore % ( m_impossibleModeModulo + 1) == 0) {
                gap = Random.Range(7.55f, 10.85f);
            } else {
				gap = Random.Range(10f, 22.85f);
			}

			// For targets the accumulated x is discarded, and the platform is set a gap's distance
			// past the bottle's current x at the tuning height.
			nextRegisterObject.transform.position = new Vector3(currentPos.x + gap, posObj.y, posObj.z);

			GameScene.instance.m_targetPlatform = nextRegisterObject;
			platformObject.CheckForOverlap();
		}

		return nextRegisterObject;
	}

    public override void Gamescene_Score(int _score)
	{
        ZSingleton<GameModesController>.Instance.m_parallaxObj.UpdateBackground(WaterBottle.Instance.transform.position.x);

		GameScene.instance.m_currentPlatform = GameScene.instance.m_targetPlatform;
		// The next target is spawned through the controller's Impossible instance, then the bottle
		// is set upright and reset before the camera is refreshed.
		GameObject newPlatform = ((GameMode_Impossible)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Impossible]).SpawnPlatforms();

        WaterBottle.Instance.transform.localEulerAngles = Vector3.zero;
        WaterBottle.Instance.Reset();
		GameScene_UpdateCamera();
		GameScene.instance.ScoreTextTween();

		base.Gamescene_Score(_score);
	}

    public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
    {
		GameScene instance = GameScene.instance;

		if (instance.isChangeModeFromButton) {
			Vector3 setPos = Camera.main.transform.position;
			setPos.x = _getBottlePos.x + 6f;

			Camera.main.transform.position = setPos;

            // The flag is cleared only while Impossible is the active mode, so when Challenge mode
            // calls this the flag is left as it is.
            if (ZSingleton<GameModesController>.Instance.m_currentMode == (int)GameModes.Impossible)
            {
                instance.isChangeModeFromButton = false;
            }

        } else {
			LeanTween.moveX(Camera.main.gameObject, _getBottlePos.x + 6f, 0.6f);
		}

		Vector3 floorPosition = instance.m_objectFloorObject.transform.position;
		// The floor follows the bottle's x directly, while the camera sits 6 units ahead of it.
		floorPosition.x = _getBottlePos.x;
		instance.m_objectFloorObject.transform.position = floorPosition;

		base.Gamescene_MoveCamera(_getBottlePos);
    }

	public override PreviewCamSettings GameScene_SetupPreviewCamera()
	{
		PreviewCamSettings camSettings = new PreviewCamSettings(
			new Vector3(2.8f, WaterBottle.Instance.transform.position.y - 12.35f, -38f),
			30f
		);

		return camSettings;
	}
}
