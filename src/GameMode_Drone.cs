/*
 * Runs the drone mode, where the bottle always starts on one fixed field platform. Setup places
 * the bottle on that field and calls ChangeDirection on the drone controller. It sets the
 * background colour, the lighting and the collider sizes, and resets the score to 0. Each score
 * restarts a one-second timer, after which SetupDrone moves the bottle back to the field, turns
 * the drone and recolours the lighting by the current score. A death is passed on to the drone
 * controller.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMode_Drone : GameMode {

    #region Attributes
    [SerializeField]
    private PlatformObject m_droneField;

    public DroneController m_droneController;
    #endregion

    public override void Gamescene_SetupLevel()
	{
		GameScene instance = GameScene.instance;
		WaterBottle bottle = WaterBottle.Instance;

		instance.m_materialGround.gameObject.SetActive(true);

		Camera.main.backgroundColor = m_modeColors.background;

		bottle.transform.localEulerAngles = Vector3.zero;
		bottle.transform.position = m_droneField.spawnArea.transform.position;

		m_droneController.ChangeDirection();

		instance.ChangeLightingColor(0);

		bottle.Reset();
		bottle.SetGravity(8f);

		instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
		instance.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

		ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(false);

		GameScene.instance.currentScore = 0;

		base.Gamescene_SetupLevel();
	}

	public override void Gamescene_Score(int _score)
	{
        // Stopping first means quick successive scores restart the one-second wait instead of
        // queuing several resets.
        StopCoroutine("ResetToDrone");
        StartCoroutine("ResetToDrone");

        base.Gamescene_Score(_score);
	}

    public override void GameScene_UpdateCamera()
    {
        Vector3 setCamY = Camera.main.transform.localPosition;
        setCamY.y = 16f;
        Camera.main.transform.localPosition = setCamY;
        Vector3 floorPosition = GameScene.instance.m_objectFloorObject.transform.position;
        floorPosition.x = Camera.main.transform.position.x;
        GameScene.instance.m_objectFloorObject.transform.position = floorPosition;
        base.GameScene_UpdateCamera();
    }

    IEnumerator ResetToDrone()
    {
        yield return new WaitForSeconds(1f);
        SetupDrone();
    }

    public override void Gamescene_Die()
    {
        m_droneController.Die();
        base.Gamescene_Die();
    }

    void SetupDrone()
	{
		// The drone turns before the bottle is moved back to the field's spawn area.
		m_droneController.ChangeDirection();
		WaterBottle bottle = WaterBottle.Instance;
		bottle.transform.position = m_droneField.spawnArea.transform.position;

		GameScene.instance.ChangeLightingColor(GameScene.instance.currentScore);
	}

    public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
	{
        // This override moves the camera only when the flag is set, snapping it to 15 units past
        // the bottle. Otherwise it leaves the camera's x unchanged.
        if (GameScene.instance.isChangeModeFromButton) {
            Vector3 setPos = Camera.main.transform.position;
            setPos.x = _getBottlePos.x + 15f;

            Camera.main.transform.position = setPos;
		}

		base.Gamescene_MoveCamera(_getBottlePos);
	}

    public override PreviewCamSettings GameScene_SetupPreviewCamera() {
        PreviewCamSettings camSettings = new PreviewCamSettings(
            new Vector3(5.5f, 6.5f, -38f),
            47.7f
        );

        return camSettings;
    }
}
