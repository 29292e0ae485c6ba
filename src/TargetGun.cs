/*
 * The Target mode's gun, in the manner of the Shoot mode's ShooterObjScript and
 * ShooterBulletScript. In IDLE a press off the UI starts aiming (AIM): while the press is held the
 * turret turns toward the pointer, and the release fires a bullet from the bullet prefab
 * GameMode_Target registers (SHOOT). The bullet flies straight along the turret's heading and
 * drifts with the level's wind; each bottle of the stage it passes through is hit and scores a
 * point through GameScene.Score. Once it is out of range the shot is over, and a shot that hit
 * nothing ends the run through GameScene.Die. Only one shot is fired per stage: Reload re-arms
 * the gun (IDLE) when the next stage is built, and ResetGunPos points it straight ahead again.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetGun : MonoBehaviour
{
    [SerializeField]
    private Transform m_TurretTransform;
    [SerializeField]
    private Transform m_TipPos;

    [Space()]
    [SerializeField]
    private float m_maxAimAngle = 60f;
    [SerializeField]
    private float m_bulletSpeed = 80f;
    [SerializeField]
    private float m_range = 70f;

    private TARGET_STATE m_state;

    private GameObject m_bullet;
    private Vector3 m_shotStart;
    private Vector3 m_shotDirection;
    private int m_shotHits;

    private void Update()
    {
        switch (m_state)
        {
            case TARGET_STATE.IDLE:
                if (Input.GetMouseButtonDown(0) && CanAim())
                {
                    StartAim();
                }
                break;
            case TARGET_STATE.AIM:
                Aim();
                if (Input.GetMouseButtonUp(0))
                {
                    Fire();
                }
                break;
            case TARGET_STATE.SHOOT:
                if (m_bullet != null && m_bullet.activeSelf)
                {
                    MoveBullet();
                }
                break;
        }
    }

    public void ChangeState(TARGET_STATE p_state)
    {
        m_state = p_state;
    }

    public void Reload()
    {
        HideBullet();
        ChangeState(TARGET_STATE.IDLE);
    }

    public void ResetGunPos()
    {
        m_TurretTransform.localEulerAngles = Vector3.zero;
        HideBullet();
    }

    private bool CanAim()
    {
        // The same gates as the flick in GameScene: playing, no popup, no reward animation, and
        // the press is not on the UI.
        GameScene l_scene = GameScene.instance;
        return l_scene.m_eState == GAME_STATE.IDLE && Time.timeScale == 1f && !RewardsCoinAnimation.Instance.IsAnimating
            && !l_scene.IsPointerOverUIObject;
    }

    private void StartAim()
    {
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.gunReload, 1f);

        GameScene l_scene = GameScene.instance;
        l_scene.m_RewardsButtonRect.gameObject.SetActive(false);
        l_scene.m_newTutorialPanels[1].SetActive(false);
        l_scene.startInteractionFunction();

        ChangeState(TARGET_STATE.AIM);
    }

    private void Aim()
    {
        // The pointer's spot on the range: from the (orthographic) camera along its view down to
        // the gun's height, so that the turret turns toward what the pointer covers.
        Vector3 l_spot = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector3 l_view = Camera.main.transform.forward;
        l_spot += l_view * ((m_TurretTransform.position.y - l_spot.y) / l_view.y);
        Vector3 l_diff = l_spot - m_TurretTransform.position;

        // 0 degrees is straight down the range; a spot to the right turns the turret right, up
        // to m_maxAimAngle either way.
        float l_angle = Mathf.Atan2(l_diff.x, l_diff.z) * Mathf.Rad2Deg;
        m_TurretTransform.localEulerAngles = new Vector3(0f, Mathf.Clamp(l_angle, -m_maxAimAngle, m_maxAimAngle), 0f);
    }

    private void Fire()
    {
        GameScene.instance.PlayModeAnalytic();

        m_shotStart = m_TipPos.position;
        m_shotDirection = m_TurretTransform.forward;
        m_shotHits = 0;

        m_bullet = ZSingleton<ZObjectMgr>.Instance.SpawnRegisteredObject(GameMode_Target.Instance.m_prefabBullet.name, m_shotStart);
        m_bullet.transform.rotation = m_TurretTransform.rotation;

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.rocketShoot, 1f);

        ChangeState(TARGET_STATE.SHOOT);
    }

    private void MoveBullet()
    {
        Vector3 l_pos = m_bullet.transform.position + (m_shotDirection * m_bulletSpeed + TargetLevel.Instance.windVelocity) * Time.deltaTime;
        m_bullet.transform.position = l_pos;

        List<TargetBottle> l_bottles = TargetLevel.Instance.bottles;
        for (int i = 0; i < l_bottles.Count; i++)
        {
            if (l_bottles[i].gameObject.activeSelf && l_bottles[i].CheckHit(l_pos))
            {
                l_bottles[i].Explode();
                m_shotHits++;
                GameScene.instance.Score(1);
            }
        }

        if (Vector3.Distance(m_shotStart, l_pos) > m_range)
        {
            HideBullet();

            if (m_shotHits == 0)
            {
                GameScene.instance.Die();
            }
        }
    }

    private void HideBullet()
    {
        if (m_bullet != null)
        {
            m_bullet.SetActive(false);
            m_bullet = null;
        }
    }
}
