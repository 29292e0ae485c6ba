/*
 * Moves a fired bullet and decides the shot's outcome. Once launched it speeds up along its own up
 * axis and ends the round if it leaves the play area. If it touches an enemy, it removes both,
 * re-arms the shooter, spawns the falling target and scores a point.
 */
using UnityEngine;

public class ShooterBulletScript : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed;
    private float m_currentMoveSpeed;
    [SerializeField]
    private Collider2D m_Collider2D;
    [SerializeField]
    private ContactFilter2D m_ContactFilter2D;

    private Vector2 m_CameraScreenPos;

    private bool m_blastOff;
    public bool BlastOff
    {
        set { m_blastOff = value; }
        get { return m_blastOff; }
    }

    private bool m_isOff;

    private Collider2D[] m_Colliders = new Collider2D[1];

    private void OnEnable()
    {
        // Reset on each enable so a reused bullet waits, unmoving, for the next launch.
        m_blastOff = false;
        m_isOff = false;

        m_currentMoveSpeed = 0;

        // This is the bottom-left corner of the view in world space; the right and top limits
        // mirror it about zero, plus 5 and 40 units.
        m_CameraScreenPos = Camera.main.ScreenToWorldPoint(Vector2.zero);
    }

    // Update is called once per frame
    private void Update()
    {
        if (m_blastOff)
            BlastingUpdate();
    }

    private void BlastingUpdate()
    {
        transform.Translate(Vector3.up * m_currentMoveSpeed * Time.deltaTime);
        // Speed climbs by 75 units per second each second; e.g. a target of 30 is reached after
        // 0.4 s.
        m_currentMoveSpeed = Mathf.MoveTowards(m_currentMoveSpeed, m_MoveSpeed, Time.deltaTime * 75f);

        if (transform.position.x < m_CameraScreenPos.x || transform.position.x > -m_CameraScreenPos.x + 5f
            || transform.position.y > -m_CameraScreenPos.y + 40f)
        {
            if (!m_isOff)
            {
                // Latched so Die runs only once and no hit is counted afterwards.
                m_isOff = true;
                GameScene.instance.Die();
            }
        }

        checkHit();
    }

    private void checkHit()
    {
        if (m_isOff)
            return;

        // The one-slot buffer means only the first overlapping collider is tested.
        int _hitCount = m_Collider2D.OverlapCollider(m_ContactFilter2D, m_Colliders);
        if (_hitCount > 0)
        {
            if (m_Colliders[0].gameObject.CompareTag("Enemy"))
            {
                m_Colliders[0].gameObject.SetActive(false);
                gameObject.SetActive(false);

                ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.rocketBoom, 1f);

                GameMode_Shoot _shootScene = (GameMode_Shoot)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Shoot];
                _shootScene.m_ShooterObj.canShoot = true;
                _shootScene.CreateDuckDeadObj(m_Colliders[0].transform.position);
                GameScene.instance.Score(1);
            }
        }
    }
}
