/*
 * Runs the 3D perspective mode. The first setup clones the current platform as the target and
 * builds two parallax copies. Every setup puts the bottle on the current platform under strong
 * gravity with a perspective camera. FlipAction turns a mouse drag into force and torque on the
 * bottle. On a score, the bottle is reset where it landed and the old target becomes the current
 * platform. A new target is then placed ahead, and the camera, floor and parallax follow. Unload
 * restores normal gravity and the orthographic camera.
 */
using UnityEngine;

public class GameMode_3D : GameMode {
    [Space]
    [SerializeField]
    private Bottle3Dobject m_objectBottle;
    private bool m_isMouseDown;
    private Vector2 m_flipStartPos;
    private Vector2 m_flipEndPos;
    /// <summary>
    /// The platform the bottle starts from. m_targetPlatform is the clone the bottle must land on.
    /// </summary>
    public Platform_3dMode m_currentPlatform;
    [HideInInspector]
    public Platform_3dMode m_targetPlatform;
    /// <summary>
    /// Guards the one-time cloning in Gamescene_SetupLevel. m_isModeInit separately tracks whether
    /// platforms were laid out for the current play session.
    /// </summary>
    bool m_isInit;
    Vector3 m_platformNormalPos;
    [Header("Parallax")]
    [SerializeField]
    GameObject m_parallaxObj;
    [SerializeField]
    float m_parallaxOffset;
    [SerializeField]
    Transform m_EndWallTransform;
    [SerializeField]
    Vector3 m_EndWallOffset;
    /// <summary>
    /// Indexed 0 to 3 by getPerspectiveSizeIndex, so it needs at least four entries.
    /// </summary>
    [SerializeField]
    float[] m_perspectiveSizes;

    [Space]
    [SerializeField]
    threeDimensionMode_Level[] m_levelTuning;


    

    float m_parallaxNormalXpos;
    bool m_isModeInit;

    [Header("Low End")]
    [SerializeField]
    GameObject[] m_LowEndLights;
    [SerializeField]
    GameObject[] m_HighEndLights;
    [Header("Debug Only")]
    [SerializeField]
    int m_debugLevel = -1;

    void setObjEnabled(GameObject[] _getArray, bool _setValue)
    {
        for (int i = 0; i < _getArray.Length; i++)
        {
            _getArray[i].SetActive(_setValue);
        }
    }

    public override void Gamescene_SetupLevel()
    {
        // One-time work: record the platform's start position and clone it as the target under
        // this mode. Two parallax copies become children of the original at plus and minus the
        // offset, and its x is kept for resets. The light set is chosen by m_isHighEnd.
        if (!m_isInit)
        {
            m_platformNormalPos = m_currentPlatform.transform.position;
            m_targetPlatform = Instantiate(m_currentPlatform.gameObject).GetComponent<Platform_3dMode>();
            m_targetPlatform.transform.SetParent(transform);
            m_targetPlatform.gameObject.SetActive(true);
            GameObject _clone1 = Instantiate(m_parallaxObj);
            _clone1.SetActive(true);
            GameObject _clone2 = Instantiate(m_parallaxObj);
            _clone2.SetActive(true);
            _clone1.transform.SetParent(m_parallaxObj.transform);
            _clone2.transform.SetParent(m_parallaxObj.transform);
            _clone1.transform.localPosition = new Vector3(m_parallaxOffset,0,0);
            _clone2.transform.localPosition = new Vector3(-m_parallaxOffset, 0, 0);
            m_parallaxNormalXpos = m_parallaxObj.transform.position.x;
            setObjEnabled(m_HighEndLights, GameScene.instance.m_isHighEnd);
            setObjEnabled(m_LowEndLights, !GameScene.instance.m_isHighEnd);
            m_isInit = true;
        }

        if (m_debugLevel != -1)
        {
            GameScene.instance.currentScore = m_debugLevel;
            GameScene.instance.currentLevel = m_debugLevel;
        }

        // In mode select, platforms are always rebuilt and the flag is cleared. The next setup
        // outside mode select therefore rebuilds once more, and later setups do not.
        if (GameScene.instance.m_eState == GAME_STATE.MODE_SELECT)
        {
            RefreshPlatforms(true);
            m_isModeInit = false;
        }
        else if(!m_isModeInit)
        {
            RefreshPlatforms(true);
            m_isModeInit = true;
        }
        // Set on every setup. Gamescene_Unloadlevel restores -9.81.
        Physics.gravity = new Vector3(0, -85, 0);
        WaterBottle _water = WaterBottle.Instance;
        m_isMouseDown = false;
        Camera.main.orthographic = false;
        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(false);
        GameScene.instance.m_directionalLight.gameObject.SetActive(false);
        // The bottle sits on the current platform, raised by the active variant's m_yAdditivePos.
        Vector3 getPlatformPos = m_currentPlatform.transform.position;
        getPlatformPos.y += m_currentPlatform.getCurrentPlatform.m_yAdditivePos;
        m_objectBottle.transform.position = getPlatformPos;
        // The 2D water object rides under the 3D bottle as a static child with a zeroed local
        // transform.
        _water.transform.SetParent(m_objectBottle.transform);
        _water.RigidBody2D.bodyType = RigidbodyType2D.Static;
        _water.transform.localPosition = Vector3.zero;
        _water.transform.localEulerAngles = Vector3.zero;
        // Called after placement, so NormalizeBottle records this position as its last hit spot
        // and freezes the bottle here.
        m_objectBottle.NormalizeBottle();
        base.Gamescene_SetupLevel();
    }

    /// <summary>
    /// x comes straight from the offset, while y and z follow the camera minus the offset. Example:
    /// offset (5, 2, 10) with the camera at (0, 12, -20) gives (5, 10, -30).
    /// </summary>
    void UpdateEndWallPos()
    {
        Vector3 _getPos = m_EndWallOffset;
        _getPos.y = Camera.main.transform.position.y - _getPos.y;
        _getPos.z = Camera.main.transform.position.z - _getPos.z;
        m_EndWallTransform.position = _getPos;
    }

    private void LateUpdate()
    {
        UpdateEndWallPos();
    }

    public override void Gamescene_Update()
    {
        FlipAction();
        if (!GameScene.instance.bottleDead)
        {
            // Falling below y -13 ends the run, unless the bottle is already dead.
            if (m_objectBottle.transform.position.y < -13)
            {
                GameScene.instance.Die();
            }
        }
        base.Gamescene_Update();
    }

    public override void Gamescene_Die()
    {
        m_objectBottle.reinitCollider();
        base.Gamescene_Die();
    }

    public override void Gamescene_Unloadlevel()
    {
        m_isModeInit = false;
        Physics.gravity = new Vector3(0, -9.81f, 0);
        Vector3 camPos = Camera.main.transform.position;
        // Puts the camera back at z -38 and orthographic for the 2D modes.
        camPos.z = -38;
        Camera.main.transform.position = camPos;
        Camera.main.orthographic = true;
        base.Gamescene_Unloadlevel();
    }
    /// <summary>
    /// Camera target: 16.5 units behind the bottle in x and 9.75 above it, at the bottle's z.
    /// </summary>
    Vector3 camToPlayerPos
    {
        get
        {
            Vector3 _getPlayerPos = m_objectBottle.transform.position;
            _getPlayerPos.x -= 16.5f;
            _getPlayerPos.y += 9.75f;
            return _getPlayerPos;
        }
    }
    int getPerspectiveSizeIndex
    {
        get
        {
            // Score thresholds 15, 30 and 45 give indices 1 to 3. Example: score 32 gives 2.
            if (GameScene.instance.currentScore >=45)
            {
                return 3;
            }
            else if(GameScene.instance.currentScore >= 30)
            {
                return 2;
            }
            else if (GameScene.instance.currentScore >= 15)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }
    }
    public override void GameScene_UpdateCamera()
    {
        Camera.main.fieldOfView = m_perspectiveSizes[getPerspectiveSizeIndex];
        Camera.main.farClipPlane = 225.68f;
        Camera.main.transform.localPosition = camToPlayerPos;
        Camera.main.transform.eulerAngles = new Vector3(30, 90, 0);
        base.GameScene_UpdateCamera();
    }

    /// <summary>
    /// Reduces the score modulo the tuning length, and each wrap adds 9.2 to the gap, capped at 30.
    /// Example: length 20 and score 45 go 45, 25, 5 with a gap of 3, 12.2, 21.4. The current
    /// platform uses entry 5 and the target entry 6. The target's x is the current x plus entry 6's
    /// m_platformPos.y plus 21.4. m_platformPos.x drives z.
    /// </summary>
    void RefreshPlatforms(bool _isInit=false)
    {
        int getLevel = GameScene.instance.currentScore;
        float additivePos = 3;
        for (; getLevel > m_levelTuning.Length - 1; getLevel -= m_levelTuning.Length)
        {
            additivePos = Mathf.Clamp(additivePos + 9.2f,0,30);
        }

        // The target uses the next entry, wrapping to 0. Example: level 19 of 20 gives index 0.
        int getIndex = (int)Mathf.Repeat(getLevel + 1, m_levelTuning.Length);
        // Outside init, the old target's position becomes the new current platform's position,
        // which is where the bottle just landed.
        Vector3 platformPos = _isInit ? m_platformNormalPos : m_targetPlatform.transform.position;
        // Mode select always shows entries 1 and 2 from the start position, so the tuning needs at
        // least three entries.
        if(GameScene.instance.m_eState == GAME_STATE.MODE_SELECT)
        {
            platformPos = m_platformNormalPos;
            getLevel = 1;
            getIndex = getLevel + 1;
        }
        if (_isInit)
        {
            Vector3 parallaxPos = m_parallaxObj.transform.position;
            parallaxPos.x = m_parallaxNormalXpos;
            m_parallaxObj.transform.position = parallaxPos;
        }
        // The array entry is cast to pick which platform variant to show.
        m_currentPlatform.initiatePlatform((int)m_levelTuning[getLevel].m_object);
        platformPos.z = 14.9f + m_levelTuning[getLevel].m_platformPos.x;
        m_currentPlatform.transform.position = platformPos;

        m_targetPlatform.initiatePlatform((int)m_levelTuning[getIndex].m_object);
        Vector3 platformTargetPos = m_targetPlatform.transform.position;
        platformTargetPos.x = m_currentPlatform.transform.position.x + m_levelTuning[getIndex].m_platformPos.y + additivePos;
        platformTargetPos.z = 14.9f + m_levelTuning[getIndex].m_platformPos.x;
        m_targetPlatform.transform.position = platformTargetPos;
    }

    /// <summary>
    /// Resets the bottle where it landed, then advances the platforms. The camera, floor and
    /// parallax follow.
    /// </summary>
    public override void Gamescene_Score(int _score)
    {

        m_objectBottle.NormalizeBottle();
        m_isMouseDown = false;
        GameScene.instance.ScoreTextTween();
        Debug.Log("UpdateScore");
        RefreshPlatforms();

        // Cancels any running camera tween first, so two moves cannot overlap. The field of view
        // jumps at once, and the position eases over one second.
        LeanTween.cancel(Camera.main.gameObject);
        Camera.main.fieldOfView = m_perspectiveSizes[getPerspectiveSizeIndex];
        LeanTween.move(Camera.main.gameObject, camToPlayerPos, 1).setEase(LeanTweenType.easeInOutSine);

        Vector3 getFloorPos = GameScene.instance.m_objectFloorObject.transform.position;
        getFloorPos.x = m_objectBottle.transform.position.x;
        GameScene.instance.m_objectFloorObject.transform.position = getFloorPos;
        // The parallax steps forward by one offset once the bottle passes its x plus that offset.
        if (m_objectBottle.transform.position.x >= m_parallaxObj.transform.position.x + m_parallaxOffset)
        {
            Vector3 _getPos = m_parallaxObj.transform.position;
            _getPos.x += m_parallaxOffset;
            m_parallaxObj.transform.position = _getPos;
        }

        base.Gamescene_Score(_score);
    }
    /// <summary>
    /// Sets the field of view directly and returns the same value as the size.
    /// </summary>
    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        Camera.main.fieldOfView = 63;
        return new PreviewCamSettings(new Vector3(-28.5f,0.0f,14.84f), 63);
    }
    /// <summary>
    /// Drops the bottle 20 units above the target with the fail trigger off. Contact with the
    /// target then moves it to state 2.
    /// </summary>
    public override void Gamescene_SimulateFlip()
    {
        m_objectBottle.BottleSimulateFlip();
        Vector3 getPlatformPos = m_targetPlatform.transform.position;
        getPlatformPos.y += 20;
        m_objectBottle.transform.position = getPlatformPos;
        m_objectBottle.FlipInit();
        base.Gamescene_SimulateFlip();
    }

    public void FlipAction()
    {
        // Input is read only while the bottle rests in state 0.
        if (m_objectBottle.m_isFlipped != 0)
            return;

        // A press counts only when it is not over UI. It also hides the rewards button.
        if (!m_isMouseDown && Input.GetMouseButtonDown(0) && !GameScene.instance.IsPointerOverUIObject)
        {
            m_isMouseDown = true;
            m_flipStartPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);
            GameScene.instance.startInteractionFunction();
            GameScene.instance.m_RewardsButtonRect.gameObject.SetActive(false);
        }
        else if (m_isMouseDown && Input.GetMouseButtonUp(0))
        {
            m_isMouseDown = false;
            m_flipEndPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);

            // Viewport drag length times 1.65. Below 0.065, which is a raw drag of about 0.039 of
            // the screen, the release is ignored and no flip happens.
            float distance = Vector2.Distance(m_flipStartPos, m_flipEndPos) * 1.65f;
            if (distance > 0.065f)
            {
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.throwBottle, 1);
                Rigidbody rb = m_objectBottle.m_rigidBody;

                m_objectBottle.FlipInit();
                // Rotates world left by the angle of the end-to-start vector. A straight downward
                // drag gives an angle of 90 degrees and a direction of (0, -1, 0). A rightward
                // drag gives (1, 0, 0), which becomes a z force of -2000.
                float angle = Mathf.Atan2(m_flipStartPos.y - m_flipEndPos.y, m_flipStartPos.x - m_flipEndPos.x);
                Vector3 forwardDirection = Quaternion.AngleAxis(angle * 180 / Mathf.PI, Vector3.forward) * Vector3.left;

                // Force multiplier rises with score. Example: score 50 gives 0.55.
                float forceAmount = (GameScene.instance.currentScore >= 100 ? 0.8f : GameScene.instance.currentScore >= 75 ? 0.7f : GameScene.instance.currentScore >= 70 ? 0.6f : GameScene.instance.currentScore >= 45 ? 0.55f : GameScene.instance.currentScore >= 30 ? 0.5f : GameScene.instance.currentScore >= 15 ? 0.4f : 0.3f);
                // Example: a scaled distance of 0.5 on a straight downward drag gives xWeight
                // -6000. At score 50 the force is (3300, 6000, 0), because both components use
                // absolute values.
                float xWeight = forwardDirection.y * distance * 40000 * 0.3f;
                rb.AddForce(new Vector3(Mathf.Abs(xWeight * forceAmount), Mathf.Abs(xWeight), -forwardDirection.x * 2000));
                // Every throw gets the same z torque of 10000, whatever the drag.
                rb.AddTorque(0, 0, 10000);
            }
            
        }
    }
}
