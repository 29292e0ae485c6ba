/*
 * Loops a heartbeat pulse with LeanTween: it scales up to scaleUp over timeScale seconds, back to
 * defaultScale, waits timeHeartbeat seconds, then repeats. Start begins the loop and later enables
 * restart it, while OnDisable cancels the tweens and resets the scale.
 */
using UnityEngine;

public class ZHeartbeatAnim : MonoBehaviour
{
	//
	// FIELDS
	//
	public float scaleUp = 1.3f;
	public float defaultScale = 1.0f;

	public float timeScale = 0.2f;
	public float timeHeartbeat = 2.0f;

	private bool m_isInit = false;

	//
	// METHODS
	//
	void Start ()
	{
		NormalizeTween();

		m_isInit = true;
	}

	void OnEnable()
	{
		// On the first enable OnEnable runs before Start, so this flag leaves that first start to
		// Start.
		if (m_isInit)
		{
			NormalizeTween();
		}
	}

	void OnDisable()
	{
		transform.localScale = new Vector3(defaultScale,defaultScale,defaultScale);
		LeanTween.cancel(gameObject);
	}

	void NormalizeTween()
	{
		LeanTween.cancel(gameObject);
		transform.localScale = new Vector3(defaultScale,defaultScale,defaultScale);
		Heartbeat();
	}

	void Heartbeat()
	{
		LeanTween.scale(this.gameObject, new Vector3(scaleUp,scaleUp,scaleUp) , timeScale).setOnComplete(HeartbeatDown); 
	}

	void HeartbeatDown()
	{
		LeanTween.scale(this.gameObject, new Vector3(defaultScale,defaultScale,defaultScale) , timeScale).setOnComplete(Wait); 
	}

	void Wait()
	{
		LeanTween.delayedCall(gameObject, timeHeartbeat, Heartbeat);
	}
}
