/*
 * Raises the floor to the bottle's y, read at call time, over 5 s; passing false stops the tween
 * where it is.
 */
using UnityEngine;

public class FloorObject : MonoBehaviour {

    public void FloorIsRising(bool p_status)
    {
        if (p_status)
        {
            LeanTween.moveY(gameObject,
                GameScene.instance.m_objectBottle.transform.position.y,
                5.0f);
            return;
        }

        LeanTween.cancel(gameObject);
    }
}
