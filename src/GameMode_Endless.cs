/*
 * Sets up the endless mode. The bottle spawns upright on one fixed platform, the shared parallax
 * starts at the bottle's x, and the score resets to 0. The camera keeps a fixed local offset, and
 * the floor is moved under the camera's world x. Unload resets the shared parallax.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMode_Endless : GameMode {

    #region Attributes
    [SerializeField]
    private PlatformObject m_platformObject;
    #endregion

    public override void GameScene_UpdateCamera()
    {
        // Fixed local offset: x −1.8, y 0, depth kept. The floor then follows the camera's world
        // x.
        Camera.main.transform.localPosition = new Vector3(
			-1.8f,
			0,
			Camera.main.transform.localPosition.z
        );

        Vector3 floorPosition = GameScene.instance.m_objectFloorObject.transform.position;
        floorPosition.x = Camera.main.transform.position.x;
        GameScene.instance.m_objectFloorObject.transform.position = floorPosition;
        base.GameScene_UpdateCamera();
    }

    public override void Gamescene_Die()
    {
        // A death here only runs GameScene's trophy check.
        GameScene.instance.CheckForTrophy();
    }

    public override void Gamescene_SetupLevel()
	{
        // Set on every setup before the bottle is placed.
        GameScene.instance.isChangeModeFromButton = true;

		WaterBottle bottle = WaterBottle.Instance;
        bottle.transform.position = m_platformObject.spawnArea.transform.position;
        bottle.transform.localEulerAngles = Vector3.zero;

		WaterBottle.Instance.Reset();
		WaterBottle.Instance.SetGravity(8f);

        GameScene.instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
        GameScene.instance.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(bottle.transform.position.x);

        GameScene.instance.currentScore = 0;

		base.Gamescene_SetupLevel();
    }

    public override void Gamescene_Unloadlevel()
    {
        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
    }

	public override PreviewCamSettings GameScene_SetupPreviewCamera() {
		PreviewCamSettings camSettings = new PreviewCamSettings(
			new Vector3(-2.1f, -19.7f, -38f),
			31f
		);
	
		return camSettings;
	}
}
