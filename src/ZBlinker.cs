/*
 * From Start, LeanTween ping-pongs this object's alpha toward alphavalue and back, each leg
 * lasting duration seconds, endlessly.
 */
using UnityEngine;

public class ZBlinker : MonoBehaviour
{
    public float alphavalue;
    public float duration=1;
    // Start is called before the first frame update
    void Start()
    {
        Alpha();
    }

    void Alpha()
    {
        LeanTween.alpha(gameObject, alphavalue, duration).setLoopPingPong();
    }
}
