/*
 * Swings the object forever between 30 and -30 degrees on Z: each one-second eased turn starts the
 * opposite turn when it completes.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        RotateTo();
    }
	
    void RotateTo()
    {
        LeanTween.rotateZ(gameObject,30f,1f).setOnComplete (RotateFrom).setEase(LeanTweenType.easeInOutCubic);
    }

    void RotateFrom()
    {
        LeanTween.rotateZ(gameObject, -30f, 1f).setOnComplete(RotateTo).setEase(LeanTweenType.easeInOutCubic);
    }
}
