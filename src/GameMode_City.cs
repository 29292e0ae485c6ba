/*
 * Sets up the city mode. Each setup refreshes GameScene's platforms, places the bottle on the
 * current platform, enables the wind manager and colours the lighting by score. It shows the
 * city's own parallax in place of the shared one. Gamescene_GetPlatform maps a level number to an
 * entry of m_LevelTuning, configures the wind for it, and returns the platform position and kind.
 * The camera and wind manager follow the bottle 8 units ahead, either snapped into place or
 * tweened over 0.6 s. Unload hides the background, disables the wind and clears m_backgroundOn.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One tuning entry per city level: the platform's x and y, its prefab, and the wind strength and
/// direction that are applied when the level is fetched.
/// </summary>
[System.Serializable]
public class CityModeLevel
{
    public float x;
    public float y;
    public CityPrefabs obj;
    public float windIntensity;
    public WindDirection direction;
}
public class GameMode_City : GameMode {

	#region Attributes
	[Space, HideInInspector]
	public bool m_backgroundOn;
    public WindManager m_WindManager;

    [SerializeField]
    private ParallaxBg m_cityParallaxObj;

    [Space, SerializeField]
    private CityModeLevel[] m_LevelTuning;

    bool m_isInit;
    #endregion

    public override void Gamescene_SetupLevel()
	{
        GameScene instance = GameScene.instance;
        WaterBottle bottle = WaterBottle.Instance;

        // While in mode select the flag is forced false and never set true, so every preview setup
        // reinitialises the background. The first setup in any other state initialises it once and
        // sets the flag.
        if (instance.m_eState == GAME_STATE.MODE_SELECT) {
            m_backgroundOn = false;
        }

        instance.m_materialGround.gameObject.SetActive(true);
        instance.RefreshPlatforms();

        GameObject platform = instance.m_currentPlatform;
        bottle.transform.position = platform.GetComponent<PlatformObject>().spawnArea.transform.position;
        bottle.transform.eulerAngles = Vector3.zero;

        instance.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);
        instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);

        m_WindManager.setEnabled = true;

        WaterBottle.Instance.Reset();
        WaterBottle.Instance.SetGravity(8f);

        if (!m_backgroundOn) {

            if (instance.m_eState != GAME_STATE.MODE_SELECT) {
                m_backgroundOn = true;
            }

            m_cityParallaxObj.gameObject.SetActive(true);
            m_cityParallaxObj.InitBackground(bottle.transform.position.x);
        }

        GameScene.instance.ChangeLightingColor(GameScene.instance.currentScore);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(false);

        base.Gamescene_SetupLevel();
	}

    public override void Gamescene_Score(int _score)
    {
        GameScene.instance.ChangeLightingColor(GameScene.instance.currentScore);
        m_cityParallaxObj.UpdateBackground(WaterBottle.Instance.transform.position.x);

        base.Gamescene_Score(_score);
	}

    public override void Gamescene_Unloadlevel()
    {
        m_backgroundOn = false;
        m_cityParallaxObj.gameObject.SetActive(false);

        m_WindManager.setEnabled = false;
        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();

        base.Gamescene_Unloadlevel();
    }

    public override void GameScene_UpdateCamera()
    {
        Vector3 setCamY = Camera.main.transform.localPosition;
        setCamY.y = 12f;
        Camera.main.transform.localPosition = setCamY;

        Vector3 floorPosition = GameScene.instance.m_objectFloorObject.transform.position;
        floorPosition.x = Camera.main.transform.position.x;
        GameScene.instance.m_objectFloorObject.transform.position = floorPosition;
        base.GameScene_UpdateCamera();
    }

    public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
	{
        float xPosCamera = _getBottlePos.x + 8f;
        // Cancels running tweens on the wind manager so a new move doesn't fight one still in
        // progress.
        LeanTween.cancel(m_WindManager.gameObject);

        // When the flag is set, camera and wind manager snap to 8 units ahead of the bottle.
        // Otherwise both slide there over 0.6 s.
        if (GameScene.instance.isChangeModeFromButton) {
            Vector3 setPos = Camera.main.transform.position;
            setPos.x = xPosCamera;
            Camera.main.transform.position = setPos;

            m_WindManager.SetPos(Camera.main.transform.position);

        } else {
            LeanTween.moveX(m_WindManager.gameObject, xPosCamera, 0.6f);
            LeanTween.moveX(Camera.main.gameObject, xPosCamera, 0.6f);
        }

        base.Gamescene_MoveCamera(_getBottlePos);
	}

    public override Vector3 Gamescene_GetPlatform(int _getLevel)
    {
		// Levels from 100 up are shifted by 60 before wrapping. Example with 40 entries: level 5
		// uses entry 5, while level 100 becomes 160 and uses entry 160 % 40 = 0.
		int getLevel = _getLevel >= 100 ? _getLevel + 60 : _getLevel;

		CityModeLevel cm = m_LevelTuning[getLevel % m_LevelTuning.Length];
		m_WindManager.SetUpLevel(cm.direction, cm.windIntensity);

		// The prefab enum travels in z as a float for the caller to decode.
		Vector3 level = new Vector3(cm.x, cm.y, (float)cm.obj);
		return level;
    }

    public override PreviewCamSettings GameScene_SetupPreviewCamera() {
        PreviewCamSettings camSettings = new PreviewCamSettings(
            new Vector3(20.1f, -33.6f, -38f),
            59.41f
        );

        return camSettings;
    }
}
