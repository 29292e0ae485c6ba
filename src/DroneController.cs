/*
 * Moves a drone diagonally, bouncing vertically between y -10 and 27.86 and reversing horizontally
 * on collisions. When the object named WaterBottle hits it, the drone stops, turns kinematic and
 * gains speed for later moves. ChangeDirection sets it moving again, away from its last direction,
 * and Die clears the progression and the hit flag.
 */
using UnityEngine;


public class DroneController : MonoBehaviour
{
    //Drone Movement
    public static DroneController instance;

    private bool m_hitByBottle;
    public static float MIN_DRONE_SPEED = 2f;
    public static float MAX_DRONE_SPEED = 4f;
    private BallDirection m_lastDirection;
    
    [SerializeField]
    private Rigidbody2D m_rigidBody2D;


    public float m_ballRotSpeed = 5.0f;
    public float m_droneXMoveSpeed = 5.0f;
    public float m_droneYMoveSpeed = -5.0f;
    public float m_droneMoveProgression;
    public BallDirection m_curDirection;
    public GameObject m_ball;
    public GameObject m_shelf;
    public AudioClip m_hitSfx;


    public enum BallDirection
    {
        LEFT,
        RIGHT,
        STOP,
    }

    // Use this for initialization
    void Start()
    {
        instance = this;
        m_curDirection = BallDirection.LEFT;
    }

    // Update is called once per frame
    void Update()
    {
        DroneTransform();
    }

    /// <summary>
    /// Random speed in [MIN + progression, MAX + progression). After two landings the progression
    /// is 1.0, so values fall between 3 and 5.
    /// </summary>
    float GenRandVal
    {
        get
        {
            return Random.Range(MIN_DRONE_SPEED + m_droneMoveProgression, MAX_DRONE_SPEED + m_droneMoveProgression);
        }
    }

    public void Die()
    {
        m_hitByBottle = false;
        m_droneMoveProgression = 0.0f;
    }

    public void BottleLanded()
    {
        m_lastDirection = m_curDirection;
        m_curDirection = BallDirection.STOP;

        m_rigidBody2D.isKinematic = true;
        m_rigidBody2D.velocity = Vector2.zero;
        m_rigidBody2D.angularVelocity = 0;

       
        // Each landing adds 0.5 to both bounds of GenRandVal; only Die sets the progression back
        // to zero.
        m_droneMoveProgression += 0.5f;

        // The hit achievement check runs once, until ChangeDirection or Die clears the flag.
        if (m_hitByBottle == false)
        {
            m_hitByBottle = true;
            GameScene.instance.CheckHitAchievement();
        }
    }

    public void DroneTransform()
    {
        // Speed is redrawn only past the bounds, and its sign points back into range, so the drone
        // bounces between the two y limits.
        if (transform.position.y > 27.86f)
        {
           m_droneYMoveSpeed = GenRandVal * -1; 
        }else if(transform.position.y < -10f)
        {
            m_droneYMoveSpeed = GenRandVal;
        }

        switch (m_curDirection)
        {
            case BallDirection.LEFT:
                transform.position += new Vector3(-m_droneXMoveSpeed * Time.deltaTime, m_droneYMoveSpeed * Time.deltaTime);
                break;
            case BallDirection.RIGHT:
                transform.position += new Vector3(m_droneXMoveSpeed * Time.deltaTime, m_droneYMoveSpeed * Time.deltaTime, 0.0f);
                break;
            case BallDirection.STOP:
                break;
        }
    }

    public void ChangeDirection()
    {
        m_rigidBody2D.isKinematic = false;
        m_hitByBottle = false;
        switch (m_curDirection)
        {
            case BallDirection.LEFT:
                m_curDirection = BallDirection.RIGHT;
                break;
            case BallDirection.RIGHT:
                m_curDirection = BallDirection.LEFT;
                break;
            case BallDirection.STOP:
                // After a landing the drone leaves the way it did not come: if it stopped while
                // moving LEFT, it now moves RIGHT.
                m_curDirection = (m_lastDirection == BallDirection.LEFT) ? BallDirection.RIGHT : BallDirection.LEFT;
                break;
        }
    }

    public void OnCollisionEnter2D(Collision2D p_other)
    {
        if (p_other.gameObject.name == "WaterBottle")
        {
            BottleLanded();
            return;
        }

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_hitSfx);
        m_droneXMoveSpeed = GenRandVal;
        ChangeDirection();
        RandomizeVerticalDirection();
    }

    void RandomizeVerticalDirection()
    {
        // The integer overload gives 0 to 99, so each sign has even odds. The size of the vertical
        // speed stays the same.
        float newDirVal = Random.Range(0, 100);

        m_droneYMoveSpeed *= (newDirVal < 50) ? 1 : -1;
    }
}
