/*
 * Outside Voice mode, contact with any non-Safe collider kills the bottle (state 3), while a Safe
 * contact marks it touched down (state 2).
 */
using UnityEngine;

public class WaterBottleScoreChecker : MonoBehaviour
{

    void OnCollisionEnter2D(Collision2D coll)
    {
        if ( GameScene.instance.GetCurrentMode() == (int)GameModes.Voice )
            return;

        if ( coll.gameObject.tag != "Safe" ){
            GameScene.instance.Die();
            WaterBottle.Instance.isFlipped = 3;
        } else
            WaterBottle.Instance.isFlipped = 2;
    }
}
