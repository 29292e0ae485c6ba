/*
 * Sets up the free mode, which resumes from where the bottle last landed. On a score the bottle's
 * position is saved in m_LastBottlePos. The next setup places the bottle there, or 3.1 units above
 * the platform's spawn area if nothing has been saved yet. The score resets to 0 on each setup,
 * and the shared parallax always starts at x 50.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameMode_Free : GameMode {

    #region Attributes
    [SerializeField]
	PlatformObject m_freePlatform;

    /// <summary>
    /// Null until the first score. Nothing in this class clears it, so it persists across unloads.
    /// </summary>
    Vector3? m_LastBottlePos;
    #endregion

    public override void Gamescene_SetupLevel()
    {
        
        WaterBottle bottle = WaterBottle.Instance;

        // Example: before any score the bottle drops in 3.1 units above the spawn area.
        bottle.transform.position = m_LastBottlePos != null ? 
			(Vector3)m_LastBottlePos : m_freePlatform.spawnArea.transform.position + new Vector3(0, 3.1f, 0);

        bottle.transform.localEulerAngles = Vector3.zero;
        bottle.Reset();
        bottle.SetGravity(8f);

        GameScene.instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);

        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(50f);

        GameScene.instance.currentScore = 0;

        base.Gamescene_SetupLevel();
    }

    public override void Gamescene_Score(int _score)
    {
		m_LastBottlePos = WaterBottle.Instance.transform.position;
        base.Gamescene_Score(_score);
    }

    public override void GameScene_UpdateCamera()
    {
        Vector3 setCamY = Camera.main.transform.localPosition;
        // Only the camera's local offset is set here; the floor is not moved.
        setCamY.x = -0.8f;
        setCamY.y = 6.69f;
        Camera.main.transform.localPosition = setCamY;
        base.GameScene_UpdateCamera();
    }

    public override void Gamescene_Unloadlevel()
    {
        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
    }

    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        PreviewCamSettings camSettings = new PreviewCamSettings(
            new Vector3(-1.1f, -11f, -38f),
            25.2f
        );

        return camSettings;
    }
}
