/*
 * Drives the player's turret. A press arms the bullet at the barrel tip and attaches the bottle to
 * it, the turret follows the pointer while the press is held, and a release launches the bullet.
 * NormalizeShooter records the rest pose on its first call and must run before shooterFailed,
 * which returns to that pose; it also re-arms the shot and the one-time enemy setup. The bullet
 * re-arms canShoot after a hit, so only one shot is in flight at a time.
 */
using UnityEngine;

public class ShooterObjScript : MonoBehaviour
{
    private Vector3 m_normalPos;

    [SerializeField]
    private LineRenderer m_LineRenderer;
    [SerializeField]
    private Transform m_TurretTransform;
    [SerializeField]
    private GameObject m_BulletObj;

    [Space()]
    [SerializeField]
    private Transform m_TipPos;
    [SerializeField]
    private Transform m_EndTipPos;

    private bool m_isInit;

    private bool m_isAiming;
    public bool isAiming
    {
        get { return m_isAiming; }
        set { m_isAiming = value; }
    }
    private bool m_canShoot;
    public bool canShoot { set { m_canShoot = value; } }

    private bool m_enemiesInit;

    private void Update()
    {
        // Forced every frame so the bottle keeps this size whatever it is parented to.
        SetBottleScale();

        // A new shot needs a press off the UI, no aim already in progress, and a re-armed shooter.
        if (Input.GetMouseButtonDown(0) && !GameScene.instance.IsPointerOverUIObject && !m_isAiming && m_canShoot)
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.gunReload, 1f);

            GameScene.instance.m_RewardsButtonRect.gameObject.SetActive(false);
            GameScene.instance.m_newTutorialPanels[1].SetActive(false);
            GameScene.instance.startInteractionFunction();

            m_canShoot = false;
            m_isAiming = true;
            m_LineRenderer.enabled = true;

            m_BulletObj.SetActive(true);
            m_BulletObj.transform.SetParent(m_TipPos, false);
            m_BulletObj.transform.localPosition = Vector3.zero;
            m_BulletObj.transform.localRotation = Quaternion.identity;

            GameObject _bottle = WaterBottle.Instance.gameObject;
            _bottle.transform.SetParent(m_BulletObj.transform, false);
            _bottle.transform.localPosition = Vector3.zero;
            _bottle.transform.localEulerAngles = Vector3.zero;
            _bottle.SetActive(true);

            // Enemies are spawned by the first press after each NormalizeShooter, not by the reset
            // itself.
            if (!m_enemiesInit)
            {
                GameMode_Shoot _shootScene = (GameMode_Shoot)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Shoot];
                _shootScene.InitEnemies();
                m_enemiesInit = true;
            }
        }
        else if (Input.GetMouseButtonUp(0) && m_isAiming)
        {
            GameScene.instance.PlayModeAnalytic();

            m_isAiming = false;
            m_LineRenderer.enabled = false;

            // The pose is copied from the tip and the turret before unparenting, so the bullet
            // leaves along the barrel's current heading.
            m_BulletObj.transform.position = m_TipPos.position;
            m_BulletObj.transform.rotation = m_TurretTransform.rotation;

            m_BulletObj.GetComponent<ShooterBulletScript>().BlastOff = true;
            m_BulletObj.transform.parent = null;

            ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.rocketShoot, 1f);
        }

        if (m_isAiming)
        {
            Vector3 _stationPos = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 _diff = Input.mousePosition - _stationPos;

            float _dir = Mathf.Atan2(_diff.y, _diff.x) * Mathf.Rad2Deg;
            // The pointer's angle is shifted by 65° and clamped to [-90°, 0°]; e.g. a pointer
            // straight to the right gives 0 - 65 = -65°, and straight up gives 25°, which clamps
            // to 0°.
            Quaternion _set = Quaternion.AngleAxis(Mathf.Clamp(_dir - 65f, -90f, 0f), Vector3.forward);
            m_TurretTransform.rotation = _set;
        }

        m_LineRenderer.SetPosition(0, m_TipPos.position);
        m_LineRenderer.SetPosition(1, m_EndTipPos.position);
    }

    public void shooterFailed()
    {
        isAiming = false;
        canShoot = false;
        m_LineRenderer.enabled = false;

        Vector3 _setPos = m_normalPos;
        _setPos.y -= 1;
        transform.localPosition = _setPos;

        // A ping-pong with two repeats lifts the shooter and brings it back.
        LeanTween.moveLocalY(gameObject, transform.localPosition.y + 30f, 0.5f).setRepeat(2).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad);

        float _animTime = 0.3f;
        LeanTween.rotateAround(gameObject, Vector3.up, 360f, _animTime).setRepeat(3);
        // Delayed by three spin durations (0.9 s) so the tip-over starts once the spins end.
        LeanTween.rotateX(gameObject, Random.Range(0, 100) > 50 ? -90f : 90, 0.15f).setDelay(_animTime * 3).setEase(LeanTweenType.easeOutQuart);
    }

    private void SetBottleScale()
    {
        float _unityScale = 0.1015f;
        WaterBottle.Instance.transform.localScale = new Vector3(_unityScale, _unityScale, _unityScale);
    }

    public void NormalizeShooter()
    {
        if (!m_isInit)
        {
            m_normalPos = transform.localPosition;
            m_isInit = true;
        }

        SetBottleScale();

        LeanTween.cancel(gameObject);
        transform.localPosition = m_normalPos;
        transform.eulerAngles = Vector3.zero;
        m_TurretTransform.rotation = Quaternion.Euler(0f, 0f, -45f);
        m_TurretTransform.localScale = Vector3.one;

        m_canShoot = true;
        m_enemiesInit = false;

        m_LineRenderer.enabled = false;
    }
}
