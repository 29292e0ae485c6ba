/*
 * Loops a pulse from Start: it scales up by m_scale over m_time and back, runs a one-second alpha
 * tween to 1, then pulses again.
 */
using UnityEngine;

public class NotificationScaler : MonoBehaviour
{
    public float m_time;
    public Vector3 m_scale;

    // Use this for initialization
    void Start () {
        ScaleLoop();
    }

    public void ScaleLoop()
    {
        LeanTween.scale(gameObject,
            gameObject.transform.localScale + m_scale, m_time).setLoopPingPong().setLoopCount(2).setEase(LeanTweenType.easeInOutQuad).setOnComplete(Delay);
    }

    public void Delay()
    {
        LeanTween.alpha(gameObject, 1.0f, 1.0f).setOnComplete(ScaleLoop);
    }

    // Update is called once per frame
    void Update () {
		
	}
}
