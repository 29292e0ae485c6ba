/*
 * Sets up the inferno mode. The directional light and the floor object are hidden for the whole
 * mode and restored on unload. Platforms come from GameScene.RefreshPlatforms, and the bottle
 * spawns upright on the current one. The camera sits at local y 19 and follows the bottle 15 units
 * ahead, snapping when isChangeModeFromButton is set and tweening over 0.6 s otherwise. The
 * inferno object is moved to the same x. Gamescene_GetPlatform reads m_levelTuning directly for
 * early levels and through Zen mode's controlled random sequence after that.
 */
using UnityEngine;

public class GameMode_Inferno : GameMode {

    #region Attributes
    [Space, SerializeField]
    private Transform m_infernoObjectTransform;

    [SerializeField]
    private Vector3[] m_levelTuning;
    #endregion

    public override void Gamescene_SetupLevel()
    {
        GameScene instance = GameScene.instance;
        WaterBottle bottle = WaterBottle.Instance;

        instance.m_directionalLight.gameObject.SetActive(false);
        // Hidden here and shown again in Gamescene_Unloadlevel, so the two calls must stay paired.
        instance.m_objectFloorObject.gameObject.SetActive(false);

        instance.RefreshPlatforms();

        GameObject platform = instance.m_currentPlatform;
        bottle.transform.position = platform.GetComponent<PlatformObject>().spawnArea.transform.position;
        bottle.transform.localEulerAngles = Vector3.zero;

        bottle.Reset();
        bottle.SetGravity(8f);

        instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
        instance.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(bottle.transform.position.x);

        base.Gamescene_SetupLevel();
    }

    public override void GameScene_UpdateCamera()
    {
        Vector3 setCamY = Camera.main.transform.localPosition;
        setCamY.y = 19f;
        Camera.main.transform.localPosition = setCamY;
        base.GameScene_UpdateCamera();
    }

    public override void Gamescene_Unloadlevel()
    {
        GameScene.instance.m_directionalLight.gameObject.SetActive(true);
        GameScene.instance.m_objectFloorObject.gameObject.SetActive(true);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
    }

    public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
    {
        float xPos = _getBottlePos.x + 15f;

        if (GameScene.instance.isChangeModeFromButton) {
            Vector3 setPos = Camera.main.transform.position;
            setPos.x = xPos;

            Camera.main.transform.position = setPos;

        } else {
            LeanTween.moveX(Camera.main.gameObject, xPos, 0.6f);
        }

        // The inferno object is set straight to the target x, so it arrives at once while the
        // camera is still sliding.
        m_infernoObjectTransform.position = new Vector3(xPos, m_infernoObjectTransform.position.y, m_infernoObjectTransform.position.z);
        base.Gamescene_MoveCamera(_getBottlePos);
    }

    public override Vector3 Gamescene_GetPlatform(int _getLevel) {
        int[] getRandoms = ((GameMode_Zen)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Zen]).m_controlledRandomDefaultValues;

        // Levels below 299 index m_levelTuning directly. From 299 on, the index comes from Zen's
        // sequence, cycling: level 299 uses getRandoms[0], and level 300 uses getRandoms[1 %
        // length]. Each value in that sequence must be a valid index into m_levelTuning.
        return _getLevel >= 299 ? m_levelTuning[getRandoms[(_getLevel - 299) % getRandoms.Length]] : m_levelTuning[_getLevel];
    }

    public override PreviewCamSettings GameScene_SetupPreviewCamera() {
        PreviewCamSettings camSettings = new PreviewCamSettings(
            new Vector3(28.9f, -13.7f, -38f),
            44.1f
        );

        return camSettings;
    }
}
