/*
 * Drives one physics bottle through a throw-and-land cycle, with its state held in the integer
 * isFlipped. Reset sets 0 (idle, kinematic, waiting) and Flip sets 1 (in flight). A collision with
 * a valid platform or Safe surface sets 2 (touched down), and several fatal contacts or tilts set
 * 3 (dead). While the state is 2, Update applies a per-mode spin and angle test each frame and
 * calls Land or ReverseLand, which score through GameScene and then call Reset for the next throw.
 * The collision and trigger handlers also handle deaths, sounds, particles and mode-specific
 * rules, and the checker components write isFlipped through the static Instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

/// <summary>
/// WaterBottle script.
/// </summary>
public class WaterBottle : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it refers to whichever bottle woke last. WaterBottleChecker and
    /// WaterBottleScoreChecker write isFlipped through it, and Score calls Reset through it.
    /// </summary>
    public static WaterBottle Instance;

    /// <summary>
    /// If this bottle is currently flipped.
    /// </summary>
    public int isFlipped = 0;
    /// <summary>
    /// GroundedRoutine reads this: values below 2 only log, while 2 or more end the run.
    /// </summary>
    public int isGrounded = 0;
    public int isScoreGrounded = 0;

    public AudioClip m_audioHit;
    public AudioClip m_audioDieBurn;
    public AudioClip m_audioGlassBreak;
    /// <summary>
    /// GetGlassBreakAudio picks from this list at random, so an empty list makes that call index
    /// out of range.
    /// </summary>
    public List<AudioClip> m_listOfGlassBreak;

    public GameObject m_objTrails;
    public GameObject m_objectSmokeParticle;
    public GameObject m_objectDustParticle;
    public GameObject m_objectDie;
    /// <summary>
    /// The platform the bottle last landed on during flight. isWithinBounds measures against it and
    /// returns false while it is null, which makes Land do nothing.
    /// </summary>
    public GameObject m_lastTouched;

    /// <summary>
    /// One parent per rarity, which SetWaterBottle indexes as 0 common, 1 rare and 2 special. Each
    /// child is one bottle look, and EnableItem leaves at most one child active.
    /// </summary>
    [Header("Parent Bottle Groups")]
    [SerializeField]
    GameObject[] m_BottleGroups;

    bool isFullFlip = false;
    bool m_isMasterFlip;

    public Rigidbody2D RigidBody2D {
        get{return m_RigidBody2D;}
    }

	/// <summary>
	/// These are switched together by setBottleCollidersOn: removeCollidersSequence turns them all
	/// off and Reset turns them back on.
	/// </summary>
	[SerializeField]
	BoxCollider2D[] m_bottleColliders;

	[Space]
    [SerializeField] BoxCollider2D m_BoxCollider2D;
    [SerializeField] Rigidbody2D m_RigidBody2D;

	[Header("Colliders")]
	/// <summary>
	/// Collider used for overlapping to check if it hit any valid things.
	/// </summary>
	[SerializeField] Collider2D m_colliderForOverlap;
	/// <summary>
	/// A one-slot buffer for OverlapCollider, so only the first overlapping collider is inspected
	/// and no array is allocated per frame.
	/// </summary>
	Collider2D[] m_checkHit = new Collider2D[1];
	[SerializeField] ContactFilter2D m_contactFilter;

	/// <summary>
	/// The active child picked by EnableItem. TurnOnShadow does nothing while it is null.
	/// </summary>
	[SerializeField] GameObject m_currentBottle;



    #region VOICE_MODE

    /// <summary>
    /// The holder is spun by VoiceMode_SpinBottle. Reset cancels its tweens and zeroes its
    /// rotation, except in Marker, BottleCap, CapLevel and Matrix modes.
    /// </summary>
    [Header("Voice Mode")]
    [SerializeField]
    Transform m_BottleHoldersTransform;
    [SerializeField]
    GameObject m_voiceCollidersParent;
    /// <summary>
    /// Name of the last object that produced a hit sound and dust. It is only overwritten and never
    /// cleared, so repeated hits on objects with the same name stay silent until something with
    /// another name is struck.
    /// </summary>
    string m_lastCollidedWith;

    /// <summary>
    /// Shows or hides the voice-mode colliders. Reset also sets them according to whether the
    /// current mode is Voice.
    /// </summary>
    public bool setVoiceCollidersVisible {
        set{m_voiceCollidersParent.SetActive(value);}
    }
    #endregion

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Limits the lava burn sound to once per attempt; Reset clears it.
    /// </summary>
    bool m_fellLavaOnce;

    /// <summary>
    /// Hides every rarity group, then shows the group matching p_WBRarity and the child at index
    /// p_WBCount. For example, ("rare", 2) shows the third child of group 1. An unrecognised rarity
    /// leaves all groups hidden and m_currentBottle unchanged.
    /// </summary>
    public void SetWaterBottle(string p_WBRarity, int p_WBCount){

        foreach (GameObject _go in m_BottleGroups)
            _go.SetActive(false);

        switch(p_WBRarity){
            case "common":
                EnableItem(0, p_WBCount);
                break;
            case "rare":
                EnableItem(1, p_WBCount);
                break;
            case "special":
                EnableItem(2, p_WBCount);
                break;
        }
    }

    void EnableItem(int _getIndex, int p_bottleNum){
        GameObject _go = m_BottleGroups[_getIndex];
        _go.SetActive(true);

        // Walks all children so the previous pick is hidden. If p_bottleNum is negative or too
        // large, every child ends up hidden and m_currentBottle keeps its old value.
        for (int i = 0; i < _go.transform.childCount; i++){
            if (i == p_bottleNum){
                _go.transform.GetChild(i).gameObject.SetActive(true);
                m_currentBottle = _go.transform.GetChild(i).gameObject;
            } else{
                _go.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    bool tableMode_isNotMoving{
        get{
            // True only while the angular velocity lies strictly between -0.5 and 0.5 degrees per
            // second, meaning the bottle has practically stopped turning.
            if (m_RigidBody2D.angularVelocity < 0.5f && m_RigidBody2D.angularVelocity > -0.5f){
                return true;
            } else {
                return false;
            }
        }
    }

    #region VOICE_MODE

    public void VoiceMode_SpinBottle(bool _isFast){
        // New requests are ignored while a spin is still running, so spins never stack.
        if (LeanTween.isTweening(m_BottleHoldersTransform.gameObject)){
            return;
        }
        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.throwBottle, 1f);
        LeanTween.cancel(m_BottleHoldersTransform.gameObject);
        // Starting from identity makes the 360° turn end where it began. Fast spins last 0.8 s and
        // normal ones 1.5 s.
        m_BottleHoldersTransform.rotation = Quaternion.identity;
        LeanTween.rotateAround(m_BottleHoldersTransform.gameObject, Vector3.forward, 360f, _isFast ? 0.8f : 1.5f).setEase(LeanTweenType.easeInOutQuart);
    }

    #endregion

    /// <summary>
    /// Flips the bottle with the given force.
    /// </summary>
    /// <param name="p_flipForce">P flip force.</param>
    public void AutoFlip ( Vector2 p_flipForce ) {

        // Flip runs first, so the state becomes 1, the body turns dynamic and old tweens stop
        // before the impulse is applied.
        this.Flip();

        // Velocities are cleared so the throw does not add to leftover motion. The integer
        // Random.Range gives a torque from 50 to 99, and gravity is fixed at 6.8 whatever
        // SetGravity set before.
        GetComponent<Rigidbody2D>().velocity      = Vector3.zero;
        GetComponent<Rigidbody2D>().angularVelocity = 0f;
        GetComponent<Rigidbody2D>().AddForce      ( p_flipForce );
        GetComponent<Rigidbody2D>().AddTorque     ( Random.Range( 50, 100 ) );
        GetComponent<Rigidbody2D>().angularDrag   = 0f;
        GetComponent<Rigidbody2D>().gravityScale  = 6.8f;

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.throwBottle, 1f);
    }

    public void AddAngularForce()
    {
        // Clearing the spin first means each call pushes from a standstill instead of adding to
        // the current rotation.
        GetComponent<Rigidbody2D>().angularVelocity = 0f;
        GetComponent<Rigidbody2D>().AddTorque(1000f);
    }

    void CheckTotalRotations ()
    {
    }

    void Update ()
    {
        // Trails show only while the bottle is rising. Marker and Table modes leave them as they
        // are.
        if ( GameScene.instance.GetMode() != (int)GameModes.Marker && GameScene.instance.GetMode() != (int)GameModes.Table ) {

            float velocityY = m_RigidBody2D.velocity.y;

            bool show = (velocityY > 0f);
      
            m_objTrails.gameObject.SetActive( show );
        }

        // Landing tests run only in state 2, after a valid touchdown. localEulerAngles.z lies in
        // 0–360, so "below 10 or above 350" means within 10° of upright: 355 passes and 15 fails.
        if ( isFlipped == 2 ) {
            if (GameScene.instance.GetMode() == (int)GameModes.CapLevel)
            {
                if (m_RigidBody2D.angularVelocity < 5f && m_RigidBody2D.angularVelocity > -5f)
                {
                    if (transform.localEulerAngles.z < 10f || transform.localEulerAngles.z > 350f)
                        Land();
                }
            }
            else if ( GameScene.instance.GetMode() == (int)GameModes.Marker ) {

                if ( m_RigidBody2D.angularVelocity < 5f && m_RigidBody2D.angularVelocity > -5f ) {

                    if ( transform.localEulerAngles.z < 10f || transform.localEulerAngles.z > 350f )
                        Land();

                    // In Marker mode, a bottle within 10° of upside down (170–190) counts as a
                    // reverse landing.
                    if ( transform.localEulerAngles.z < 190f ) {
                        if ( transform.localEulerAngles.z > 170f )
                            ReverseLand();
                    }
                }

            } else if ( GameScene.instance.GetMode() == (int)GameModes.City ) {

                // City mode checks only the angle, so the bottle can land while still spinning.
                if ( transform.localEulerAngles.z < 20f || transform.localEulerAngles.z > 340f )
                    Land();


            } else if ( GameScene.instance.GetMode() == (int)GameModes.Drone ) {

                if ( m_RigidBody2D.angularVelocity < 100f && m_RigidBody2D.angularVelocity > -100f ) {

                    if ( transform.localEulerAngles.z < 20f || transform.localEulerAngles.z > 340f )
                        Land();
                }
            } else if ( GameScene.instance.GetMode() == (int)GameModes.Table ) {

                if ( tableMode_isNotMoving ) {
                    // Vector3.Angle returns 0–180, so this measures tilt in either direction. Up
                    // to 0.5° lands, beyond 58.75° kills, and anything in between waits for the
                    // next frame. Setting state 3 stops further tests.
                    if (Vector3.Angle(transform.right, Vector3.right) <= 0.5f)
                        Land();
                    else if (Vector3.Angle(transform.right, Vector3.right) > 58.75f){
                        GameScene.instance.Die();
                        isFlipped = 3;
                    }
                }
                  

            } else if ( GameScene.instance.GetMode() == (int)GameModes.Matrix ) {

                if ( transform.localEulerAngles.z < 10f || transform.localEulerAngles.z > 350f )
                    Land();


            } else if ( GameScene.instance.GetMode() == (int)GameModes.Lava ) {

                if ( m_RigidBody2D.angularVelocity < 100f && m_RigidBody2D.angularVelocity > -100f ) {

                    if ( transform.localEulerAngles.z < 10f || transform.localEulerAngles.z > 350f )
                        Land();
                }

            } else if ( GameScene.instance.GetMode() == (int)GameModes.Endless || GameScene.instance.GetMode() == (int)GameModes.Stack ) {

                if ( m_RigidBody2D.angularVelocity < 60f && m_RigidBody2D.angularVelocity > -60f ) {
                    if ( transform.localEulerAngles.z < 20f || transform.localEulerAngles.z > 340f )
                        Land();
                }
            } else if (GameScene.instance.GetMode() == (int)GameModes.Trash){
                // Trash mode has no landing here: once the spin stops in state 2, the run ends.
                if (m_RigidBody2D.angularVelocity > -0.5f && m_RigidBody2D.angularVelocity < 0.5f){
                    isFlipped = 3;
                    GameScene.instance.Die();
                }
            } else {

                // The tests cascade and share the same 20° window, so any spin below 20 reaches
                // Land at every level. For example, level 50 with a spin of 15 fails the first two
                // tests and lands through the third.
                if ( GameScene.instance.GetLevel() > 40 && m_RigidBody2D.angularVelocity < 5f && m_RigidBody2D.angularVelocity > -5f ) {

                    if ( transform.localEulerAngles.z < 20f || transform.localEulerAngles.z > 340f )
                        Land();

                } else if ( GameScene.instance.GetLevel() > 7 && m_RigidBody2D.angularVelocity < 10f && m_RigidBody2D.angularVelocity > -10f ) {

                    if ( transform.localEulerAngles.z < 20f || transform.localEulerAngles.z > 340f )
                        Land();

                } else if ( m_RigidBody2D.angularVelocity < 20f && m_RigidBody2D.angularVelocity > -20f ) {
                    if ( transform.localEulerAngles.z < 20f || transform.localEulerAngles.z > 340f )
                        Land();
                }

                // In Level mode, a nearly stopped bottle tilted more than 35° from level dies.
                if ( ( GameScene.instance.GetMode() == (int)GameModes.Level || GameScene.instance.GetMode() == (int)GameModes.Trash ) && m_RigidBody2D.angularVelocity > -0.5f && m_RigidBody2D.angularVelocity < 0.5f && Vector3.Angle(transform.right, Vector3.right) > 35f){
                    isFlipped = 3;
                    GameScene.instance.Die();
                }
            }
        }

        if ( GameScene.instance.GetCurrentMode() == (int)GameModes.Stack || GameScene.instance.GetCurrentMode() == (int)GameModes.Voice ) {

            // Only an idle bottle (state 0) is checked. Touching a Die-tagged collider kills it
            // and makes the body dynamic so it falls.
            if ( isFlipped > 0 )
                return;

            if (m_colliderForOverlap.OverlapCollider(m_contactFilter, m_checkHit) > 0 ) {                

                if ( m_checkHit[0].gameObject.CompareTag("Die") ) {
                    GameScene.instance.Die();
                    m_RigidBody2D.isKinematic = false;
                }
            }
        } else if ( GameScene.instance.GetCurrentMode() == (int)GameModes.Lava) {

            // bottleDead stops this from firing every frame. The bottle then sinks 2 units and
            // smoke is placed at its sunken position.
            if ( !GameScene.instance.bottleDead && isNearLava() ) {
                GameScene.instance.Die();
                isFlipped = 3;
                LeanTween.moveLocalY( gameObject, transform.localPosition.y-2f, 0.5f );
                m_objectSmokeParticle.gameObject.SetActive( true );
                m_objectSmokeParticle.transform.localPosition = transform.localPosition - new Vector3(0f,2f,0f);
            }
        }
    }

    public bool isWithinBounds ()
    {
        if ( m_lastTouched == null )
            return false;

        // The box starts as a 1×1×1 cube at the bottle and grows to cover every BoxCollider2D on
        // the platform, so a bottle far to one side widens the extents. Example: a platform at x 0
        // spanning -3..3 with the bottle at x 10 gives a box of -3..10.5, extents 6.75 and a range
        // of -6.75..6.75, so x 10 fails.
        Bounds _bounds = new Bounds( transform.position, Vector3.one );
        
        BoxCollider2D[] _colliders = m_lastTouched.GetComponents<BoxCollider2D>();

        foreach ( BoxCollider2D _col in _colliders ) {
            _bounds.Encapsulate( _col.bounds );
        }
        
        // get the colliders extent(width, depth)
        float deltaX = _bounds.extents.x;
        float deltaY = _bounds.extents.y;

        // get the basePlane's center
        Vector3 _groundPosition = m_lastTouched.transform.position;
        // The x range is centred on the platform's pivot, not on the centre of the merged box.
        float midX = _groundPosition.x;
        float midY = _groundPosition.y;

        // calculate its min, max values.
        float minXBound = midX - _bounds.extents.x;
        float maxXBound = midX + _bounds.extents.x;
        float maxYBound = midY + _bounds.extents.y;

        // check the coordinate of x is between the min xBound, max xBound.
        if ( this.transform.position.x > minXBound )
            if ( this.transform.position.x < maxXBound ) {
                // Vertically, the bottle only needs to be above the platform's pivot.
                if ( this.transform.position.y > m_lastTouched.transform.position.y ) {
                    return true;
                }
            }
        return false;
    }

    public bool isNearLava(){
        float _bottleY = transform.position.y;

        // The top of the lava box is its centre plus half its height, and the bottle counts as
        // near when it is no more than 2 units above that top. Example: with centre -10 and half
        // height 1, the top is -9, so a bottle at -7.5 is near and one at -6.5 is not.
        float _lavaY = m_objectDie.transform.position.y + m_objectDie.GetComponent<BoxCollider2D>().bounds.extents.y;

        return (_lavaY + 2f) >= _bottleY;
    }

    public void TurnOnShadow(bool p_shadowStatus){
        if (m_currentBottle == null)
            return;

        // Requires a MeshRenderer on the current bottle.
        ShadowCastingMode _toggle = p_shadowStatus ? ShadowCastingMode.On : ShadowCastingMode.Off;
        m_currentBottle.GetComponent<MeshRenderer>().shadowCastingMode = _toggle;
    }

    public void Score()
    {
        GameScene.instance.Score(1);
        // Reset has to run before the Kick repositioning, because it cancels every tween on the
        // bottle and would otherwise stop the move.
        Instance.Reset();

        if (ZSingleton<GameModesController>.Instance.m_currentMode == (int)GameModes.Kick){
            Transform _platform = ((GameMode_Throwy)ZSingleton<GameModesController>.Instance.GetCurrentMode).m_platformObject;
            Vector3 _setPosition = _platform.position;
            _setPosition.y += 2.85f; // offset it from the middle of the platform.

            // The bottle jumps to the platform height at once and the tween then carries it along
            // x and z. For example, a platform at y 1 puts the bottle at y 3.85.
            transform.position = new Vector3(transform.position.x, _setPosition.y, transform.position.z);
            // move it to that position.
            LeanTween.move(gameObject, _setPosition, 0.5f).setEase(LeanTweenType.easeOutSine);
        }
    }

    public void ReverseLand ()
    {
        // Nothing is scored once the results screen is showing.
        if ( GameScene.instance.m_eState == GAME_STATE.RESULTS )
            return;

        // Score resets the bottle (kinematic, state 0) and cancels its tweens, so the 180° turn is
        // started afterwards to keep it from being cancelled.
        Score();

        m_RigidBody2D.angularVelocity = 0;
        m_RigidBody2D.velocity = Vector2.zero;

        LeanTween.rotateLocal( gameObject, new Vector3(0,0,180f), 0.2f );
    }

    public void Land ()
    {
        if ( GameScene.instance.m_eState == GAME_STATE.RESULTS )
            return;

        // A touchdown outside the last platform's area is ignored; the bottle keeps moving and
        // Update retries each frame.
        if ( !isWithinBounds() )
            return;

        ZSingleton<ZAudioMgr>.Instance.StopSFX(m_audioHit);

        if (GameScene.instance.GetCurrentMode() == (int)GameModes.Fidget){

            FidgetSpinnerPlatform _spinner = ((GameMode_Fidget)ZSingleton<GameModesController>.Instance.m_gameModes[(int)GameModes.Fidget]).m_fidgetController;
            GameObject _targetPlatform = _spinner.targetPlatform;

            // Parenting to the target platform makes the bottle follow it from now on, and the
            // spinner is told by name which platform was hit.
            transform.SetParent(_targetPlatform.transform);
            _spinner.BottleLanded(_targetPlatform.name);
            
        }

        // Same order as ReverseLand: score and reset first, then straighten to upright.
        Score();

        m_RigidBody2D.angularVelocity = 0;
        m_RigidBody2D.velocity = Vector2.zero;

        LeanTween.rotateLocal(gameObject, Vector3.zero, 0.2f );
    }

    public void Flip(bool _LavaModeToRight=false)
    {
        // State 1 makes OnCollisionEnter2D look for a platform to land on.
        isFlipped = 1;

        m_RigidBody2D.isKinematic = false;
        // The main box collider ignores contacts for the first 0.2 s of flight.
        m_BoxCollider2D.enabled = false;
        LeanTween.delayedCall(0.2f, EnableColliders);

        // Stops the idle scale pulse from Reset. Scale is then forced back to 1 in case the pulse
        // stopped partway.
        LeanTween.cancel(gameObject);

        this.transform.localScale = Vector3.one;

        if ( GameScene.instance.GetMode() == (int)GameModes.Stack ) {
            GameScene.instance.m_targetPlatform.tag = "Untagged";
        } else if ( GameScene.instance.GetMode() == (int)GameModes.Lava ) {
            // Spin time is distance divided by 27.5, so a target 55 units away gives one full turn
            // in 2 s. Throws to the right spin the other way.
            float _timeToTarget = (Vector2.Distance(transform.position, GameScene.instance.m_targetPlatform.transform.position)/27.5f);

            LeanTween.rotateAround(gameObject, Vector3.back, 360f * (_LavaModeToRight ? -1f : 1f), _timeToTarget).setEase(LeanTweenType.easeInOutSine);

        }
    }

    void EnableColliders(){
        m_BoxCollider2D.enabled=true;
    }
    
    void doBottleTween(){
        this.transform.localScale = new Vector3(1f, 1f, 1f);
        // Pulses to 1.25× scale and back in 0.1 s legs.
        LeanTween.scale(gameObject, this.transform.localScale + new Vector3(0.25f, 0.25f, 0.25f), 0.1f).setLoopPingPong().setLoopCount( 2 );
    }

    bool setBottleCollidersOn{
        set{
            foreach (BoxCollider2D _collider in m_bottleColliders)
                _collider.enabled = value;
        }
    }

    public void Reset ()
    {
        // Colliders are switched back on first, because removeCollidersSequence may have turned
        // them off.
        setBottleCollidersOn = true;

        LeanTween.cancel(gameObject);
        LeanTween.cancel(m_BottleHoldersTransform.gameObject);
        if (GameScene.instance.GetMode() != (int)GameModes.Marker && GameScene.instance.GetMode() != (int)GameModes.BottleCap && GameScene.instance.GetMode() != (int)GameModes.CapLevel
            && GameScene.instance.GetMode() != (int)GameModes.Matrix)
        {
            m_BottleHoldersTransform.transform.localEulerAngles = Vector3.zero;
        }

        // Stopping by name matches the string-started coroutine in OnCollisionEnter2D, so a
        // pending collider shutdown cannot reach the new attempt.
        StopCoroutine("removeCollidersSequence");

        m_RigidBody2D.centerOfMass = new Vector2(0f,-0.5f);

        m_fellLavaOnce = false;
        
        GameScene.instance.MoveCamera(transform.position);

        ZSingleton<ZAudioMgr>.Instance.StopSFX(m_audioDieBurn);

        m_objectSmokeParticle.gameObject.SetActive( false );
        m_objectDustParticle.gameObject.SetActive( false );

        isFlipped = 0;

        // Kinematic with zero velocity holds the bottle still until Flip makes it dynamic again.
        m_RigidBody2D.isKinematic = true;
        m_RigidBody2D.velocity = Vector2.zero;
        m_RigidBody2D.angularVelocity = 0;
        m_RigidBody2D.constraints = RigidbodyConstraints2D.None;

        isFullFlip = false;

        m_voiceCollidersParent.SetActive(GameScene.instance.GetCurrentMode() == (int)GameModes.Voice);

        // Stack slides the bottle to x 4.1 before pulsing, Fidget and Target get no pulse, and
        // every other mode pulses in place.
        switch ( GameScene.instance.GetCurrentMode() ) {
            case (int)GameModes.Stack:
                LeanTween.moveX( gameObject, 4.1f, 0.75f ).setEase(LeanTweenType.easeOutExpo);
                doBottleTween();
                break;
            case (int)GameModes.Fidget:
            case (int)GameModes.Target:
                break;
            default:
                doBottleTween ();
                break;
        }

    }

    public void SetGravity(float gravityValue){
        m_RigidBody2D.gravityScale = gravityValue;
        // Angular drag is 1 only when gravity is exactly 8 and 0.4 otherwise; for example, 6.8
        // gives 0.4.
        m_RigidBody2D.angularDrag = (gravityValue == 8) ? 1f : 0.4f;
    }

    public void SetAngularDrag(float value)
    {
        m_RigidBody2D.angularDrag = value;
    }

    public AudioClip GetGlassBreakAudio ()
    {
        // The integer overload excludes the upper bound, so every index from 0 to Count-1 can be
        // picked.
        int rint = UnityEngine.Random.Range ( 0, m_listOfGlassBreak.Count );

        return m_listOfGlassBreak[rint];
    }

    /// <summary>
    /// For VoiceMode mainly, sometimes, the mode glitches, that makes the bottle colliders hits the ground again.
    /// </summary>
    /// <returns>The colliders sequence.</returns>
    IEnumerator removeCollidersSequence()
    {
        // After 0.3 s every bottle collider is turned off. The coroutine is started by a lava hit
        // in Inferno mode and stopped by name in Reset.
        yield return new WaitForSeconds(0.3f);
        setBottleCollidersOn = false;
    }

    void OnCollisionEnter2D ( Collision2D coll )
    {

        // In Voice mode, contacts are ignored entirely while the bottle is alive.
        if(GameScene.instance.GetCurrentMode() == (int)GameModes.Voice && !GameScene.instance.bottleDead){
            return;
        }
        // Any contact cancels the bottle's own tweens, including a Lava spin or the idle pulse.
        LeanTween.cancel(gameObject);

        // The hit sound and dust fire only for non-Die objects whose name differs from the last
        // one hit.
        if ( coll.gameObject.tag != "Die" && m_lastCollidedWith != coll.gameObject.name ){
            playHitSound();
        
            m_lastCollidedWith = coll.gameObject.name;
            // Stopping before Play restarts the burst at the new contact point.
            m_objectDustParticle.GetComponent<ParticleSystem>().Stop();
            m_objectDustParticle.gameObject.SetActive( true );

            if (coll.contacts.Length > 0){
                Vector2 _collisionPosition = coll.contacts[0].point;
                m_objectDustParticle.transform.localPosition = new Vector3(_collisionPosition.x, _collisionPosition.y, transform.localPosition.z);
            }

            m_objectDustParticle.GetComponent<ParticleSystem>().Play();
        }
        


        // In Lava mode after touchdown, touching a platform whose number differs from the current
        // score is fatal.
        if ( isFlipped == 2 && coll.gameObject.GetComponent<PlatformObject>() && GameScene.instance.GetCurrentMode() == (int)GameModes.Lava && coll.gameObject.GetComponent<PlatformObject>().currentNumber != GameScene.instance.GetScore ) {
            GameScene.instance.Die();
            isFlipped = 3;
        }

        if ( coll.gameObject.tag == "Die" ) {

            // A relativeVelocity.y above 10 counts as a hard hit and replays the hit sound, except
            // in Marker mode.
            float _bottleSpeed = coll.relativeVelocity.y;

            // Tower mode awards the hit achievement for a Die object on the Casino layer, unless
            // the bottle is already dead.
            if (GameScene.instance.GetCurrentMode() == (int)GameModes.Tower && isFlipped != 3 && coll.gameObject.layer == LayerMask.NameToLayer("Casino")) {
                GameScene.instance.CheckHitAchievement();
            }

            if (GameScene.instance.GetMode() != (int)GameModes.Marker && _bottleSpeed > 10.0f)
            {
                ZSingleton<ZAudioMgr>.Instance.StopSFX(m_audioHit);
                playHitSound();
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioHit);
                
            }

            GameScene.instance.Die();
            isFlipped = 3;
        }

        if ( coll.gameObject.tag == "Lava" ) {
             
            if (!GameScene.instance.bottleDead){
                GameScene.instance.Die ();
                isFlipped = 3;

                if (GameScene.instance.GetMode() == (int)GameModes.Inferno){
                    // Inferno starts removeCollidersSequence, so the bottle loses its colliders
                    // 0.3 s later.
                    StartCoroutine("removeCollidersSequence");
                }
            }


            if (!m_fellLavaOnce){
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioDieBurn);
                m_fellLavaOnce = true;
            }

            // Every lava contact sinks the bottle 2 units and moves the smoke there, even after
            // death.
            LeanTween.moveLocalY(gameObject, transform.localPosition.y-2f, 0.5f );
            m_objectSmokeParticle.gameObject.SetActive( true );
            m_objectSmokeParticle.transform.localPosition = transform.localPosition - new Vector3(0f,2f,0f);

        } else {

            if ( isFlipped == 1 ) { // is flying ...
                if ( coll.gameObject.GetComponent<PlatformObject>() ) {

                    // Only a platform numbered above the current level is a valid landing. The
                    // bottle then enters state 2 and, below level 1000, loses half its speed and
                    // spin, so the spin limits in Update are reached sooner. Lower or equal
                    // numbers end the run.
                    if ( coll.gameObject.GetComponent<PlatformObject>().currentNumber > GameScene.instance.GetLevel() ) {

                        // A moving platform's tweens are cancelled so it stops under the bottle.
                        if ( coll.gameObject.GetComponent<PlatformObject>().isMoving != MOVESTATES.STATIC ) {
                            LeanTween.cancel( coll.gameObject );
                        }

                        m_lastTouched = coll.gameObject;
                        isFlipped = 2;

                        if ( GameScene.instance.GetLevel() < 1000 ) {
                            m_RigidBody2D.angularVelocity /= 2f;
                            m_RigidBody2D.velocity /=2f;
                        }

                        if ( GameScene.instance.GetCurrentMode() == (int)GameModes.Kick) {
                            GameMode_Throwy _throwyMode = (GameMode_Throwy)ZSingleton<GameModesController>.Instance.GetCurrentMode;

                            if (!_throwyMode.m_isPlatformHit)
                                _throwyMode.m_isPlatformHit = true;
                        }
                    } else {

                        GameScene.instance.Die ();
                    }
                } else if ( coll.gameObject.tag == "Safe") {
                    isFlipped = 2;
                }
            }
        }

        if ( GameScene.instance.GetCurrentMode() == (int)GameModes.Lava || GameScene.instance.GetCurrentMode() == (int)GameModes.Fidget || ZSingleton<GameModesController>.Instance.m_currentMode == (int)GameModes.Kick ) {
            if (!GameScene.instance.bottleDead){

                if(ZSingleton<GameModesController>.Instance.m_currentMode == (int)GameModes.Kick){
                    // Kick mode accepts anything within 80° of upright (z below 100 or above 260).
                    // The bottle snaps to 0 in 0.08 s and then scores, and the body is made static
                    // so it stays put.
                    if (transform.localEulerAngles.z < 100f || transform.localEulerAngles.z > 260f){

                        LeanTween.rotateZ(gameObject, 0f, 0.08f).setEase(LeanTweenType.easeOutCubic).setOnComplete(Score);
                        m_RigidBody2D.bodyType = RigidbodyType2D.Static;

                    }
                } else {

                    // Within 60° of upright, Lava and Fidget straighten the bottle at once and
                    // leave a spin of 5. That is inside the Lava (100) and default (20) limits in
                    // Update, so Land can run on the next frame.
                    if ( transform.localEulerAngles.z < 60f || transform.localEulerAngles.z > 300f ) {
                        transform.localEulerAngles = Vector3.zero;
                        m_RigidBody2D.angularVelocity = 5f;
                    }
                }
            }
                
        }

        // DieGround plays the hit sound even when the earlier check has already done so.
        if ( coll.gameObject.name == "DieGround" ) {
            playHitSound ();
        }
    }

    void OnTriggerEnter2D( Collider2D coll){

        switch (coll.gameObject.tag){
            // A coin is hidden on touch and the coin effect is shown at the bottle; collecting it
            // clears the bonus-coin flag.
            case("Coin"):{
                coll.gameObject.SetActive(false);
                ZSingleton<SingleCoinGroup>.Instance.ShowCoin(transform.position);
                if (GameScene.instance.m_currentlyHasBonusCoin){
                    GameScene.instance.m_currentlyHasBonusCoin = false;
                }
                
            } break;
            case("Safe"):{
                // In Voice mode, a Safe trigger must carry a VoicePipeObj, which does the scoring.
                if (GameScene.instance.GetCurrentMode() == (int)GameModes.Voice){
                    coll.GetComponent<VoicePipeObj>().scoreFunction();
                }
            }break;
        }
    }

    void playHitSound()
    {
        // Table mode has its own hit clip.
        if (GameScene.instance.GetMode() == (int)GameModes.Table)
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.tableHit, 1f);
        }
        else
        {
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioHit);
        }
    }

    #region VOICE_MODE

    public void voiceMode_StopTweens(){
        LeanTween.cancel(m_BottleHoldersTransform.gameObject);
        LeanTween.cancel(gameObject);

        // The holder's current angle is moved onto the bottle and the holder is zeroed, so the
        // bottle itself takes over the angle the spin had reached.
        Vector3 _holderAngles = m_BottleHoldersTransform.transform.eulerAngles;
        m_BottleHoldersTransform.transform.eulerAngles = Vector3.zero;
        transform.eulerAngles = _holderAngles;
    }

    #endregion


    void GroundedRoutine()
    {
        // Below 2 this only logs; 2 or more ends the run.
        if ( isGrounded < 2 )
            Debug.Log ( "Score" );
        else
            GameScene.instance.Die();
    }
}
