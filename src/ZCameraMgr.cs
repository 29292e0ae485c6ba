/*
 * Shakes the camera briefly. DoShake stores the current pose and an intensity, and Update jitters
 * position and rotation around that pose, lowering the intensity each frame, but only in the
 * RESULTS or UNLOCK game states.
 */
using UnityEngine;

public class ZCameraMgr : MonoBehaviour
{
    public static ZCameraMgr instance;

    public bool Shaking;
    private float ShakeDecay;
    private float ShakeIntensity;
    private Vector3 OriginalPos;
    private Quaternion OriginalRot;

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        Shaking = false;
    }

    // Update is called once per frame
    void Update()
    {
        // In other states the intensity is kept, so an unfinished shake resumes when the state
        // returns.
        if (ShakeIntensity > 0 && ( GameScene.instance.m_eState == GAME_STATE.RESULTS || GameScene.instance.m_eState == GAME_STATE.UNLOCK))
        {
            transform.position = OriginalPos + Random.insideUnitSphere * ShakeIntensity;
            // Each component moves by up to 0.2 times intensity, 0.02 at first.
            transform.rotation = new Quaternion(
                OriginalRot.x + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                OriginalRot.y + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                OriginalRot.z + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f,
                OriginalRot.w + Random.Range(-ShakeIntensity, ShakeIntensity) * .2f);
            ShakeIntensity -= ShakeDecay;
            if (ShakeIntensity <= 0)
            {
                transform.position = OriginalPos;
                transform.rotation = OriginalRot;
            }
        }
        else
        {
            if (Shaking)
            {
                Shaking = false;
            }
        }
    }



    public void DoShake()
    {
        OriginalPos = transform.position;
        OriginalRot = transform.rotation;

        // Falling by 0.01 per shaking frame, 0.1 lasts about ten frames.
        ShakeIntensity = 0.1f;
        ShakeDecay = 0.01f;
        Shaking = true;
    }
}
