/*
 * Sets up the fidget mode, where the bottle rides on a spinning platform. Setup turns off the
 * spinner's vertical motion, normalises its position and parents the bottle to the first spinner
 * platform, so it moves with the spin. Each score updates the rotation speed from the current
 * level and, from score 10 on, turns vertical motion on. Unload detaches the bottle from the
 * spinner and resets the shared parallax, which always starts at x 50 in this mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMode_Fidget : GameMode {
    #region Attributes
    public FidgetSpinnerPlatform m_fidgetController;
    #endregion

    public override void Gamescene_SetupLevel()
    {
        GameScene instance = GameScene.instance;
        WaterBottle bottle = WaterBottle.Instance;

        instance.m_materialGround.gameObject.SetActive(true);

        bottle.transform.localEulerAngles = Vector3.zero;
		bottle.Reset();
		bottle.SetGravity(8f);

        m_fidgetController.MoveVertical(false);
        // The spinner is stopped and normalised before SetFidgetInitialParent, so the bottle is
        // placed on platform 0 at its reset position.
        m_fidgetController.NormalizePosition();

        SetFidgetInitialParent();

        instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
        instance.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

        instance.currentScore = 0;

        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(50f);

        base.Gamescene_SetupLevel();
    }

	public void SetFidgetInitialParent()
	{
		// Platform 0 must exist and carry a PlatformObject with a spawn area.
		Transform firstPlatform = m_fidgetController.Platforms[0];
		// The bottle is parented first and then given a world position, so it lands on the spawn
		// area and then turns with the platform.
		WaterBottle.Instance.transform.SetParent(firstPlatform);
		WaterBottle.Instance.transform.position = firstPlatform.GetComponent<PlatformObject>().spawnArea.transform.position;
	}

    public override void Gamescene_Unloadlevel()
    {
		WaterBottle.Instance.transform.SetParent(null);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
    }

    public override void GameScene_UpdateCamera()
    {
        Vector3 setCamY = Camera.main.transform.localPosition;
        setCamY.x = 6f;
        setCamY.y = 12f;
        Camera.main.transform.localPosition = setCamY;

        Vector3 floorPosition = GameScene.instance.m_objectFloorObject.transform.position;
        floorPosition.x = Camera.main.transform.position.x;
        GameScene.instance.m_objectFloorObject.transform.position = floorPosition;
        base.GameScene_UpdateCamera();
    }

    public override void Gamescene_Score(int _score)
	{
        m_fidgetController.UpdateRotSpeed(GameScene.instance.currentLevel);

        // Example: scores 0–9 only change the speed, and each score from 10 on calls
        // MoveVertical(true).
        if (GameScene.instance.currentScore >= 10) {
            m_fidgetController.MoveVertical(true);
		}

        base.Gamescene_Score(_score);
    }

    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        PreviewCamSettings camSettings = new PreviewCamSettings(
            new Vector3(3.7f, -19f, -38f),
            58.6f
        );

        return camSettings;
    }
}
