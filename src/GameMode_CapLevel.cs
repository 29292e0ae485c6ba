/*
 * Sets up the level-based cap mode. GameScene refreshes its platforms, and the water bottle is
 * placed at the current platform's spawn area with gravity 8 and a 180-degree holder. Camera size
 * and height come from the Level mode's tables, indexed by GameScene's camera level. The floor
 * follows the camera in x. Camera movement is handed entirely to the Level mode.
 */
using UnityEngine;

public class GameMode_CapLevel : GameMode {
    public override void Gamescene_SetupLevel()
    {
        // Must run first so m_currentPlatform is the new platform before its spawn area is read.
        GameScene.instance.RefreshPlatforms();
        GameObject platform = GameScene.instance.m_currentPlatform;
        WaterBottle _water = WaterBottle.Instance;
        _water.transform.position = platform.GetComponent<PlatformObject>().spawnArea.transform.position;
        _water.transform.localEulerAngles = Vector3.zero;
        _water.Reset();
        _water.SetGravity(8);
        GameScene.instance.m_objectBottleHolder.transform.localEulerAngles = new Vector3(0, 0, 180);
        GameScene.instance.m_bottleCollider.size = new Vector2(0.87f, 0.61f);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(_water.transform.position.x);
        base.Gamescene_SetupLevel();
    }

    public override void Gamescene_Unloadlevel()
    {
        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
    }

    public override void GameScene_UpdateCamera()
    {
        // The Level mode is found by its GameModes.Level index and cast. Both of its arrays must
        // have an entry for every camera level.
        GameMode_Level levelMode = ((GameMode_Level)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Level]);
        int getCameraLevel = GameScene.instance.GetCameraLevel;
        // Writes this mode's own m_refOrthoSize, which the base call below copies into GameScene.
        m_refOrthoSize = levelMode.m_cameraSizes[getCameraLevel];
        Vector3 _getPos = Camera.main.transform.localPosition;
        _getPos.y = levelMode.m_cameraHeights[getCameraLevel];
        Camera.main.transform.localPosition = _getPos;

        // The floor's x tracks the camera's world x, and y and z are kept.
        Vector3 _floorPos = GameScene.instance.m_objectFloorObject.transform.position;
        _floorPos.x = Camera.main.transform.position.x;
        GameScene.instance.m_objectFloorObject.transform.position = _floorPos;

        base.GameScene_UpdateCamera();
    }
    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        return new PreviewCamSettings(new Vector3(9.7f, -26.6f, -38.0f), 41.7f);
    }
    /// <summary>
    /// Delegates to the Level mode's camera movement, and this mode's own base hook is not called.
    /// </summary>
    public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
    {
        ((GameMode_Level)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Level]).Gamescene_MoveCamera(_getBottlePos);
    }
}
