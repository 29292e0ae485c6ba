/*
 * Squashes the object's Y scale to 0.6 and back forever, each half-second leg eased in and out
 * cubically.
 */
using UnityEngine;

public class ZEnemyScaler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        LeanTween.scaleY(gameObject, 0.6f, 0.5f).setLoopPingPong().setEase(LeanTweenType.easeInOutCubic);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
