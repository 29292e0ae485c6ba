/*
 * Starts a LeanTween animation on this object each time it is enabled, chosen by animType: a
 * ping-pong alpha loop toward value, or an elastic Z rotation to value and back.
 */
using UnityEngine;

public class ZObjectAnimator : MonoBehaviour
{
    public ANIM_TYPE animType;
    public float value;
    public float time;
    public LeanTweenType tweenType;

    void OnEnable()
    {
        switch (animType)
        {
            case ANIM_TYPE.LOOP_ALPHA_INOUT:
                LeanTween.alpha(gameObject, value, time).setEase(tweenType).setLoopPingPong();
                break;
            case ANIM_TYPE.SHAKE_ONCE:
                LeanTween.rotateZ(gameObject, value, time).setEase(LeanTweenType.easeInOutElastic).setLoopPingPong().setLoopCount(2);
                break;
            default:
                break;
        }
    }
}
