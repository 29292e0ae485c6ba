/*
 * Runs the 3D bottle's physics and flip state. NormalizeBottle parks the bottle upright, kinematic
 * and in state 0. FlipInit makes it dynamic and sets state 1. A first collision in state 1 damps
 * its velocities and sets state 2. LateUpdate then scores once the bottle is calm, upright, inside
 * the last touched platform's area and over an "Overlapping" collider. Each Update probes the
 * floor into m_hitColliders, which Bottle3DTriggerChecker also reads. Touching a "Die"-tagged
 * object, or an object whose parent shares the current platform's name, ends the game.
 */
using UnityEngine;

public class Bottle3Dobject : MonoBehaviour {
    [SerializeField]
    private GameMode_3D m_GameModeParent;
    [Space]
    [SerializeField]
    private GameObject m_TrailRenderer;
    [SerializeField]
    public Rigidbody m_rigidBody;
    public Rigidbody rigidBody
    {
        get
        {
            return m_rigidBody;
        }
    }
    [SerializeField]
    private BoxCollider m_BoxCollider;
    [SerializeField]
    private BoxCollider m_failTrigger;
    [SerializeField]
    private Collider m_floorChecker;
    [HideInInspector]
    public int m_isFlipped = 0; //0 = not flipped, 1 = start flipped, 2 = end flipped, 3 = failed
    /// <summary>
    /// The inspector drag values are cached once, because Update overwrites drag during the descent
    /// and NormalizeBottle puts these values back.
    /// </summary>
    private float m_normalAngularDrag;
    private float m_normalDrag;
    private bool m_isInit;
    [HideInInspector]
    public Collider[] m_hitColliders;
    /// <summary>
    /// Throttle the hit sound: after the first collision it plays again only once the bottle is
    /// more than 2 units from the last recorded spot.
    /// </summary>
    private bool m_lastHitInit;
    private Vector3 m_lastHitPos;
    public void reinitCollider()
    {
        m_BoxCollider.enabled = true;
    }


    public void NormalizeBottle()
    {
        // Runs only on the first call, so the cached drag values are the original ones and not the
        // lowered falling values. The centre of mass is set once in local space.
        if (!m_isInit)
        {
            m_normalAngularDrag = m_rigidBody.angularDrag;
            m_normalDrag = m_rigidBody.drag;
            m_rigidBody.centerOfMass = new Vector3(0, 0.5f, 0);
            m_isInit = true;
        }
        m_failTrigger.enabled = true;

        m_rigidBody.angularDrag = m_normalAngularDrag;
        m_rigidBody.drag = m_normalDrag;
        // Kinematic keeps the bottle exactly where the mode placed it until FlipInit hands it back
        // to physics.
        m_rigidBody.isKinematic = true;
        transform.eulerAngles = Vector3.zero;
        m_BoxCollider.enabled = true;
        m_TrailRenderer.SetActive(false);
        m_isFlipped = 0;
        m_lastHitPos = transform.position;
        // The next collision then counts as the first one, so it always plays the hit sound.
        m_lastHitInit = false;
    }

    public void BottleSimulateFlip()
    {
        m_failTrigger.enabled = false;
    }

    bool isStandingInPlatform
    {
        get {
            return m_hitColliders.Length > 0;
        }
    }

    void Update()
    {
        if (GameScene.instance.bottleDead)
            return;
        
        // The floor is probed only when the bottle's local x axis is within 20 degrees of world x.
        // Otherwise the result is emptied, so a tilted bottle never counts as standing.
        if (Vector3.Angle(transform.right, Vector3.right) < 20)
        {
            // The box sits a fixed distance below the floor checker, is sized by that collider's
            // bounds extents, turns with the bottle and hits only the "Overlapping" layer.
            m_hitColliders = Physics.OverlapBox((m_floorChecker.transform.position) + new Vector3(0, -0.5843463f, 0), m_floorChecker.bounds.extents, transform.rotation, 1 << LayerMask.NameToLayer("Overlapping"));
        }
        else
        {
            m_hitColliders = new Collider[0];
        }
        // While airborne, the trail shows only as the bottle rises. Once it falls, linear drag is
        // removed and angular drag is raised to 1.35, which brakes the spin.
        if (m_isFlipped > 0)
        {
            m_TrailRenderer.SetActive(m_rigidBody.velocity.y > 0);
            if (m_rigidBody.velocity.y < 0)
            {
                m_rigidBody.drag = 0;
                m_rigidBody.angularDrag = 1.35f;
            }
        }
        checkForBonusCoin();
    }

    void LateUpdate()
    {
        if (GameScene.instance.bottleDead)
            return;
        // Runs after this frame's Update, so the standing test uses the m_hitColliders that were
        // just sampled.
        checkIfBottleIsStanding();
    }

    void checkForBonusCoin()
    {
        // The coin counts once: hiding it makes activeInHierarchy false, and later frames skip the
        // test.
        if (GameScene.instance.m_objectCoin.activeInHierarchy)
        {
            if(Vector3.Distance(transform.position, GameScene.instance.m_objectCoin.transform.position) < 2.5f)
            {
                GameScene.instance.m_objectCoin.SetActive(false);
                GameScene.instance.AddCoins(1, true);
                ZSingleton<SingleCoinGroup>.Instance.ShowCoin(transform.position);
                if (GameScene.instance.m_currentlyHasBonusCoin)
                    GameScene.instance.m_currentlyHasBonusCoin = false;
            }
        }
    }

    public void FlipInit()
    {
        m_isFlipped = 1;
        m_rigidBody.isKinematic = false;
        m_BoxCollider.enabled = false;
        // For half a second the box collider takes no part in collisions, so it cannot trigger the
        // state-1 landing branch.
        LeanTween.delayedCall(0.5f, () =>
        {
            m_BoxCollider.enabled = true;
        });
        m_TrailRenderer.SetActive(true);
    }
    /// <summary>
    /// Builds a unit box at the bottle and grows it to cover every BoxCollider on m_lastTouched.
    /// The x and z extents, scaled by 0.9, are placed around the parent's local position. Example:
    /// parent x 10 and extent x 2 give a range of 8.2 to 11.8. The bottle's local position must
    /// fall strictly inside that range and above the parent's y.
    /// </summary>
    bool isWithinBounds
    {
        get
        {
            // m_lastTouched stays null until the first collision in state 1, so nothing scores
            // before a landing.
            if (m_lastTouched == null)
                return false;
            Bounds bounds = new Bounds(transform.position, Vector3.one);
            foreach (var item in m_lastTouched.GetComponents<BoxCollider>())
            {
                bounds.Encapsulate(item.bounds);
            }
            var leftExt = m_lastTouched.transform.parent.localPosition.x;
            var upExt = m_lastTouched.transform.parent.localPosition.y;
            var fntExt = m_lastTouched.transform.parent.localPosition.z;

            // Each read also overwrites these public fields, so they always show the latest
            // computed values.
            parentTouched = m_lastTouched.transform.parent.gameObject;
            lastTouchedPos = m_lastTouched.transform.parent.localPosition;
            bottlePos = transform.localPosition;
            frontExtent = fntExt + (bounds.extents.z * 0.9f);
            backExtent = fntExt - (bounds.extents.z * 0.9f);
            leftExtent = leftExt - (bounds.extents.x * 0.9f);
            rightExtent = leftExt + (bounds.extents.x * 0.9f);
            upExtent = upExt + (bounds.extents.y);

            //if the x position is right of the left extent
            if (transform.localPosition.x > leftExtent)
            {
                //and the x position is left of the right extent
                if (transform.localPosition.x < rightExtent)
                {
                    //and the y position is above the platform
                    if (transform.localPosition.y > m_lastTouched.transform.parent.localPosition.y)
                    {
                        if (transform.localPosition.z < frontExtent)
                        {
                            if (transform.localPosition.z > backExtent)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
    }


    /// <summary>
    /// Written by OnCollisionEnter and by the isWithinBounds getter.
    /// </summary>
    public GameObject m_lastTouched;
    public GameObject parentTouched;
    public float frontExtent;
    public float backExtent;
    public float leftExtent;
    public float rightExtent;
    public float upExtent;
    public Vector3 bottlePos;
    public Vector3 lastTouchedPos;
    public Vector3 boundsExtemt;
    public Vector3 CenterX; 

    /// <summary>
    /// Scoring needs all of these: state 2, inside the bounds, every angular velocity component
    /// strictly between -0.5 and 0.5, and a non-empty floor probe. Example: (0.2, -0.1, 0.6) fails
    /// on z.
    /// </summary>
    void checkIfBottleIsStanding()
    {
        if (m_isFlipped != 2)
            return;
        if (!isWithinBounds)
            return;
        float angleAllowed = 90;
        float vecAllowed = 0.5f;
        if (m_rigidBody.angularVelocity.x < vecAllowed)
        {
            if (m_rigidBody.angularVelocity.x > -vecAllowed)
            {
                if (m_rigidBody.angularVelocity.y < vecAllowed)
                {
                    if (m_rigidBody.angularVelocity.y > -vecAllowed)
                    {
                        if (m_rigidBody.angularVelocity.z < vecAllowed)
                        {
                            if (m_rigidBody.angularVelocity.z > -vecAllowed)
                            {
                                // This 90-degree limit is looser than the 20-degree gate in
                                // Update. isStandingInPlatform is false whenever the bottle is
                                // past 20 degrees, so in effect the 20-degree limit decides.
                                if (Vector3.Angle(transform.right, Vector3.right) < angleAllowed)
                                {
                                    if (isStandingInPlatform)
                                    {
                                        ZSingleton<ZAudioMgr>.Instance.StopSFX(AudioClips.BottleHit);
                                        GameScene.instance.Score(1);
                                    }   
                                }
                                    

							}
                        }
                    }
                }
            }
        }

        
    }
    /// <summary>
    /// State 3 is recorded before Die, so the flip state already reads as failed during Die.
    /// </summary>
    void dieBottle()
    {
        m_isFlipped = 3;
        GameScene.instance.Die();
    }

    private void OnCollisionEnter(Collision _c)
    {
        
        if (GameScene.instance.bottleDead)
            return;
        
        // On the first collision the recorded position equals the current one. The distance test
        // below therefore cannot play the sound a second time.
        if (!m_lastHitInit)
        {
            m_lastHitInit = true;
            m_lastHitPos = transform.position;
            ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.BottleHit, 1);
        }

        if (m_lastHitInit)
        {
            
            if(Vector3.Distance(transform.position, m_lastHitPos) > 2)
            {
                m_lastHitPos = transform.position;
                ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.BottleHit, 1);
            }
        }

        // The order matters. Death checks come before the landing branch, so hitting the current
        // platform in state 1 kills the bottle and never lands it.
        if (_c.gameObject.tag == "Die")
        {
            dieBottle();
            return;
        }
        else if (_c.transform.parent.name == m_GameModeParent.m_currentPlatform.name)
        {
            dieBottle();
            return;
        }
        else if (m_isFlipped == 1)
        {
            m_lastTouched = _c.gameObject;
            bool lessThan100= GameScene.instance.currentLevel < 100;

            m_rigidBody.angularVelocity = m_rigidBody.angularVelocity / (lessThan100 ? 8.5f : 6.5f);
            m_rigidBody.velocity = m_rigidBody.velocity / (lessThan100 ? 8.5f : 6.5f);
            m_isFlipped = 2;
        }
        

    }
}
