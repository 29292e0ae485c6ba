/*
 * Forwards platform contacts to the shared WaterBottle. A platform numbered above the current
 * level marks the bottle as touched down (state 2), and any other platform ends the run.
 */
using UnityEngine;

public class WaterBottleChecker : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnCollisionEnter2D(Collision2D coll)
    {
        if ( coll.gameObject.GetComponent<PlatformObject>() ) {

            // Equal numbers count as already passed, so a platform numbered 5 at level 5 kills.
            if ( coll.gameObject.GetComponent<PlatformObject>().currentNumber > GameScene.instance.GetLevel() ) {
                WaterBottle.Instance.isFlipped = 2;
                Debug.Log ( "Flip 2 Checker" );
            } else {
                GameScene.instance.Die();
                Debug.Log ( "Flip 0 CHecker" );
                // DIE
            }

        }
    }

    void OnCollisionExit2D ( Collision2D coll ) {
    }
}
