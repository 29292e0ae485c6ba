/*
 * Every time the object is enabled, LeanTween starts fading its alpha to 1 over two seconds.
 */
using UnityEngine;

public class ZFlyAnimator : MonoBehaviour
{
    public RectTransform canvasRect;
    public LeanTweenType tweenType = LeanTweenType.easeInOutCubic;
    public FLYANIMTYPE flyAnimType = FLYANIMTYPE.FLYFROMTOP;
    public float duration = 1;
    public float moveValue = 2;
    private Vector3 currentPosition;

    void OnEnable()
    {
        LeanTween.alpha(gameObject, 1, 2f);
    }

    void Update()
    {
        
    }
}
