/*
 * Sets up the table mode. The bottle starts at the table platform's spawn area with its own
 * collider shapes and gravity. The table is shown in place of the usual bottle holder, and a
 * parallax background starts at the bottle's x. Unloading hides the table, shows the holder again
 * and resets the parallax, undoing what setup changed.
 */
using UnityEngine;



public class GameMode_Table : GameMode {
    [SerializeField] GameObject m_tableHolder;
    [SerializeField] PlatformObject m_tablePlatform;

    public override void Gamescene_SetupLevel(){
        GameScene m_getGameScene = GameScene.instance;
        WaterBottle m_getWaterbottle = WaterBottle.Instance;

        m_getGameScene.m_materialGround.gameObject.SetActive(true);
        Camera.main.backgroundColor = m_modeColors.background;
        m_getWaterbottle.transform.position = m_tablePlatform.spawnArea.transform.position;
        m_getWaterbottle.transform.localEulerAngles = Vector3.zero;
        m_getWaterbottle.Reset();
        // Gravity 15 with no angular drag, so the bottle's spin is not damped in the air.
        m_getWaterbottle.SetGravity(15f);
        m_getWaterbottle.SetAngularDrag(0f);
        m_getGameScene.m_directionalLight.color = new Color32(234, 234, 227,255);

        // Removes a WaterBottleScoreChecker from the side collider when one is attached, so none
        // is present in this mode.
        if(m_getGameScene.m_bottleSideCollider.GetComponent<WaterBottleScoreChecker>()) {
            Destroy(m_getGameScene.m_bottleSideCollider.GetComponent<WaterBottleScoreChecker>());
        }

        // Bottom and side collider shapes specific to the table bottle; other modes set their own
        // sizes.
        m_getGameScene.m_bottleCollider.offset = new Vector2(0,-1.979724f);
        m_getGameScene.m_bottleCollider.size = new Vector2(2.1f,0.5018234f);
        m_getGameScene.m_bottleSideCollider.offset = new Vector2(0,4.20809f);
        m_getGameScene.m_bottleSideCollider.size = new Vector2(8.35f,0.5355353f);

        m_tableHolder.gameObject.SetActive(true);
        m_getGameScene.m_bottleHolder.gameObject.SetActive(false);
        
        GameModesController.Instance.m_parallaxObj.gameObject.SetActive(true);
        GameModesController.Instance.m_parallaxObj.InitBackground(m_getWaterbottle.transform.position.x);
        GameScene.instance.currentScore  = 0;
        base.Gamescene_SetupLevel();
    }
    
    public override void GameScene_UpdateCamera(){
        // Only x and y are pinned; the camera's z is kept.
        Vector3 _setCamPos = Camera.main.transform.localPosition; _setCamPos.x = -1.8f; _setCamPos.y = 0;
        Camera.main.transform.localPosition = _setCamPos;
        base.GameScene_UpdateCamera();
    }
    public override void Gamescene_Unloadlevel(){
        m_tableHolder.SetActive(false);
        GameScene.instance.m_bottleHolder.SetActive(true);
        GameModesController.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
    }


    public override PreviewCamSettings GameScene_SetupPreviewCamera() {
        return new PreviewCamSettings(new Vector3(-2.4f,-18.9f,-38) , 25.2f);
    }
}
