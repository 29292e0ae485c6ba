/*
 * Sets up a mode on the standard platform flow: the bottle starts on the scene's current platform
 * with gravity 7, and the parallax background starts from the bottle's x. The camera is held at y
 * 6.62 with the floor object following its x, and camera moves go to the Level mode's instance.
 */
using UnityEngine;

public class GameMode_Space : GameMode
{
    public override void Gamescene_SetupLevel()
    {
        GameScene _getGameScene = GameScene.instance;
        WaterBottle _getBottle = WaterBottle.Instance;

        // Platforms are refreshed before m_currentPlatform is read for the bottle's spawn point.
        _getGameScene.RefreshPlatforms();
        GameObject _getCurPlatform = _getGameScene.m_currentPlatform;
        _getBottle.transform.position = _getCurPlatform.GetComponent<PlatformObject>().spawnArea.transform.position;
        _getBottle.transform.localEulerAngles = Vector3.zero;
        _getBottle.Reset();
        _getBottle.SetGravity(7f);

        _getGameScene.m_bottleCollider.size = new Vector2(1.77f, 0.61f);

        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
        // Initialized after the bottle is placed, so the background starts from its spawn x.
        ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(_getBottle.transform.position.x);

    }

    /// <summary>
    /// Updates the camera.
    /// </summary>
    public override void GameScene_UpdateCamera()
    {
        Vector3 _getCamPOs = Camera.main.transform.localPosition;
        _getCamPOs.y = 6.62f;
        Camera.main.transform.localPosition = _getCamPOs;

        Vector3 _getFloorPos = GameScene.instance.m_objectFloorObject.transform.position;
        // The floor follows the camera horizontally so it stays under the view.
        _getFloorPos.x = Camera.main.transform.position.x;
        GameScene.instance.m_objectFloorObject.transform.position = _getFloorPos;
 
        base.GameScene_UpdateCamera();
    }

    public override void Gamescene_Unloadlevel()
    {
        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
    }

    /// <summary>
    /// Setups the preview camera.
    /// </summary>
    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        return new PreviewCamSettings(new Vector3(8.6f, -22.1f, -38.0f), 35.7f);
    }


    /// <summary>
    /// Moves the camera.
    /// </summary>
    public override void Gamescene_MoveCamera(Vector3 _getBottlePos)
    {
        ((GameMode_Level)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Level]).Gamescene_MoveCamera(_getBottlePos);
    }
}
