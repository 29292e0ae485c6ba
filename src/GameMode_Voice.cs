/*
 * Drives the voice mode. Gamescene_Update turns the microphone's mean output level into a smoothed
 * power from 0 to 1 and sets the bottle's height from it. The createPipesSequence coroutine spawns
 * pipes and cats, scrolls them and the background left, moves the janitor, and ends the run when
 * the janitor reaches the bottle. The two share m_ForceStopMove, set on frames where the bottle
 * pushes into a boundary, and the enabled flags of the side colliders, which each one switches for
 * the other. Gamescene_SetupLevel must run first to do one-time setup, reset positions and restart
 * the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMode_Voice : GameMode
{
    /// <summary>
    /// The values index m_bottleVoiceColliders, so that array must be ordered right, down, up.
    /// </summary>
    enum bottleSideCollider
    {
        sideRight = 0,
        sideDown,
        sideUp
    }

    [SerializeField] AudioSource m_MicrophoneSource;
    [SerializeField] bool m_voiceDebugEnabled = false;
    /// <summary>
    /// Smoothed loudness from 0 to 1; 0 puts the bottle at its lowest height and 1 at its highest.
    /// </summary>
    float m_voicePower = 0f;

    [SerializeField] Slider m_voiceDebugSlider = null;
    [SerializeField] Slider m_voiceSensitivitySlider = null;

    [Space]
    [SerializeField] Collider2D[] m_bottleVoiceColliders;
    [SerializeField] ContactFilter2D m_bottleContactFilter;

    [Space]
    [SerializeField] Transform m_scrollingBkg;
    /// <summary>
    /// Width of one background tile: the clone sits this far to the right, and scrolling wraps back
    /// after moving this far.
    /// </summary>
    [SerializeField] float m_scrollBkgOffset;

    [SerializeField] GameObject m_audioPermissionPopup;

    [Space, Header("Enemies")]
    [SerializeField] Transform m_JanitorTransform;
    [SerializeField] GameObject m_CatJumperObj;
    [SerializeField] GameObject m_pipeObj;

    [Space]
    [SerializeField] Vector2[] m_PipesHeightTuning;
    [SerializeField] string[] m_TuningCodes;

    float m_normalBkgXPos;

    bool m_ForceStopMove = false;
    bool m_isInit = false, m_micInit = false;
    string m_microphoneDevice;

    List<Transform> m_voiceMode_Hurdles = new List<Transform>();

    int m_createCatAt = 0;
    /// <summary>
    /// Each read rerolls 1 to 5, the number of spawns before the next cat.
    /// </summary>
    int randomizeCatAt { get { return UnityEngine.Random.Range(1, 6); } }

    public override void Gamescene_SetupLevel()
    {
        // One-time setup registers the pipe and cat prefabs with the pool and clones the
        // background as its own child, one tile to the right, so the pair tiles while scrolling.
        if (!m_isInit)
        {
            m_voiceDebugEnabled = false;
            if (UniAndroidPermission.IsPermitted(AndroidPermission.RECORD_AUDIO))
            {
                InitUseOfMicrophone();
            }

            ZObjectMgr.Instance.RegisterNewObject(m_pipeObj);
            ZObjectMgr.Instance.RegisterNewObject(m_CatJumperObj);
            GameObject l_newScrollingObj = Instantiate(m_scrollingBkg.gameObject, Vector3.zero, Quaternion.identity);
            l_newScrollingObj.transform.SetParent(m_scrollingBkg, false);
            l_newScrollingObj.transform.localPosition = new Vector3(m_scrollBkgOffset, 0, 0);

            // Read after the clone is added; the coroutine snaps the background back to this x.
            m_normalBkgXPos = m_scrollingBkg.transform.position.x;
            m_isInit = true;
        }

        GameScene _getGameScene = GameScene.instance;
        WaterBottle _getBottleObj = WaterBottle.Instance;

        _getGameScene.m_newTutorialPanels[0].SetActive(true);
        // The debug slider shows only outside MODE_SELECT and with debug input on; the sensitivity
        // slider shows whenever the state is not MODE_SELECT.
        m_voiceDebugSlider.gameObject.SetActive(_getGameScene.m_eState != GAME_STATE.MODE_SELECT ? m_voiceDebugEnabled : false);
        m_voiceSensitivitySlider.gameObject.SetActive(_getGameScene.m_eState != GAME_STATE.MODE_SELECT);

        _getBottleObj.transform.position = new Vector3(-2.25f, -10.70466f, -3.69f);
        _getBottleObj.transform.localEulerAngles = Vector3.zero;
        _getBottleObj.Reset();
        _getGameScene.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
        _getGameScene.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

        ParallaxBg _getParallaxBG = ZSingleton<GameModesController>.Instance.m_parallaxObj;
        _getParallaxBG.transform.position = new Vector3(40.4f, 0, 14f);
        _getParallaxBG.InitBackground(_getBottleObj.transform.position.x);
        _getParallaxBG.gameObject.SetActive(true);

        _getGameScene.currentScore = 0;
        if (m_voiceDebugEnabled)
        {
            m_voiceDebugSlider.value = 0;
        }

        WaterBottle.Instance.RigidBody2D.bodyType = RigidbodyType2D.Dynamic;
        // FreezeAll stops physics from moving the dynamic body, so only the direct position writes
        // in Gamescene_Update move the bottle.
        WaterBottle.Instance.RigidBody2D.constraints = RigidbodyConstraints2D.FreezeAll;

        //Janitor
        Vector3 getJanitorPos = m_JanitorTransform.position;
        // -16.65 is also the lowest x the coroutine lets the janitor reach.
        m_JanitorTransform.position = new Vector3(-16.65f, getJanitorPos.y, getJanitorPos.z);

        //Parallax
        Vector3 getParaPos = m_scrollingBkg.position;
        getParaPos.x = Random.Range(-8.5f, -32.3f);
        m_scrollingBkg.position = getParaPos;

        m_voicePower = 0;

        // Stopping and starting by name makes a repeated setup replace the running sequence
        // instead of adding a second one.
        StopCoroutine("AchievementSequence");
        StopCoroutine("createPipesSequence");
        StartCoroutine("createPipesSequence");

        // The prompt shows only when the microphone has not started and the state is not
        // MODE_SELECT.
        if (!m_micInit && _getGameScene.m_eState != GAME_STATE.MODE_SELECT)
        {
            ShowRecordAudioPermission();
        }
    }
    public override void GameScene_UpdateCamera()
    {
        Vector3 setCamPos = new Vector3(-1.8f, 5.35f, Camera.main.transform.localPosition.z);
        Camera.main.transform.localPosition = setCamPos;
        base.GameScene_UpdateCamera();
    }

    public override void Gamescene_Update()
    {
        // Playback starts only after recording has written its first samples.
        if (m_micInit && !m_MicrophoneSource.isPlaying && Microphone.GetPosition(m_microphoneDevice) > 0)
        {
            m_MicrophoneSource.Play();
        }

        if (GameScene.instance.bottleDead)
            return;

        WaterBottle l_bottleObj = WaterBottle.Instance;

        bool isSideRightEnabled = true, isBottomFree = true, isTopFree = true;

        // A Bounds overlap above or below blocks movement that way and turns off the right
        // collider; with a one-slot buffer, only the first overlap found is checked for the tag.
        if (m_bottleVoiceColliders[(int)bottleSideCollider.sideUp].enabled && m_bottleVoiceColliders[(int)bottleSideCollider.sideUp].OverlapCollider(m_bottleContactFilter, m_BottleUDCollided) > 0 && m_BottleUDCollided[0].CompareTag("Bounds"))
        {
            isSideRightEnabled = false;
            isTopFree = false;
        }

        if (m_bottleVoiceColliders[(int)bottleSideCollider.sideDown].enabled && m_bottleVoiceColliders[(int)bottleSideCollider.sideDown].OverlapCollider(m_bottleContactFilter, m_BottleUDCollided) > 0 && m_BottleUDCollided[0].CompareTag("Bounds"))
        {
            isSideRightEnabled = false;
            isBottomFree = false;
        }

        m_bottleVoiceColliders[(int)bottleSideCollider.sideRight].enabled = isSideRightEnabled;

        // Cleared every frame, so scrolling pauses only on frames where a blocked move is
        // reverted.
        m_ForceStopMove = false;

        Vector3 getPos = l_bottleObj.transform.position;
        float lastY = getPos.y;
        float lastPower = m_voicePower;
        bool forceReset = false;

        // The power eases toward the mic level at deltaTime × 1.5: at 60 fps t is 0.025, so full
        // input lifts it from 0 to 0.025 in one frame. A power of 0.5 maps to -10.70466 + 0.5 ×
        // 30.70466 ≈ 4.648.
        m_voicePower = Mathf.Clamp(Mathf.Lerp(m_voicePower, GetMicPower, Time.deltaTime * 1.5f), 0, 1);
        getPos.y = Mathf.Lerp(-10.70466f, 20f, m_voicePower);


        // At 0.5 or below, the spin state is left as it is.
        if (m_voicePower > 0.75f)
        {
            l_bottleObj.VoiceMode_SpinBottle(true);
        }
        else if (m_voicePower > 0.5f)
        {
            l_bottleObj.VoiceMode_SpinBottle(false);
        }

        // An unchanged height counts as moving down.
        if (getPos.y > lastY)
        {
            if (!isTopFree)
            {
                forceReset = true;
            }
        }
        else
        {
            if (!isBottomFree)
            {
                forceReset = true;
            }
        }

        // A blocked move reverts both height and power, so power cannot build up while the bottle
        // is pressed against a boundary.
        if (forceReset)
        {
            getPos.y = lastY;
            m_voicePower = lastPower;
            m_ForceStopMove = true;
        }

        l_bottleObj.transform.position = getPos;
        GameScene.instance.PlayModeAnalytic();
    }

    float GetMicPower
    {
        get
        {
            // Debug input reads the slider directly and skips the sensitivity scale.
            if (m_voiceDebugEnabled)
            {
                return m_voiceDebugSlider.value;
            }
            float[] waveData = new float[256];
            float micLevel = 0;

            // Mean absolute value of the latest 256 output samples on channel 0, scaled by
            // sensitivity; the clamp in Gamescene_Update caps the product at 1.
            m_MicrophoneSource.GetOutputData(waveData, 0);
            foreach (float getV in waveData)
            {
                micLevel += Mathf.Abs(getV);
            }
            return (micLevel / waveData.Length) * m_voiceSensitivitySlider.value;
        }
    }
    public override void Gamescene_Die()
    {
        WaterBottle.Instance.setVoiceCollidersVisible = false;
        StopCoroutine("createPipesSequence");
        StopCoroutine("AchievementSequence");
        base.Gamescene_Die();
    }

    public override void Gamescene_Unloadlevel()
    {
        m_audioPermissionPopup.SetActive(false);

        ZSingleton<GameModesController>.Instance.m_parallaxObj.transform.position = new Vector3(40.4f, 0, 0);
        m_voiceDebugSlider.gameObject.SetActive(false);
        m_voiceSensitivitySlider.gameObject.SetActive(false);

        StopCoroutine("createPipesSequence");
        StopCoroutine("AchievementSequence");

        ZSingleton<GameModesController>.Instance.m_parallaxObj.Reset();
        base.Gamescene_Unloadlevel();
    }

    IEnumerator AchievementSequence()
    {
        // Posts only after 180 seconds with no death, unload or new setup, since each of these
        // stops this coroutine.
        yield return new WaitForSeconds(180);
        ZPlatformCenterMgr.Instance.PostUnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER");
    }

    /// <summary>
    /// One-slot buffers for OverlapCollider, so each check sees at most one collider.
    /// </summary>
    Collider2D[] m_BottleSideCollided = new Collider2D[1];
    Collider2D[] m_BottleUDCollided = new Collider2D[1];

    IEnumerator createPipesSequence()
    {
        GameScene getGameScene = GameScene.instance;

        WaterBottle _getWaterBottle = WaterBottle.Instance;

        List<int> _patternInts = new List<int>();
        // Each character of a random code is parsed as one digit; a non-digit makes int.Parse
        // throw and ends the coroutine.
        string getCode = m_TuningCodes[Random.Range(0, m_TuningCodes.Length)];
        for (int i = 0; i < getCode.Length; i++)
        {
            _patternInts.Add(int.Parse(getCode[i].ToString()));
        }
        // The walk starts at a random digit and steps backward in a little under half of runs,
        // wrapping at both ends.
        int _patternPos = Random.Range(0, _patternInts.Count);
        bool _toInverse = Random.Range(0, 100) > 50;
        bool _createCat = false;
        m_createCatAt = randomizeCatAt;
        m_voiceMode_Hurdles.Clear();


        // The run, the achievement timer and the hiding of tutorial panels wait until the voice
        // lifts the bottle to y -5.92, about 4.8 above its start height.
        while (_getWaterBottle.transform.position.y < -5.92f)
            yield return new WaitForEndOfFrame();

        StartCoroutine("AchievementSequence");
        getGameScene.startInteractionFunction();
        getGameScene.m_RewardsButtonRect.gameObject.SetActive(false);
        getGameScene.m_newTutorialPanels[0].SetActive(false);
        getGameScene.m_TrophyBadgeTutorialObj.SetActive(false);

        bool _spawnHurdle = true;
        while (true)
        {
            if (_spawnHurdle)
            {
                _spawnHurdle = false;
                Vector3 _createPos = new Vector3(24.5f, Random.Range(11.2f, 1.36f), -3.48f);
                string _prefabName = string.Empty;
                if (_createCat)
                {
                    _createPos.y = -23.88f;
                    _createCat = false;
                    _prefabName = m_CatJumperObj.name;
                }
                else
                {
                    Vector2 _pipePatern = m_PipesHeightTuning[_patternInts[_patternPos]];
                    _createPos.y = Random.Range(_pipePatern.x, _pipePatern.y);
                    _prefabName = m_pipeObj.name;
                    // Mathf.Repeat wraps the walk: with four digits, stepping back from 0 gives 3
                    // and forward from 3 gives 0.
                    _patternPos = (int)Mathf.Repeat(_patternPos + (_toInverse ? -1 : 1), _patternInts.Count);
                }

                // The pool is queried by prefab name, so these names must match the objects
                // registered in setup.
                m_voiceMode_Hurdles.Add(ZSingleton<ZObjectMgr>.Instance.SpawnRegisteredObject(_prefabName, _createPos).transform);
            }

            //Bottle Movement Processing
            bool _toMove = true;
            // Below y -9, near the start height, the world stops scrolling.
            if (_getWaterBottle.transform.position.y < -9f)
            {
                _toMove = false;
            }

            // A Bounds overlap on the right collider also stops scrolling.
            if (m_bottleVoiceColliders[(int)bottleSideCollider.sideRight].enabled && m_bottleVoiceColliders[(int)bottleSideCollider.sideRight].OverlapCollider(m_bottleContactFilter, m_BottleSideCollided) > 0 && m_BottleSideCollided[0].CompareTag("Bounds"))
            {
                _toMove = false;
            }

            // Up and down checks run only while the world scrolls; Gamescene_Update skips disabled
            // colliders, so a stalled bottle can move freely.
            m_bottleVoiceColliders[(int)bottleSideCollider.sideUp].enabled = _toMove;
            m_bottleVoiceColliders[(int)bottleSideCollider.sideDown].enabled = _toMove;
            yield return new WaitForEndOfFrame();

            float _addSpeed = 0;
            if (_toMove && !m_ForceStopMove)
            {
                _addSpeed = -5;
                foreach (Transform _hurdle in m_voiceMode_Hurdles)
                {
                    _hurdle.Translate(Time.deltaTime * _addSpeed, 0, 0);
                }

                m_scrollingBkg.Translate(Time.deltaTime * _addSpeed, 0, 0);
                // Once the background has moved one tile width left of its start it snaps back,
                // and the clone one tile to the right keeps the view continuous.
                if (m_scrollingBkg.position.x < m_normalBkgXPos - m_scrollBkgOffset)
                {
                    m_scrollingBkg.position = new Vector3(m_normalBkgXPos, m_scrollingBkg.position.y, m_scrollingBkg.position.z);
                }
            }

            // The janitor moves right at 4 units per second while the world is stopped and left at
            // 1 while it scrolls, never past -16.65; stalling is what lets it close in.
            m_JanitorTransform.Translate(Time.deltaTime * (4f + _addSpeed), 0, 0);
            Vector3 _getJanitorPos = m_JanitorTransform.position;
            _getJanitorPos.x = Mathf.Clamp(_getJanitorPos.x, -16.65f, float.PositiveInfinity);
            m_JanitorTransform.position = _getJanitorPos;

            if (m_voiceMode_Hurdles.Count > 0)
            {
                // Hurdles are kept in spawn order, so only the oldest needs the cull check; it is
                // hidden, not destroyed.
                if (m_voiceMode_Hurdles[0].position.x < -20)
                {
                    m_voiceMode_Hurdles[0].gameObject.SetActive(false);
                    m_voiceMode_Hurdles.RemoveAt(0);
                }

                // A new hurdle is due once the newest passes x 10. Each spawn counts m_createCatAt
                // down; below 1 the next spawn is a cat and the count is rerolled. The continue
                // skips this pass's catch check.
                if (m_voiceMode_Hurdles[m_voiceMode_Hurdles.Count - 1].position.x < 10f)
                {
                    m_createCatAt--;
                    if (m_createCatAt < 1)
                    {
                        _createCat = true;
                        m_createCatAt = randomizeCatAt;
                    }
                    _spawnHurdle = true;
                    continue;
                }
            }

            // The janitor catches the bottle once its x comes within 0.25 of the bottle's; the
            // coroutine then ends itself.
            if(m_JanitorTransform.position.x >= _getWaterBottle.transform.position.x - 0.25f)
            {
                getGameScene.Die();
                WaterBottle.Instance.voiceMode_StopTweens();
                yield break;
            }
        }
    }

    void InitUseOfMicrophone()
    {
        m_MicrophoneSource.Stop();
        try
        {
            string _microphoneToUse = string.Empty;
            // Takes the last device in the list.
            foreach (string eachMicrophone in Microphone.devices)
            {
                _microphoneToUse = eachMicrophone;
            }

            // Records into a looping one-second clip at 22150 Hz; playing it through
            // m_MicrophoneSource is what lets GetOutputData sample the voice.
            m_MicrophoneSource.clip = Microphone.Start(_microphoneToUse, true, 1, 22150);
            iPhoneSpeaker.ForceToSpeaker();
            // Gamescene_Update starts playback once recording has begun.
            m_microphoneDevice = _microphoneToUse;
            m_micInit = true;
        }
        catch
        {
            // Any exception leaves m_micInit false, so the next setup outside MODE_SELECT shows
            // the prompt again.
            m_micInit = false;
            m_MicrophoneSource.Stop();
        }
    }

    public void ShowRecordAudioPermission()
    {
        // Grant starts the microphone, enables the sensitivity slider and hides the popup; denial
        // disables the slider and shows the popup.
        UniAndroidPermission.RequestPermission(AndroidPermission.RECORD_AUDIO,
            () =>
            {
                InitUseOfMicrophone();
                m_voiceSensitivitySlider.interactable = true;
                m_audioPermissionPopup.SetActive(false);
            },
            () =>
            {
                m_voiceSensitivitySlider.interactable = false;
                m_audioPermissionPopup.SetActive(true);
            }, null);
    }

    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        return new PreviewCamSettings(new Vector3(-4f, -15.6f, -38), 20.81f);
    }
}
