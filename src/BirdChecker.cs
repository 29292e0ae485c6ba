/*
 * Kills the player when a living Bird touches this object, by collision or by trigger. Both
 * handlers run the same steps: reset the bird, hide it, then call GameScene's Die.
 */
using UnityEngine;

public class BirdChecker : MonoBehaviour
{

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.GetComponent<Bird>())
        {

            // Birds already dead are skipped, so one bird cannot end the game twice.
            if (coll.gameObject.GetComponent<Bird>().m_isAlive == false)
            {
                return;
            }

            coll.gameObject.GetComponent<Bird>().Reset();
            coll.gameObject.SetActive(false);
            GameScene.instance.Die();
        }


    }
    void OnTriggerEnter2D(Collider2D coll)
    {

        if (coll.gameObject.GetComponent<Bird>())
        {

            if (coll.gameObject.GetComponent<Bird>().m_isAlive == false)
            {
                return;
            }
            coll.gameObject.GetComponent<Bird>().Reset();
            coll.gameObject.SetActive(false);
            GameScene.instance.Die();
        }
    }

}
