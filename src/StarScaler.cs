/*
 * Makes the object pulse forever by ping-pong tweening its scale 0.02 larger on every axis, each
 * half-second leg eased in and out.
 */
using UnityEngine;

public class StarScaler : MonoBehaviour
{

    void Start()
    {
        LeanTween.scale(gameObject, gameObject.transform.localScale + new Vector3(0.02f, 0.02f, 0.02f), 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutQuad);
    }

    void Update ()
    {

    }
}
