/*
 * On touching an object tagged "Die" outside the results state, reports death to GameScene and
 * freezes this body.
 */
using UnityEngine;

public class ProjectileChecker : MonoBehaviour
{
	void Start ()
	{
	}

	void Update ()
	{

	}

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(GameScene.instance.m_eState == GAME_STATE.RESULTS){
			return;
		}
		if (coll.gameObject.tag == "Die") {
			GameScene.instance.Die();
			GetComponent<BoxCollider2D>().enabled = false;
			GetComponent<Rigidbody2D>().isKinematic = true;
		}else if(coll.gameObject.tag == "Enemy"){
		}
	}
}
