/*
 * Sets up the 2D cap mode. It places the water bottle at a fixed point with its holder turned 180
 * degrees, resets it with gravity 8, resizes the collider, starts the parallax from the bottle's x
 * and zeroes the score. Unload resets the parallax, and the camera stays at a fixed x and y.
 */
using UnityEngine;

public class GameMode_BottleCap : GameMode {
    public override void Gamescene_SetupLevel()
    {
        GameScene _gameScene = GameScene.instance;
        WaterBottle _water = WaterBottle.Instance;
        // Placed before InitBackground, which reads this x.
        _water.transform.position = new Vector3(4.1f, -6.999f, -3.69f);
        _water.transform.localEulerAngles = Vector3.zero;
        _gameScene.m_objectBottleHolder.transform.localEulerAngles = new Vector3(0, 0, 180);
        _water.Reset();
        _water.SetGravity(8);
        _gameScene.m_bottleCollider.size = new Vector2(0.87f, 0.61f);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(true);
        ZSingleton<GameModesController>.Instance.m_parallaxObj.InitBackground(_water.transform.position.x);
        // Zeroed before the base hook, so every entry to this mode starts from score 0.
        GameScene.instance.currentScore = 0;
        base.Gamescene_SetupLevel();
    }

    public override void Gamescene_Unloadlevel()
    {
        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
    }

    public override void GameScene_UpdateCamera()
    {
        // Only x and y are fixed. The camera keeps its current z.
        Vector3 _getPos = Camera.main.transform.localPosition;
        _getPos.x = -1.8f;
        _getPos.y = 0;
        Camera.main.transform.localPosition = _getPos;
        base.GameScene_UpdateCamera();
    }

    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        return new PreviewCamSettings(new Vector3(-1.4f, -18.3f, -38.0f), 25.3f);
    }
}
