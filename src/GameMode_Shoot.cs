/*
 * Runs a shooting mode in which ducks cross the screen one at a time, and the level ends when one
 * gets across. Gamescene_SetupLevel hides the bottle and bullet, resets the shooter and stops any
 * running enemy sequence. InitEnemies starts CreateEnemiesSequence, which picks a tuning code and
 * then repeatedly launches a duck at a tuned height and speed. A duck deactivated before reaching
 * the far side counts as downed and moves the tuning indices on; CreateDuckDeadObj spawns the
 * pooled dead duck and hit effect at the given point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMode_Shoot : GameMode
{
    [Space]
    public ShooterObjScript m_ShooterObj;
    [SerializeField] private GameObject m_bulletObj;
    [SerializeField] private ParticleSystem m_HitFx;

    [Header("Duck Enemy")]
    public GameObject m_DuckBodyObj;
    [SerializeField] private Transform m_DuckWingTransform;
    [SerializeField] private GameObject m_DuckDeadObj;
    /// <summary>
    /// Positions in the height and speed digit lists of the current code, stepped after each downed
    /// duck.
    /// </summary>
    private int m_HeightIdx, m_MoveSpeedIdx;

    [Header("Tuning")]
    [SerializeField] private Vector2[] m_HeightPosTuning;
    [SerializeField, Range(0f, 25f)] private float[] m_SpeedTuning;
    /// <summary>
    /// Each code holds at least two '|'-separated runs of digits: the first indexes
    /// m_HeightPosTuning and the second m_SpeedTuning, as in "021|10".
    /// </summary>
    [SerializeField] private string[] m_TuningCodes;

    private bool m_isInit;

    public override void Gamescene_SetupLevel()
    {
        if (!m_isInit)
        {
            // Registered with the object pool once per component lifetime, so
            // SpawnRegisteredObject can find it by name.
            ZSingleton<ZObjectMgr>.Instance.RegisterNewObject(m_DuckDeadObj);
            m_isInit = true;
        }

        GameScene _getGameScene = GameScene.instance;

        m_HitFx.gameObject.SetActive(false);
        _getGameScene.m_newTutorialPanels[1].SetActive(true);
        Camera.main.backgroundColor = _getGameScene.getHexColor("FAC78B");

        m_bulletObj.SetActive(false);
        m_DuckBodyObj.SetActive(false);
        m_HitFx.Clear();
        m_ShooterObj.NormalizeShooter();

        WaterBottle.Instance.gameObject.SetActive(false);
        WaterBottle.Instance.transform.position = m_ShooterObj.transform.position;
        WaterBottle.Instance.RigidBody2D.isKinematic = true;

        _getGameScene.currentScore = 0;

        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(false);

        // The string form matches the string-based StartCoroutine in InitEnemies; Unity only stops
        // a coroutine by name if it was started by name.
        StopCoroutine("CreateEnemiesSequence");
        base.Gamescene_SetupLevel();
    }

    public void InitEnemies()
    {
        StartCoroutine("CreateEnemiesSequence");
    }

    public override void Gamescene_Die()
    {
        m_ShooterObj.shooterFailed();

        base.Gamescene_Die();
    }

    /// <summary>
    /// Creates the duck dead object.
    /// </summary>
    /// <param name="_getPos">Get position.</param>
    public void CreateDuckDeadObj(Vector3 _getPos)
    {
        var _deadObj = ZSingleton<ZObjectMgr>.Instance.SpawnRegisteredObject(m_DuckDeadObj.name, _getPos);
        // Passes the live duck's x scale so the dead object faces the same way.
        _deadObj.GetComponent<shootDeadObj>().catchXScale(m_DuckBodyObj.transform.localScale.x);

        m_HitFx.transform.position = _getPos;
        m_HitFx.gameObject.SetActive(true);
        m_HitFx.Clear();
        m_HitFx.Play();
    }

    /// <summary>
    /// Update the camera.
    /// </summary>
    public override void GameScene_UpdateCamera()
    {
        // Camera is pinned to a fixed x and y; only its depth is kept.
        Camera.main.transform.localPosition = new Vector3(-1.8f, 17.27f, Camera.main.transform.localPosition.z);
        base.GameScene_UpdateCamera();
    }


    public override void Gamescene_Unloadlevel()
    {
        StopCoroutine("CreateEnemiesSequence");

        m_bulletObj.SetActive(false);
        GameScene.instance.m_newTutorialPanels[1].SetActive(false);
        WaterBottle.Instance.transform.SetParent(null);
        base.Gamescene_Unloadlevel();
    }


    /// <summary>
    /// Creates the enemies sequence.
    /// </summary>
    /// <returns>The enemies sequence.</returns>
    IEnumerator CreateEnemiesSequence()
    {
        GameScene _getGameScene = GameScene.instance;
        string[] _getTuningCodes = m_TuningCodes[Random.Range(0, m_TuningCodes.Length)].Split('|');
        List<int> _heightTuning = new List<int>();
        List<int> _moveSpeedTuning = new List<int>();
        List<bool> _toInverse = new List<bool>();

        // Each character becomes one index, so "021" yields heights 0, 2, 1; a non-digit makes
        // int.Parse throw.
        foreach (var _code in _getTuningCodes[0])
            _heightTuning.Add(int.Parse(_code.ToString()));

        foreach (var _code in _getTuningCodes[1])
            _moveSpeedTuning.Add(int.Parse(_code.ToString()));

        m_HeightIdx = Random.Range(0, _heightTuning.Count);
        m_MoveSpeedIdx = Random.Range(0, _moveSpeedTuning.Count);

        // One direction flag per code part; only the first two are read, each choosing whether its
        // index steps backward instead of forward.
        for (int inverseI = 0; inverseI < _getTuningCodes.Length; inverseI++)
            _toInverse.Add(Random.Range(0, 100) > 50);

        yield return new WaitForSeconds(0.5f);
        // Screen bottom-left in world space, read after the 0.5 s wait; its x, mirrored and offset
        // by margins, gives both spawn edges.
        Vector3 _setCamPos = Camera.main.ScreenToWorldPoint(Vector2.zero);

        while (true)
        {
            var _toRight = Random.Range(0, 100) > 50;

            m_DuckBodyObj.SetActive(true);
            Vector2 _getHeight = m_HeightPosTuning[_heightTuning[m_HeightIdx]];
            // Example: a tuned speed of 8 gives 3 to 13 before the clamp, so the result is 5 to
            // 13.
            float _setSpeed = Mathf.Clamp(m_SpeedTuning[_moveSpeedTuning[m_MoveSpeedIdx]] + Random.Range(-5f, 5f), 5f, float.PositiveInfinity);

            m_DuckBodyObj.transform.position = new Vector3(
                _toRight ? -_setCamPos.x + 8.5f : _setCamPos.x - 4.5f,
                Random.Range(_getHeight.x, _getHeight.y),
                -5.58f
            );

            Vector3 _duckScale = m_DuckBodyObj.transform.localScale;
            // The sign of the x scale flips the duck to face its travel direction.
            _duckScale.x = Mathf.Abs(_duckScale.x) * (_toRight ? 1 : -1);
            m_DuckBodyObj.transform.localScale = _duckScale;

            bool _duckEscaped = false;

            while (true)
            {
                yield return new WaitForEndOfFrame();

                if (!RewardsCoinAnimation.Instance.IsAnimating)
                {
                    // Travel pauses while the coin reward animation runs. Once the bottle is dead,
                    // the duck gains 25 speed and its wings beat five times faster.
                    m_DuckBodyObj.transform.Translate(((_setSpeed + (_getGameScene.bottleDead ? 25f : 0f))) * (_toRight ? -1 : 1) * Time.deltaTime, 0f, 0f);

                    Vector3 _setWingsPos = m_DuckWingTransform.localPosition;
                    _setWingsPos.y = -0.11f + Mathf.Sin(Time.time * (_setSpeed / 2f) * (_getGameScene.bottleDead ? 5f : 1f)) / 35.5f;
                    m_DuckWingTransform.localPosition = _setWingsPos;

                    // Reaching the opposite spawn edge means the duck escaped.
                    if ((_toRight && (m_DuckBodyObj.transform.position.x) < (_setCamPos.x - 4.5f)) ||
                        (!_toRight && (m_DuckBodyObj.transform.position.x) > (-_setCamPos.x + 8.5f)))
                    {
                        m_DuckBodyObj.SetActive(false);
                        _duckEscaped = true;
                        break;
                    }
                    else if (!m_DuckBodyObj.activeInHierarchy)
                    {
                        // A duck deactivated elsewhere before escaping counts as downed, and both
                        // indices step with wrap-around, e.g. -1 with three entries becomes 2.
                        m_HeightIdx = (int)Mathf.Repeat(m_HeightIdx + (_toInverse[0] ? -1 : 1), _heightTuning.Count);
                        m_MoveSpeedIdx = (int)Mathf.Repeat(m_MoveSpeedIdx + (_toInverse[1] ? -1 : 1), _moveSpeedTuning.Count);
                        break;
                    }
                }
            }

            if (_duckEscaped)
            {
                // An escape ends the level and this coroutine.
                _getGameScene.Die();
                yield break;
            }
        }
    }

    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        return new PreviewCamSettings(new Vector3(-22.76f, -26.6f, -38.0f), 43.33f);
    }
}
