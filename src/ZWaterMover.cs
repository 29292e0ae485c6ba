/*
 * Drifts the object left at a random 0.4–0.6 units per second, jumping 20 units right once x
 * reaches −11 so it loops.
 */
using UnityEngine;

public class ZWaterMover : MonoBehaviour {

	private float currentSpeed = 1.0f;

	// Use this for initialization
	void Start ()
	{
		currentSpeed = Random.Range(0.4f,0.6f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		transform.localPosition -= new Vector3(currentSpeed,0,0) * Time.deltaTime;

		if (transform.localPosition.x <= -11)
		{
			transform.localPosition += new Vector3(20,0,0);
		}
	}
}
