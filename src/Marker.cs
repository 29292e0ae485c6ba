/*
 * Pulses the marker forever, growing each axis by 0.1 from a fixed base over 0.5 s and back.
 * Earlier tweens are cancelled first.
 */
using UnityEngine;

public class Marker : MonoBehaviour {

    void Start()
    {
        transform.localScale = new Vector3(0.96f,3.34f,0.7f);
        LeanTween.cancel(gameObject);
        LeanTween.scale(gameObject, transform.localScale + new Vector3(0.1f, 0.1f, 0.1f), 0.5f).setLoopPingPong();
    }

	// Update is called once per frame
	void Update () {
	
	}
}
