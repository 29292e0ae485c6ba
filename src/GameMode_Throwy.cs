/*
 * Runs the throwing mode. The bottle rides a hinge at the end of an arm; the player holds to pull
 * the arm back and releases to swing it, launching the bottle at a platform that bobs at a random
 * spot. GameMechanicsSequence is a loop that owns input and the throw, and after each throw it
 * waits for m_isBottleThrowInit to be cleared by returnToHandSequence or Gamescene_SimulateFlip.
 * Until the throw, LateUpdate keeps the hinge level so the bottle stays upright while the arm
 * tilts. Falling below y -22 kills the bottle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameMode_Throwy : GameMode {
    [Space][Header("Level Objects")]
    float m_normalFlipTriggerScale;
    public Transform m_platformObject;

    [Header("Arm")] 
    [SerializeField] Transform m_armTransform;
    public Transform m_armHingeTransform;
    [SerializeField] BoxCollider2D m_armHingeCollider;
    [HideInInspector] public bool m_isBottleThrown;
    [HideInInspector] public bool m_isBottleFlipping;
    /// <summary>
    /// Set when the arm is released. Cleared by returnToHandSequence or Gamescene_SimulateFlip so
    /// the throw loop can start its next round.
    /// </summary>
    [HideInInspector] public bool m_isBottleThrowInit;
    [HideInInspector] public float m_currentPower = 0;
    [HideInInspector] public Vector3 m_normalBottlePos;

    /// <summary>
    /// While false, Gamescene_Update keeps the platform bobbing.
    /// </summary>
    [HideInInspector] public bool m_isPlatformHit;
    float m_normalPlatformYpos;
    bool m_isInit;


    /// <summary>
    /// Parents the bottle to the hinge as a kinematic body so physics leaves it in the hand. Also
    /// points GameScene's target platform at the floating platform.
    /// </summary>
    void PlaceBottleToHand() {
        WaterBottle m_getWaterbottle = WaterBottle.Instance;
        m_getWaterbottle.transform.SetParent(m_armHingeTransform);
        m_getWaterbottle.RigidBody2D.bodyType = RigidbodyType2D.Kinematic;
        m_getWaterbottle.transform.localEulerAngles = Vector3.zero;
        m_getWaterbottle.transform.localPosition = new Vector3(2.9f,3f,0);
        GameScene.instance.m_targetPlatform = m_platformObject.gameObject;
    }

    public override void Gamescene_SetupLevel(){
        var m_getGameScene = GameScene.instance;
        // Stops a pending return-to-hand and restarts the throw loop so only one copy runs.
        StopCoroutine("returnToHandSequence");
        StopCoroutine("GameMechanicsSequence");
        StartCoroutine("GameMechanicsSequence");

        m_armTransform.eulerAngles = Vector3.zero;
        m_armHingeTransform.eulerAngles = Vector3.zero;

        m_getGameScene.m_objectFloorObject.SetActive(false);
        m_getGameScene.currentScore = 0;
        m_getGameScene.currentLevel  = 0;
        PlaceBottleToHand();
        SetPlatformPos();
        if(!m_isInit){
            GameScene.instance.m_newTutorialPanels[2].SetActive(true);
            // A mode-select preview does not count: the panel shows again at the first play.
            m_isInit = m_getGameScene.m_eState != GAME_STATE.MODE_SELECT;
        }
        base.Gamescene_SetupLevel();
    }


    void SetPlatformPos() {
        m_isPlatformHit = false;
        m_platformObject.position = new Vector3(13,6,-7.4f) + (Vector3)Random.insideUnitCircle * 7.75f;

        int _getRand = Random.Range(0,100);
        var xPos = Random.Range(1.5f,5.2f);
        var yPos = Random.Range(1.5f,9.2f);

        // Rolls of 93 to 99 (7 of 100) use offsets between 0 and 1, placing the platform close to
        // the chosen base point.
        if(Random.Range(0,100)  > 92){
            xPos = Random.Range(1f,0f);
            yPos = Random.Range(1f,0f);
        }

        // Each quarter of the roll picks a base point and an offset direction. For example, roll
        // 30 with x 3 and y 5 gives (17 - 3, -7 + 5) = (14, -2).
        if(_getRand > 75) {
            m_platformObject.position = new Vector3(10,9,-7.4f) + new Vector3(xPos,-yPos);

        }else if(_getRand > 50) {
            m_platformObject.position = new Vector3(17,13,-7.4f) + new Vector3(-xPos,-yPos);
        
        }else if(_getRand > 25) {
            m_platformObject.position = new Vector3(17,-7,-7.4f) + new Vector3(-xPos,yPos);

        }else {
            m_platformObject.position = new Vector3(5.5f,-7,-7.4f) + new Vector3(xPos,yPos);

        }

        // x is clamped to 0..15, and the resulting y is stored as the centre of the bob.
        m_platformObject.position = new Vector3(Mathf.Clamp(m_platformObject.position.x , 0 , 15),m_platformObject.position.y,m_platformObject.position.z);
        m_normalPlatformYpos = m_platformObject.position.y;
        UpdatePlatform();
    }



    void normalizeHingeArm() {
        if(m_isBottleThrown){ return; }
        // The direction vector is always (0, 0, 1), so Atan2(0, 0) gives 0. Until the throw, the
        // hinge's world rotation is therefore reset to zero each LateUpdate, however the arm
        // turns.
        var _getDirection = m_armHingeTransform.localPosition + new Vector3(0,0,1);
        var _getDirectionVector = _getDirection - m_armHingeTransform.localPosition;
        var _getRotate = Mathf.Atan2(_getDirectionVector.y,_getDirectionVector.x) * Mathf.Rad2Deg;
        
        m_armHingeTransform.rotation = Quaternion.AngleAxis(_getRotate,Vector3.forward);
    }

    void LateUpdate() {
        if(GameScene.instance.bottleDead) { return; }
        normalizeHingeArm();
    }

    void UpdatePlatform() {
        var _getPlatformPos = m_platformObject.position;
            // Bobs ±0.45 around the stored y; a sine at 1.25 rad/s repeats about every 5 s.
            _getPlatformPos.y = m_normalPlatformYpos + Mathf.Sin(Time.time * 1.25f) * 0.45f;
        m_platformObject.position = _getPlatformPos;
    }

    public override void Gamescene_Update() {
        if(!m_isPlatformHit) { UpdatePlatform(); }
        if(GameScene.instance.bottleDead) { return; }

        // The hinge collider is on only after a throw and while the bottle is falling; it stays
        // off while the bottle rises.
        m_armHingeCollider.enabled = m_isBottleThrown && WaterBottle.Instance.RigidBody2D.velocity.y <0;

        if(WaterBottle.Instance.transform.position.y < -22){
            GameScene.instance.Die();
        }
        base.Gamescene_Update();
    }

    public override void Gamescene_Score(int _score) {
        StartCoroutine("returnToHandSequence");
    }


    /// <summary>
    /// After a score, waits 1 s and moves the platform. If no loop is waiting it starts the throw
    /// loop; otherwise it clears m_isBottleThrowInit to release the waiting loop. Then it puts the
    /// bottle back in hand.
    /// </summary>
    IEnumerator returnToHandSequence() {
        yield return new WaitForSeconds(1);
        SetPlatformPos();
       if(!m_isBottleThrowInit){
            StartCoroutine("GameMechanicsSequence");
        }else{
            m_isBottleThrowInit = false;
        }

        PlaceBottleToHand();
    }



    public override void Gamescene_Die() {
        StopCoroutine("GameMechanicsSequence");
        // Turns the hinge collider off along with the throw loop when the bottle dies.
        m_armHingeCollider.enabled = false;
        base.Gamescene_Die();
    }

    public override void Gamescene_SimulateFlip() {
        m_isBottleThrowInit = false;
        StopCoroutine("GameMechanicsSequence");
        m_armTransform.eulerAngles = Vector3.zero;
        m_armHingeTransform.eulerAngles = Vector3.zero;
        WaterBottle m_getWaterbottle = WaterBottle.Instance;
        // Drops the bottle from 10 above the platform, at rest and upright. Clearing
        // m_isBottleThrowInit makes a later return-to-hand start the loop again.
        WaterBottle.Instance.transform.SetParent(transform);
        WaterBottle.Instance.Flip(false);
        m_getWaterbottle.transform.position = m_platformObject.position + new Vector3(0,10,0);
        m_getWaterbottle.RigidBody2D.velocity = Vector2.zero;
        m_getWaterbottle.RigidBody2D.angularVelocity = 0;
        m_getWaterbottle.transform.rotation = Quaternion.identity;
        base.Gamescene_SimulateFlip();
    }

    public override void Gamescene_Unloadlevel(){
        StopCoroutine("returnToHandSequence");
        StopCoroutine("GameMechanicsSequence");
        WaterBottle m_getWaterbottle = WaterBottle.Instance;
        m_getWaterbottle.transform.SetParent(  null);
        m_getWaterbottle.RigidBody2D.bodyType = RigidbodyType2D.Kinematic;
        // Restores the floor's position and its child collider, which this mode's setup had
        // hidden.
        GameScene.instance.m_objectFloorObject.transform.position =new Vector3(0,-13.91f,0);
        
        GameScene.instance.m_objectFloorObject.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        
        base.Gamescene_Unloadlevel();
    }

    public override void GameScene_UpdateCamera(){
        Camera.main.transform.localPosition = new Vector3(1 , 9 ,-38);
        Camera.main.transform.eulerAngles = new Vector3(10,10 ,0);
        base.GameScene_UpdateCamera();
    }


    public override PreviewCamSettings GameScene_SetupPreviewCamera() {
        return new PreviewCamSettings(new Vector3(-6.07f,-9.6f,-38),21.3f);
    }


    


    IEnumerator GameMechanicsSequence() {
        float _downAngleMax = -30;
        float _currentTime = 0;
        float _setChargeSpeed = 0;

        m_isBottleFlipping = false;

        yield return new WaitForSeconds(0.2f);
        while(true) {
            m_isBottleThrown = false;
            // Waits for a fresh press that is not over a UI element.
            yield return new WaitUntil(delegate {return Input.GetMouseButtonDown(0) && !GameScene.instance.IsPointerOverUIObject; });
           
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.throwBottle,1);
            GameScene.instance.startInteractionFunction();
            GameScene.instance.m_RewardsButtonRect.gameObject.SetActive(false);

            // Charge speed grows with score and is clamped: 18.75 °/s at score 0, 24.375 at 50, 30
            // from 100 up.
            _setChargeSpeed = Mathf.Lerp(18.75f,30,Mathf.Clamp(GameScene.instance.currentScore/100f,0,1));

            // Turns the arm toward -30° while held. Unity reports that angle as eulerAngles.z 330,
            // so the loop ends on release or when z reaches 330, which RotateTowards lands on
            // exactly.
            while(Input.GetMouseButton(0) && Mathf.Abs(_downAngleMax) != 360-m_armTransform.eulerAngles.z){
                
                m_armTransform.rotation = Quaternion.RotateTowards(m_armTransform.rotation,Quaternion.Euler(0,0,_downAngleMax),Time.deltaTime * _setChargeSpeed);
                yield return new WaitForEndOfFrame();
            }


            m_isBottleThrowInit = true; 
            GameScene.instance.m_newTutorialPanels[2].SetActive(false);
            // Power is how far back the arm went: z 340 (-20°) gives 20, and a full charge gives
            // 30.
            float _setPower = 360-m_armTransform.eulerAngles.z;

            while(m_armTransform.eulerAngles.z != 0){

                // Snaps the arm back to 0 at power × 50 °/s, e.g. 1000 °/s for power 20.
                m_armTransform.rotation = Quaternion.RotateTowards(m_armTransform.rotation, Quaternion.identity,Time.deltaTime * _setPower * 50);
                yield return new WaitForEndOfFrame();
            }

            WaterBottle m_getWaterbottle = WaterBottle.Instance;
            WaterBottle.Instance.Flip(false);
            // Throws with power above 15.5 play the fast sound.
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(_setPower  > 15.5f?AudioClips.fastJump:AudioClips.throwyAngle,1);
            m_getWaterbottle.transform.SetParent( transform);
            m_getWaterbottle.transform.eulerAngles = Vector3.zero;
            // Moves the bottle from the hinge onto this object and makes it dynamic so the forces
            // below apply.
            m_getWaterbottle.RigidBody2D.bodyType = RigidbodyType2D.Dynamic;

            // Launch force scales with power: power 20 gives (1600, 6800), plus a fixed torque of
            // 1300 for the spin.
            m_getWaterbottle.RigidBody2D.AddForce(new Vector2(_setPower * 80, _setPower * 340));
            m_getWaterbottle.RigidBody2D.AddTorque(1300);
            m_isBottleThrown = true;

            _currentTime = 0;
            // Follow-through: over 0.1 s the arm swings to 0.7 × power degrees and the hinge to
            // power degrees. Both then ease back to zero over 0.5 s.
            while(_currentTime != 1){
                _currentTime = Mathf.MoveTowards(_currentTime,1,Time.deltaTime * 10);

                m_armTransform.rotation = Quaternion.Slerp(m_armTransform.rotation,Quaternion.Euler(0,0,_setPower * 0.7f),_currentTime);
                m_armHingeTransform.localRotation = Quaternion.Slerp(m_armHingeTransform.localRotation,Quaternion.Euler(0,0,_setPower),_currentTime);
                yield return new WaitForEndOfFrame();
            }
   

            _currentTime = 0;
            while(_currentTime != 1){
                _currentTime = Mathf.MoveTowards(_currentTime,1,Time.deltaTime * 2);
                m_armTransform.rotation = Quaternion.Slerp(m_armTransform.rotation,Quaternion.identity,_currentTime);
                m_armHingeTransform.localRotation = Quaternion.Slerp(m_armHingeTransform.localRotation,Quaternion.identity,_currentTime);
                yield return new WaitForEndOfFrame();
            }

            // Parks the loop until m_isBottleThrowInit is cleared, so a new throw cannot begin
            // before the bottle is back in hand.
            yield return new WaitUntil(delegate {return !m_isBottleThrowInit; });
           
        }
    }

}
