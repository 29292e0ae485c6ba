/*
 * Runs the shooting mode, driving a level, a gun and a bottle through their own components. Awake
 * keeps the first instance as Instance and registers the bullet, explosion and bottle prefabs with
 * the object pool once. Setup raises 3D gravity to -70, tilts the camera down, shows a tutorial
 * panel and builds a stage. Each score rebuilds the stage one second later, and unloading restores
 * gravity, camera and light.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMode_Target : GameMode {
    public static GameMode_Target Instance;

    [SerializeField] TargetLevel m_objLevel;
    [SerializeField] TargetGun m_objGun;
    [SerializeField] TargetBottle m_objBottle;
    [SerializeField] Light m_directionalLight;

    [Header("PrefabItems")]
    public GameObject m_prefabBullet;
    public GameObject m_prefabExplosion;
    public GameObject m_prefabBottle;
    public bool didInitLevel = true;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;

            ZSingleton<ZObjectMgr>.Instance.RegisterNewObject(m_prefabBullet);
            ZSingleton<ZObjectMgr>.Instance.RegisterNewObject(m_prefabExplosion);
            ZSingleton<ZObjectMgr>.Instance.RegisterNewObject(m_prefabBottle);
        }
    }

    public override void Gamescene_SetupLevel()
    {
        // 3D gravity is global, so Gamescene_Unloadlevel puts it back to -9.8 when leaving this
        // mode.
        Physics.gravity = new Vector3(0, -70, 0);

        GameScene.instance.currentScore = 0;
        Camera.main.transform.localEulerAngles = new Vector3(50,0,0);
        Camera.main.transform.localPosition = new Vector3(0,39,0);

        GameScene.instance.m_newTutorialPanels[1].SetActive(true);

        TargetLevel.Instance.imageWindDirection.gameObject.SetActive(false);
        ReloadStage();
        m_objGun.ResetGunPos();
        base.Gamescene_SetupLevel();
        m_directionalLight.intensity = 1.1f;
    }

    public override void Gamescene_SimulateFlip()
    {
        base.Gamescene_SimulateFlip();
    }

    public void Update()
    {
        
    }

    public override void Gamescene_Score(int _score)
    {
        // Restarting by name drops any pending reload, so quick successive scores rebuild the
        // stage once, one second after the last.
        StopCoroutine("Reload");
        StartCoroutine("Reload");
        base.Gamescene_Score(_score);
    }

    public override void Gamescene_Die()
    {
        didInitLevel = true;
        // On death the gun is switched back to its SHOOT state.
        m_objGun.ChangeState(TARGET_STATE.SHOOT);  
        base.Gamescene_Die();
    }

    public override void Gamescene_Unloadlevel()
    {
        didInitLevel = true;
        Camera.main.transform.localPosition = new Vector3(11,2,-38);
        Camera.main.transform.localEulerAngles = new Vector3(10,10,0);
        Physics.gravity = new Vector3(0,-9.8f,0);
        m_directionalLight.intensity = 0.8f;
        m_objGun.ResetGunPos();
        base.Gamescene_Unloadlevel();
    }


    public override PreviewCamSettings GameScene_SetupPreviewCamera() {
        return new PreviewCamSettings(new Vector3(0,-10.36f,-20.4f) , 49.29f);
    }

    IEnumerator Reload()
    {
        yield return new WaitForSeconds(1);
        ReloadStage();
    }

    void ReloadStage()
    {
        // The level is rebuilt before the gun reloads.
        m_objLevel.SetupLevel();
        m_objGun.Reload();
    }
}
