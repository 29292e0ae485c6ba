/*
 * Runs the trash-bin mode: each setup and each score puts the bottle at the platform spawn area
 * and tweens the bin to a new random spot, with range, spacing and sway speed picked by score
 * tier. Gamescene_Score restarts the ResetBottle coroutine. After one second it calls
 * SetupTrashCan and then SetupPlayer, and SetupTrashCan ends in AddModifiers, which may start a
 * MoveX or MoveY sway loop. xPOs, yPos, randSplitter and moveSpeed are shared state:
 * GetRandomValue reads the last bin position and the tier's splitter, and the sway coroutines read
 * the speed. Camera size and position step up every ten points of current score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMode_Trash : GameMode
{
    [SerializeField] PlatformObject m_platformObject;
    [SerializeField] GameObject m_objSpawnPoint;
    [SerializeField] PhysicsMaterial2D m_bounceMaterial;
    [SerializeField] GameObject m_objTrashCan;
    [SerializeField] GameObject m_objTrashCanArrow;
    [SerializeField] GameObject m_objTrashCanAnimator;
    [SerializeField] TrashModeScoreChecker m_objScoreChecker;
    [SerializeField] TargetSafe[] m_trashColliders;
    [SerializeField] AudioClip m_audioDie;

    public float[] m_cameraSizes;
    public Vector3[] m_cameraPosition;

    float xPOs;
    float yPos;

    /// <summary>
    /// milestone1 ends the first, easiest tier in SetupTrashCan; it starts at 2 and is rerolled on
    /// every setup.
    /// </summary>
    float milestone1 = 2f, milestone2 = 10f, milestone3 = 20f;

    /// <summary>
    /// AddModifiers only rolls for a sideways sway once GetScore is above scoreToShowXMoving, and
    /// for a vertical sway once it is above scoreToShowYMoving; the randomValToSpawn values are
    /// percent chances.
    /// </summary>
    public int scoreToShowXMoving = 6;
    public int scoreToShowYMoving = 14;
    public int randomValToSpawnXMoving = 30;
    public int randomValToSpawnYMoving = 30;

    public float moveSpeed = 1f;
    /// <summary>
    /// Distance GetRandomValue pushes a new bin coordinate away by when it lands within 5 units of
    /// the last one; each tier in SetupTrashCan sets it.
    /// </summary>
    int randSplitter = 5;

    public override void Gamescene_SetupLevel()
    {
        int scoreData = GameScene.instance.GetScore;
        // Above 15 the sideways sway threshold drops to 3 or 4, because integer Random.Range
        // excludes its maximum; above 18 the vertical threshold drops the same way.
        if (scoreData > 15)
        {
            scoreToShowXMoving = Random.Range(3, 5);
        }

        if (scoreData > 18)
        {
            scoreToShowYMoving = Random.Range(3, 5);
        }


        GameScene.instance.currentScore = 0;
        // The bin is placed before milestone1 is rerolled, so this first placement is tiered by
        // the previous milestone1 value.
        SetupTrashCan();
        SetupPlayer();
        milestone1 = Random.Range(1, 3);

        WaterBottle.Instance.TurnOnShadow(false);
        ShowTutorial(true);
        m_objScoreChecker.ResetData();

        for (int i = 0; i < m_trashColliders.Length; ++i)
        {
            m_trashColliders[i].ResetCollider();
        }
        base.Gamescene_SetupLevel();
    }

    public override void Gamescene_Die()
    {
        ZAudioMgr.Instance.PlaySFX(m_audioDie);
        m_objScoreChecker.m_isGameOver = true;
        base.Gamescene_Die();
    }

    public override void Gamescene_Score(int _score)
    {
        if (m_objTrashCanArrow.activeInHierarchy)
        {
            ShowTutorial(false);
        }

        for (int i = 0; i < m_trashColliders.Length; ++i)
        {
            m_trashColliders[i].ResetCollider();
        }
        m_objTrashCanAnimator.GetComponent<TrashModeAnimate>().m_willAnimate = true;
        // Stopping by name first leaves only one pending reset when scores come less than a second
        // apart; string StopCoroutine only stops coroutines started by name, so both calls must
        // keep using the string.
        StopCoroutine("ResetBottle");
        StartCoroutine("ResetBottle");
        GameScene_UpdateCamera();
        base.Gamescene_Score(_score);
    }

    IEnumerator ResetBottle()
    {
        yield return new WaitForSeconds(1);
        SetupTrashCan();
        SetupPlayer();

    }

    void SetupTrashCan()
    {
        float minValue = 0;
        float maxValue = 0;
        float minValueY = 0;
        float maxValueY = 0;

        int scoreData = GameScene.instance.GetScore;
        // Tiers by GetScore: below milestone1 (1 or 2), 15 to 25, above 25, and the else case for
        // the scores between; that last tier keeps moveSpeed, randSplitter and the sway chances
        // from whichever tier ran before.
        if (scoreData < milestone1)
        {
            minValue = 0;
            maxValue = 16;
            minValueY = -9.8f;
            maxValueY = 10;
            moveSpeed = 2;
            randSplitter = 5;
        }
        else if (scoreData >= 15 && scoreData <= 25)
        {
            minValue = 0;
            maxValue = 25;
            // For a score of 20, x falls in 0 to 25 and y in a random floor between -9.8 and 0 up
            // to 28; float Random.Range includes both ends, while the integer chances come out as
            // 30 to 39.
            minValueY = Random.Range(-9.8f, 0);
            maxValueY = 28;
            moveSpeed = 1.7f;
            randSplitter = 10;
            randomValToSpawnXMoving = Random.Range(30, 40);
            randomValToSpawnYMoving = Random.Range(30, 40);
        }
        else if (scoreData > 25)
        {
            minValue = 0;
            maxValue = 30;
            randSplitter = 20;
            minValueY = 10;
            maxValueY = 38;
            moveSpeed = 1.5f;
            randomValToSpawnXMoving = Random.Range(40, 60);
            randomValToSpawnYMoving = Random.Range(40, 60);
        }
        else
        {
            minValue = 0;
            maxValue = 13;
            minValueY = -9.8f;
            maxValueY = 20;
        }

        xPOs = GetRandomValue(minValue, maxValue, xPOs);
        yPos = GetRandomValue(minValueY, maxValueY, yPos);

        float randomZRotate = Random.Range(-40, 0);
        float randomOpening = Random.Range(20, 35);
        float randomXVariation = Random.Range(-3, 20);

        // Only the spawn point's local y is reset; x and z are kept.
        m_objSpawnPoint.transform.localPosition = new Vector3(m_objSpawnPoint.transform.localPosition.x, 0, m_objSpawnPoint.transform.localPosition.z);
        Vector3 movePos = new Vector3(xPOs, yPos, m_objTrashCan.transform.localPosition.z);

        // Cancelling first keeps a running MoveX or MoveY loop from fighting the 0.5 s move.
        LeanTween.cancel(m_objTrashCan);
        LeanTween.moveLocal(m_objTrashCan, movePos, 0.5f);
        // The sway coroutines wait 0.6 s, longer than the 0.5 s move, so their ping-pong starts
        // from the bin's new position.
        AddModifiers();
    }

    void AddModifiers()
    {
        if (GameScene.instance.GetScore > scoreToShowXMoving)
        {
            // Random.Range(0, 100) gives 0 to 99, so 30 is a 30 percent chance; xPOs > 3 requires
            // the bin to start right of x 3 before it swings 8 units left.
            int randomVal = Random.Range(0, 100);
            if (randomVal < randomValToSpawnXMoving && xPOs > 3)
            {
                StopCoroutine("MoveX");
                StartCoroutine("MoveX");
            }
        }
        
        if (GameScene.instance.GetScore > scoreToShowYMoving)
        {
            int randomVal = Random.Range(0, 100);
            // yPos < 15 requires the bin to start below 15 before it swings 8 units up.
            if (randomVal < randomValToSpawnYMoving && yPos < 15)
            {
                StopCoroutine("MoveY");
                StartCoroutine("MoveY");
            }
        }
    }

    void ShowTutorial(bool p_willShowTutorial)
    {
        m_objTrashCanArrow.gameObject.SetActive(p_willShowTutorial);
        if (p_willShowTutorial)
        {
            LeanTween.cancel(m_objTrashCanArrow);
            // Resetting to 0.26 before tweening makes repeated calls bob between 0.26 and 0.31
            // instead of drifting upward.
            m_objTrashCanArrow.transform.localPosition = new Vector3(0, 0.26f, 0);
            LeanTween.moveLocalY(m_objTrashCanArrow, m_objTrashCanArrow.transform.localPosition.y + 0.05f, 1.5f).setLoopPingPong();
        }
    }

    public override void Gamescene_SimulateFlip()
    {
        var l_bottle = WaterBottle.Instance;
        // Clears tweens, motion and rotation so the bottle drops straight from 10 units above the
        // bin's world position.
        LeanTween.cancel(l_bottle.gameObject);
        l_bottle.RigidBody2D.velocity = Vector2.zero;
        l_bottle.RigidBody2D.angularVelocity = 0;
        l_bottle.transform.rotation = Quaternion.identity;
        l_bottle.Flip(false);

        Vector3 getTrashCanPos = m_objTrashCan.transform.position;
        getTrashCanPos.y += 10;
        l_bottle.transform.position = getTrashCanPos;
        base.Gamescene_SimulateFlip();
    }

    void TweakScale()
    {
        float xScale = 0;
        // With a score above 1 there is a 40 percent chance of a narrow bin, x scale 23 to 27;
        // otherwise the scale is 30 or 31.
        if (Random.Range(0, 100) < 40 && GameScene.instance.GetScore > 1)
        {
            xScale = Random.Range(23, 28);
        }
        else
        {
            xScale = Random.Range(30, 32);  
        }

        m_objTrashCan.transform.localScale = new Vector3(xScale, m_objTrashCan.transform.localScale.y, m_objTrashCan.transform.localScale.z);
    }

    float GetRandomValue(float min, float max, float lastValue)
    {
        // Example with min 0, max 16, randSplitter 5 and lastValue 8: a pick of 10 becomes 15 and
        // a pick of 6 becomes 1. With lastValue 12, a pick of 14 becomes 19, which is clamped to
        // 16. A diff of exactly 0 is pushed upward.
        float baseNum = Random.Range(min, max);
        float resultVal = baseNum;
        float diff = baseNum - lastValue;
        if (Mathf.Abs(diff) <= 5)
        {
            baseNum += (diff < 0) ? -(randSplitter) : randSplitter;
            resultVal = Mathf.Clamp(baseNum, min, max);
        }
        return resultVal;
    }

    IEnumerator MoveX()
    {
        yield return new WaitForSeconds(0.6f);
        LeanTween.cancel(m_objTrashCan.gameObject);
        // Each leg of the ping-pong lasts moveSpeed seconds, so the lower values of higher tiers
        // sway faster; if MoveX and MoveY both start, the later cancel leaves only one loop.
        LeanTween.moveLocalX(m_objTrashCan.gameObject, m_objTrashCan.transform.localPosition.x - 8, moveSpeed).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
    }

    IEnumerator MoveY()
    {
        yield return new WaitForSeconds(0.6f);
        LeanTween.cancel(m_objTrashCan.gameObject);
        LeanTween.moveLocalY(m_objTrashCan.gameObject, m_objTrashCan.transform.localPosition.y + 8, moveSpeed).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
    }
    void SetupPlayer()
    {
        // Pose and motion are reset before the bottle is activated; the bounce material set here
        // stays until Gamescene_Unloadlevel clears it.
        WaterBottle.Instance.transform.position = m_platformObject.spawnArea.transform.position;
        WaterBottle.Instance.transform.eulerAngles = Vector3.zero;
        WaterBottle.Instance.RigidBody2D.velocity = Vector3.zero;
        WaterBottle.Instance.RigidBody2D.angularVelocity = 0;
        WaterBottle.Instance.RigidBody2D.sharedMaterial = m_bounceMaterial;
        WaterBottle.Instance.gameObject.SetActive(true);
        WaterBottle.Instance.Reset();
        m_objScoreChecker.ResetData();
    }

    public void Update()
    { 
    }

    public override void GameScene_UpdateCamera()
    {
        Camera.main.transform.localPosition = m_cameraPosition[0];
        // The index is currentScore / 10, rounded and clamped to the last size, so a score of 23
        // uses entry 2; m_cameraPosition needs at least as many entries as m_cameraSizes.
        int camClamp = Mathf.Clamp(Mathf.RoundToInt(GameScene.instance.currentScore / 10), 0, m_cameraSizes.Length - 1);
        m_refOrthoSize = m_cameraSizes[camClamp];
        Camera.main.transform.localPosition = m_cameraPosition[camClamp];
        base.GameScene_UpdateCamera();
        GameScene.instance.gameplayFixView();
    }

    public override void Gamescene_Unloadlevel()
    {
        // Undoes this mode's changes to the shared bottle: the bounce material and the hidden
        // shadow.
        WaterBottle.Instance.RigidBody2D.sharedMaterial = null;
        WaterBottle.Instance.TurnOnShadow(true);
        m_objScoreChecker.ResetData();
        base.Gamescene_Unloadlevel();
    }

    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        return new PreviewCamSettings(new Vector3(-6.6f, -14.3f, -38), 41.81f);
    }

}
