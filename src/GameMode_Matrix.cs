/*
 * Runs a platform-hopping bottle mode. A tap launches the bottle from the platform it rests on
 * toward the next platform, and holding during flight spins it faster. Gamescene_SetupLevel places
 * a first platform, parents the bottle to its top and calls SpawnPlatform, which uses a tuning
 * code to set the gap and drop to the target platform. Gamescene_Update routes input by curType:
 * HOLD waits for a tap that bounces the start platform and then launches through OnRelease, FLIP
 * handles spin presses, and NO_INPUT ignores taps. Gamescene_Score reparents the bottle onto the
 * landed platform, which becomes prevPlatform when SpawnPlatform runs 0.25 s later.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMode_Matrix : GameMode
{
    /// <summary>
    /// Cached WaterBottle singleton, fetched on first setup and reused for input, camera follow and
    /// the launch math.
    /// </summary>
    private WaterBottle bottle;
    [SerializeField]
    private GameObject bottleHolder;
    [SerializeField]
    private GameObject particleBoost;
    [SerializeField]
    private GameObject objBottleBottom;
    private bool didGameStarted;
    [SerializeField]
    private OffsetMover offsetMover;
    [SerializeField]
    private GameObject particleWorld;

    [SerializeField]
    private PlatformObject spawnObj;
    [SerializeField]
    private GameObject prefabPlatform;
    [SerializeField]
    private UnityEngine.UI.Text textTutorial;
    [SerializeField]
    private ParticleSystem particleScore;
    [SerializeField]
    private Color colorText;
    [SerializeField]
    private MatrixHandTutorial handTutorial;

    [Header("BottleCoasterMaterials")]
    public GameObject imageFilter;
    [Header("DATA")]
    public float cameraXOffset;
    public float cameraYOffset;
    public float cameraZOffset;
    public Vector3 rotation;
    public bool isOrtho;
    /// <summary>
    /// Running world coordinates of the newest spawned platform; x grows by newDistance on each
    /// spawn and y mostly drops.
    /// </summary>
    private float currentXPos;
    private float currentYPos;
    public float followSharpness = 0.1f;

    /// <summary>
    /// Target x for the launch tween; it advances by the same newDistance as currentXPos, so it
    /// tracks the newest platform's x.
    /// </summary>
    public float bottleXPos;

    [SerializeField]
    private GameObject textLanding;
    [SerializeField]
    private UnityEngine.UI.Text textLandingScore;

    [SerializeField]
    private AudioClip audioDown;
    [SerializeField]
    private AudioClip audioSpin;
    private float holdForce;
    [SerializeField]
    private CONTROL_TYPE curType;
    private int curPlatformID;
    /// <summary>
    /// Platform the bottle jumps to; prevPlatform is the one it launches from, whose top
    /// HoldControl bounces.
    /// </summary>
    public GameObject currentPlatform;
    public GameObject prevPlatform;
    /// <summary>
    /// Horizontal gap to currentPlatform, set by SpawnPlatform and read by OnRelease for launch
    /// rotation and travel time.
    /// </summary>
    public float newDistance;

    [SerializeField]
    private List<string> ListOfTuning = new List<string>();
    [SerializeField]
    private List<string> ListOfNormalTuning = new List<string>();

    /// <summary>
    /// Index into ListOfTuning; randomized at setup, then stepped by one with wrap-around.
    /// </summary>
    public int curTuning;

    public float timeScale;
    public float timeScaleSpeed;

    private bool startRotating;
    public bool didLaunch;
    public float savedVelocity;

    public float adjustedVelocity;

    public bool canRotate;

    /// <summary>
    /// Number of SpawnPlatform calls since setup; it drives the easy opening, the random tuning on
    /// every fourth spawn and the moving platform on every third.
    /// </summary>
    private int numSpawned;

    public override void Gamescene_SetupLevel()
    {
        if (bottle == null)
        {
            bottle = WaterBottle.Instance;
        }

        canRotate = false;
        numSpawned = 0;
        currentPlatform = null;
        prevPlatform = null;

        // Detached first so the positioning below happens in world space before the bottle is
        // parented to the new platform.
        bottle.transform.parent = null;
        didLaunch = false;

        objBottleBottom.GetComponent<CoasterColorChanger>().Highlight();
        savedVelocity = 0f;
        objBottleBottom.gameObject.SetActive(true);
        offsetMover.gameObject.SetActive(true);
        bottle.gameObject.GetComponent<CheckTotalRotation>().ResetRotations();
        textLanding.gameObject.SetActive(false);
        GameScene.instance.currentScore = 0;

        textTutorial.gameObject.SetActive(true);
        textTutorial.text = "TAP TO FLIP";

        handTutorial.gameObject.SetActive(true);
        handTutorial.StartTapTutorial();

        currentXPos = 0;
        currentYPos = 0;
        bottleXPos = 0f;
        curPlatformID = GameScene.instance.GetScore;

        // Integer Random.Range excludes the max, so the first platform's y is an integer from -10
        // to 9.
        float random = Random.Range(-10, 10);

        // The first platform sits at x 0, while currentYPos stays 0, so later drops are measured
        // from 0 rather than from this random height.
        GameObject newPlatform = GameScene.instance.SpawnObject(35, new Vector3(currentXPos, random, 0));
        bottle.transform.position = newPlatform.GetComponent<PlatformObject>().spawnArea.transform.position;
        newPlatform.GetComponent<PlatformColorChanger>().Reset();
        newPlatform.GetComponent<PlatformColorChanger>().Higlight();

        Camera.main.orthographic = isOrtho;
        Camera.main.transform.localEulerAngles = rotation;
        // Camera starts at the bottle plus the configured offsets; the next line replaces z
        // outright with cameraZOffset.
        var camPos = new Vector3(bottle.transform.localPosition.x, bottle.transform.localPosition.y, Camera.main.transform.localPosition.z) + new Vector3(cameraXOffset, cameraYOffset, cameraZOffset);
        camPos.z = cameraZOffset;

        // Random start in ListOfTuning; GetTuning advances before reading, so the first list code
        // used is the one after this index.
        curTuning = Random.Range(0, ListOfTuning.Count);

        Camera.main.transform.position = camPos;

        // SpawnPlatform sees currentPlatform as null and leaves this as the launch platform; its
        // new spawn becomes currentPlatform.
        prevPlatform = newPlatform;
        bottle.transform.parent = prevPlatform.GetComponent<PlatformColorChanger>().topPlatform.transform;

        GameScene.instance.m_textMiss.color = colorText;
        GameScene.instance.m_textLevel.color = colorText;
        GameScene.instance.m_textTries2.color = colorText;

        startRotating = false;
        bottle.transform.localEulerAngles = Vector3.zero;
        bottle.Reset();
        bottle.SetGravity(8.0f);

        GameScene.instance.m_bottleCollider.size = new Vector2(1.77f, 0.61f);
        GameScene.instance.m_bottleSideCollider.size = new Vector2(2.41f, 2.56f);

        particleWorld.SetActive(true);
        Camera.main.fieldOfView = 73f;

        // numSpawned is 0 here, so GetTuning returns D for this first target.
        SpawnPlatform();
        // SpawnPlatform left curType at NO_INPUT until its 0.1 s tween completes; setting HOLD
        // here makes the first tap available at once.
        curType = CONTROL_TYPE.HOLD;
        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(false);

        GameScene.instance.m_objectFloorObject.gameObject.SetActive(false);
        bottleHolder.transform.localEulerAngles = new Vector3(0, -45, 0);
        bottleHolder.transform.localScale = new Vector3(1, 1, 1);

        base.Gamescene_SetupLevel();
    }

    public override void Gamescene_Unloadlevel()
    {
        didGameStarted = false;
        offsetMover.gameObject.SetActive(false);
        textTutorial.gameObject.SetActive(false);
        handTutorial.gameObject.SetActive(false);
        objBottleBottom.gameObject.SetActive(false);
        bottleHolder.transform.localEulerAngles = new Vector3(0, 0, 0);
        bottleHolder.transform.localScale = Vector3.one;

        GameScene.instance.m_textMiss.color = Color.black;
        GameScene.instance.m_textLevel.color = Color.black;
        GameScene.instance.m_textTries2.color = Color.black;

        // Stops the looping spin sound that FlipControl may have started.
        ZSingleton<ZAudioMgr>.Instance.StopSFX(audioSpin);

        var camPos = Camera.main.transform.position;
        // Restores the camera depth and projection that SetupLevel set from cameraZOffset and
        // isOrtho.
        camPos.z = -38;
        Camera.main.transform.position = camPos;

        Camera.main.orthographic = true;

        base.Gamescene_Unloadlevel();
    }

    public override void Gamescene_Die()
    {
        ZSingleton<ZAudioMgr>.Instance.StopSFX(audioSpin);
        base.Gamescene_Die();
    }

    /// <summary>
    /// numSpawned is read before SpawnPlatform increments it. The first two spawns get D. After
    /// that, every fourth spawn with a score above zero gets SF or NH, and all others step through
    /// ListOfTuning. Example: numSpawned 4 gives SF or NH, and 5 gives the next list entry.
    /// </summary>
    private string GetTuning()
    {
        var score = GameScene.instance.GetScore;
        var randomPercent = 0;

        if (numSpawned < 2)
        {
            return "D";
        }

        if (numSpawned % 4 == 0 && score > 0)
        {
            randomPercent = Random.Range(0, 100);

            // Random.Range(0, 100) yields 0 to 99, so SF is picked for 51 to 99, which is 49
            // chances in 100.
            return randomPercent > 50 ? "SF" : "NH";
        }
        else
        {
            // Mathf.Repeat wraps the index, e.g. curTuning 3 with four entries becomes 0.
            curTuning = (int)Mathf.Repeat(curTuning + 1, ListOfTuning.Count);
            return ListOfTuning[curTuning];
        }

    }

    /// <summary>
    /// Picks a tuning, moves the running x and y by the chosen gap and drop, and spawns the next
    /// target platform.
    /// </summary>
    public void SpawnPlatform()
    {
        bottleHolder.transform.localEulerAngles = new Vector3(0, -45, 0);

        // This local holds the code string and shadows the int field curTuning, which GetTuning
        // updates itself.
        var curTuning = GetTuning();
        numSpawned++;
        switch (curTuning)
        {
            case "N":
                // Integer ranges exclude the max: N gives a gap of 10 to 14 and a drop of 0 to 9.
                newDistance = (Random.Range(10, 15));
                currentYPos -= Random.Range(0, 10);
                break;
            case "F":
                newDistance = (Random.Range(40, 45));
                currentYPos -= Random.Range(20, 30);
                break;
            case "D":
                newDistance = (Random.Range(20, 35));
                currentYPos -= Random.Range(10, 20);
                break;
            case "SF":
                newDistance = (Random.Range(30, 45));
                currentYPos -= Random.Range(20, 40);
                break;
            case "NH":
                newDistance = (Random.Range(10, 35));
                // The NH draw runs from -15 to 9, and subtracting a negative value raises the
                // platform instead of lowering it.
                currentYPos -= Random.Range(-15, 10);
                break;
        }

        var random = Random.Range(-10, 10);


        currentXPos += newDistance;

        bottleXPos += newDistance;

        // The new platform is numbered one above the current score.
        curPlatformID = GameScene.instance.GetScore + 1;

        // Skipped on the first spawn after setup, where prevPlatform already holds the starting
        // platform.
        if (currentPlatform != null)
        {
            prevPlatform = currentPlatform;
        }

        currentPlatform = GameScene.instance.SpawnObject(35, new Vector3(currentXPos, currentYPos, 0));

        currentPlatform.GetComponent<PlatformObject>().currentNumber = curPlatformID;

        currentPlatform.GetComponent<PlatformColorChanger>().Reset();

        // Every third platform bobs, ping-ponging between its y and 7 units lower in 1.8 s legs;
        // Gamescene_Score cancels this once the bottle lands on it.
        if (numSpawned % 3 == 0 && numSpawned > 0)
        {
            LeanTween.cancel(currentPlatform);
            LeanTween.moveLocalY(currentPlatform, currentPlatform.transform.localPosition.y - 7, 1.8f).setEase(LeanTweenType.easeOutSine).setLoopPingPong();
        }
        // Input is blocked for 0.1 s. The scaleX tween to the bottle's current scale changes
        // nothing visible and only acts as a timer whose completion restores HOLD.
        curType = CONTROL_TYPE.NO_INPUT;
        LeanTween.cancel(bottle.gameObject);
        LeanTween.scaleX(bottle.gameObject, bottle.transform.localScale.x, 0.1f).setOnComplete(() =>
        {
            curType = CONTROL_TYPE.HOLD;
        });

    }

    public override void Gamescene_Update()
    {
        // Input handling and camera follow run only while the game state is IDLE.
        if (GameScene.instance.m_eState != GAME_STATE.IDLE)
        {
            return;
        }

        switch (curType)
        {
            case CONTROL_TYPE.HOLD:
                HoldControl();
                break;
            case CONTROL_TYPE.FLIP:
                FlipControl();
                break;
            case CONTROL_TYPE.NO_INPUT:
                break;
        }


        // While isFlipped is 1 the camera follows the bottle, and the offset mover advances only
        // while the vertical velocity is negative.
        if (bottle.isFlipped == 1)
        {
            if (bottle.GetComponent<Rigidbody2D>().velocity.y < 0)
            {
                offsetMover.UpdateYOffset(1);
            }
            UpdateCamera();
        }

    }

    private void UpdateCamera()
    {
        // The camera's own z in this vector is discarded, because desiredPos.z is replaced with
        // cameraZOffset.
        var camPos = new Vector3(bottle.transform.localPosition.x, bottle.transform.localPosition.y, Camera.main.transform.localPosition.z);
        var camOffset = new Vector3(cameraXOffset, cameraYOffset, cameraZOffset);
        var desiredPos = camPos + camOffset;
        desiredPos.z = cameraZOffset;

        Camera.main.transform.position = desiredPos;
    }

    private void HoldControl()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Taps on UI elements do not launch the bottle.
            if (GameScene.instance.IsPointerOverUIObject)
            {
                return;
            }

            GameScene.instance.startInteractionFunction();
            GameScene.instance.m_RewardsButtonRect.gameObject.SetActive(false);

            ZSingleton<ZAudioMgr>.Instance.PlaySFX(audioDown);

            // The launch platform's top dips to local y 7 over 0.05 s, and OnRelease fires when
            // that tween completes, so the launch follows the bounce.
            var startPlatform = prevPlatform.GetComponent<PlatformColorChanger>().topPlatform;
            LeanTween.cancel(startPlatform);
            LeanTween.moveLocalY(startPlatform, 7, 0.05f).setEase(LeanTweenType.easeOutExpo).setOnComplete(OnRelease);
            // Before the first point, the header switches to the score view showing the current
            // value.
            if (GameScene.instance.GetScore <= 0)
            {
                GameScene.instance.setGradeHeaderTxt = "SCORE";
                GameScene.instance.m_textScore.text = string.Empty + GameScene.instance.GetScore;
                GameScene.instance.m_textScoreShadow.text = string.Empty + GameScene.instance.GetScore;
            }
        }
    }

    private void OnRelease()
    {
        // Unparented first, so the localPosition values read below are world positions.
        bottle.transform.parent = null;

        LeanTween.cancel(bottle.gameObject);
        bottle.transform.localScale = Vector3.one;

        // Vertical gap from the bottle to the target; it is positive when the target is higher.
        float distance = currentPlatform.transform.localPosition.y - bottle.transform.localPosition.y;
        // Example: newDistance 30 and distance -5 give difAdjusted (150 - 30) / 30 + 5 / 2 = 6.5,
        // time 200 and desiredRotation 30 * 200 + 650 = 6650. A target more than 10 below sets
        // difAdjusted to 0, and gaps under 20 use 340 instead of 200.
        var difAdjusted = distance < -10 ? 0 : ((150f - newDistance) / newDistance) + (Mathf.Abs(distance) / 2);
        float time = newDistance < 20 ? 340 : 200;
        var desiredRotation = newDistance * time + difAdjusted * 100;

        bottle.AutoFlip(new Vector2(0, desiredRotation));
        holdForce = 0;
        
        // Travel time grows with the gap: a gap of 30 gives 1.5 + 30 / 50 = 2.1 s, and the bottle
        // eases to 1 unit past the target x.
        float timeToMove = 1.5f + (newDistance / 50.0f);
        LeanTween.moveLocalX(bottle.gameObject, bottleXPos + 1.0f, timeToMove).setEase(LeanTweenType.easeOutSine);

        textTutorial.text = "HOLD TO SPIN";
        if (handTutorial.gameObject.activeSelf)
        {
            handTutorial.StartHoldTutorial();
        }
        startRotating = true;
        // From here the spin controls in FlipControl take over until the next landing.
        curType = CONTROL_TYPE.FLIP;


    }

    private void FlipControl()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Pressing spins the bottle at 340 degrees per second with no drag and starts the spin
            // sound as a loop.
            if (bottle.isFlipped == 1)
            {
                bottle.GetComponent<Rigidbody2D>().angularVelocity = 340.0f;
                bottle.GetComponent<Rigidbody2D>().angularDrag = 0;

                objBottleBottom.GetComponent<CoasterColorChanger>().Reset();

                ZSingleton<ZAudioMgr>.Instance.PlaySFX(audioSpin, true);
            }
        }

        if (!Input.GetMouseButton(0) && Input.GetMouseButtonUp(0))
        {
            // Releasing drops the spin to 120 with drag 0.4 so it slows down, restores the coaster
            // highlight and stops the looping sound.
            if (bottle.isFlipped == 1)
            {
                bottle.GetComponent<Rigidbody2D>().angularVelocity = (120.0f);
                bottle.GetComponent<Rigidbody2D>().angularDrag = (0.4f);

                objBottleBottom.GetComponent<CoasterColorChanger>().Highlight();

                ZSingleton<ZAudioMgr>.Instance.StopSFX(audioSpin);
            }
        }
    }

    public override void Gamescene_Score(int _score)
    {
        objBottleBottom.GetComponent<CoasterColorChanger>().Highlight();
        savedVelocity = 0;
        didLaunch = false;
        var curBottle = WaterBottle.Instance;

        // A finalRotation above 1 counts as a multiple flip and triggers the popup and particles
        // below.
        var rotation = curBottle.GetComponent<CheckTotalRotation>().finalRotation;

        canRotate = false;



        // Stops any bob tween so the platform the bottle now rides stays put.
        LeanTween.cancel(currentPlatform);

        if (rotation > 1)
        {
            textLanding.gameObject.SetActive(true);
            textLanding.transform.localPosition = curBottle.transform.position;
            textLanding.transform.localScale = Vector3.zero;
            textLandingScore.text = "+2\nMULTIPLE\nFLIP";
            LeanTween.cancel(textLanding.gameObject);
            // The popup grows to 0.07 over 0.5 s, holds for 0.5 s by tweening to its own scale,
            // then shrinks to zero.
            LeanTween.scale(textLanding, new Vector3(0.07f, 0.07f, 0.07f), 0.5f).setEase(LeanTweenType.easeOutExpo).setOnComplete(() => {
                LeanTween.scale(textLanding, textLanding.transform.localScale, 0.5f).setOnComplete(() =>
                {
                    LeanTween.scale(textLanding, Vector3.zero, 0.5f).setEase(LeanTweenType.easeOutExpo);
                });
            });

            // Score particles burst 5 units below the landed platform's spawn area.
            particleScore.transform.position = currentPlatform.transform.GetComponent<PlatformObject>().spawnArea.transform.position - new Vector3(0, 5, 0);
            particleScore.Stop();
            particleScore.Play();
        }

        bottleHolder.transform.localScale = new Vector3(1, 1, 1);
        startRotating = false;

        ZSingleton<ZAudioMgr>.Instance.StopSFX(audioSpin);

        // Tutorial prompts are hidden once the score is at least 1 or the main menu is showing.
        if (GameScene.instance.GetScore >= 1 || GameScene.instance.m_objMainMenuScene.gameObject.activeSelf)
        {
            textTutorial.gameObject.SetActive(false);
            handTutorial.gameObject.SetActive(false);
        }

        currentPlatform.GetComponent<PlatformColorChanger>().Higlight();
        curBottle.transform.localEulerAngles = Vector3.zero;
        curBottle.GetComponent<Rigidbody2D>().angularVelocity = 0;
        // Parenting to the platform top makes the next HoldControl bounce carry the bottle with
        // it.
        curBottle.transform.parent = currentPlatform.GetComponent<PlatformColorChanger>().topPlatform.transform;
            
        curBottle.gameObject.GetComponent<CheckTotalRotation>().ResetRotations();

        // Input stays blocked until SpawnPlatform runs after 0.25 s and its own 0.1 s timer
        // restores HOLD.
        curType = CONTROL_TYPE.NO_INPUT;
        LeanTween.delayedCall(0.25f, SpawnPlatform);
        Camera.main.fieldOfView = 73f;

        textTutorial.text = "TAP TO FLIP";
        if (handTutorial.gameObject.activeSelf)
        {
            handTutorial.StartTapTutorial();
        }

        bottleHolder.transform.localEulerAngles = new Vector3(0, -45, 0);
    }

    public override void GameScene_UpdateCamera()
    {
        var camPos = Camera.main.transform.localPosition;
        var camOffset = new Vector3(cameraXOffset, cameraYOffset, cameraZOffset);
        // Only x follows the bottle plus its offset; the camera keeps its current y, and z is
        // forced to cameraZOffset.
        camPos.x = (bottle.transform.localPosition + camOffset).x;

        camPos.z = cameraZOffset;
        Camera.main.transform.position = camPos;
        base.GameScene_UpdateCamera();
    }

    public override PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        Camera.main.fieldOfView = 73f;
        handTutorial.gameObject.SetActive(false);
        textTutorial.gameObject.SetActive(false);
        ZSingleton<ZAudioMgr>.Instance.StopSFX(audioSpin);

        // Preview framing is placed relative to the bottle: 19 units left, 8 up and 20 back.
        return new PreviewCamSettings(WaterBottle.Instance.transform.position - new Vector3(19f, -8f, 20f), 87);
    }
}
