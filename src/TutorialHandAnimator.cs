/*
 * Loops a tutorial swipe: the hand jumps to a position showing the pressed sprite, tweens up and
 * to the right, switches to the released sprite, then restarts from the same position.
 */
using UnityEngine;

public class TutorialHandAnimator : MonoBehaviour 
{

	public Sprite m_spriteDown;
	public Sprite m_spriteUp;
	private Vector3 currentPosition;

	void Start () 
	{
	}
	
	void Update () 
	{
		
	}

	public void AnimateUpperRight(Vector3 position)
	{
		// Cancelling first stops any earlier chain on this object, so a new call restarts the loop
		// instead of stacking a second one.
		LeanTween.cancel(gameObject);

		currentPosition = position;
		gameObject.transform.position = currentPosition;
		LeanTween.move(gameObject, gameObject.transform.position + new Vector3(3.0f,8.0f,0.0f), 0.6f).setOnComplete(AnimateRelease);

		GetComponent<SpriteRenderer>().sprite = m_spriteDown;
		Debug.Log("AnimateUpperRight: " + LeanTween.isTweening(gameObject));
	}

	public void AnimateRelease()
	{
		// Tweening x to its current value moves nothing; it only holds the released sprite for 0.8
		// seconds before the reset.
		LeanTween.moveX(gameObject, gameObject.transform.position.x, 0.8f).setOnComplete(AnimateReset);

		GetComponent<SpriteRenderer>().sprite = m_spriteUp;
	}

	public void AnimateReset()
	{
		transform.localPosition = currentPosition;
		AnimateUpperRight(currentPosition);
	}
}
