/*
 * On Start, a LeanTween ping-pong loop moves the object between its local position and that
 * position plus positionChange, each leg taking duration with easeType.
 */
using UnityEngine;

public class ZJumper : MonoBehaviour
{
	[SerializeField]
	private float duration;

	[SerializeField]
	private Vector3 positionChange;

	[SerializeField]
	private LeanTweenType easeType;

	private void Start()
	{
		Move();
	}

	public void Move()
	{
		Debug.Log("Start Moving");
		LeanTween.moveLocal(base.gameObject, base.transform.localPosition + positionChange, duration).setLoopPingPong().setEase(easeType);
	}
}
