/*
 * Animates the daily-reward piggy bank. Reset places it and starts an endless wobble: Shake rocks
 * it about its local z axis in six ping-pong loops, and WaitShake1 turns it back before shaking
 * again. Jump and Fall make a quick hop with a coin sound and particles, then return to the wobble
 * through WaitShake2. Flip hands the pig to 2D physics with gravity, an upward force and torque;
 * when it hits an object tagged Bounds it hides itself, plays the break effects and tells
 * DailyRewards the bank broke.
 */
using UnityEngine;

public class DailyRewardPig : MonoBehaviour
{
    //
    // FIELDS
    //

    [SerializeField]
    private ParticleSystem m_particleHit;
	[SerializeField]
	private ParticleSystem m_particleShake;
	[SerializeField]
	private DailyRewards m_dailyRewardInstance;

	[Space]
	[Header("Audio Clips")]
	[SerializeField]
	private AudioClip m_audioFlip;
	[SerializeField]
	private AudioClip m_audioBreak;

	[SerializeField]
	private AudioClip m_audioCelebrate;
	[SerializeField]
	private AudioClip m_audioShakeCoin;

    //
    // METHODS
    //

    public void Reset()
    {
        gameObject.SetActive(true);

        // Zero gravity and velocity hold the pig still until Flip, and also undo any earlier Flip.
        GetComponent<Rigidbody2D>().gravityScale = 0;
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        GetComponent<Rigidbody2D>().angularVelocity = 0;

        transform.localPosition = new Vector3(0, -10, -58);
		transform.localEulerAngles = new Vector3(0, 150, -5);

        Time.timeScale = 1;

		Shake();
    }

	public void Shake()
	{
		// Each stage cancels the running tween first, so the chained callbacks never run two loops
		// at once.
		LeanTween.cancel(gameObject);

		LeanTween.rotateAroundLocal(gameObject, new Vector3(0, 0, 1), 5, 0.15f).setEase(LeanTweenType.easeInOutSine).setLoopPingPong().setLoopCount(6).setOnComplete
		(
			WaitShake1
		);
	}

	public void WaitShake1()
	{
		LeanTween.cancel(gameObject);

		LeanTween.rotateLocal(gameObject, new Vector3(0, 150, 0), 0.25f).setOnComplete
		(
			Shake
		);
	}

	public void Jump()
	{
		LeanTween.cancel(gameObject);

		LeanTween.moveLocalY(gameObject, 10, 0.075f).setOnComplete( Fall );
	}

	public void Fall()
	{  
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioShakeCoin);
		m_particleShake.gameObject.SetActive(true);
		m_particleShake.Stop();
		m_particleShake.Play();

		LeanTween.cancel(gameObject);

		LeanTween.moveLocalY(gameObject, 0, 0.075f).setOnComplete
		(
			WaitShake2
		);
	}

	public void WaitShake2()
	{
		LeanTween.cancel(gameObject);

		LeanTween.rotateLocal(gameObject, new Vector3(0, 150, -10), 0.15f).setOnComplete
		(
			Shake
		);
	}

    public void Flip()
    {
		// Stops the wobble so it no longer turns the pig while physics takes over.
		LeanTween.cancel(gameObject);

        GetComponent<Rigidbody2D>().gravityScale = 3;
        GetComponent<Rigidbody2D>().AddForce(Vector2.up * 700);
        GetComponent<Rigidbody2D>().AddTorque(-800);

		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioFlip);

		Camera.main.orthographic = false;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Bounds")
        {
            m_particleHit.transform.position = transform.position;
            m_particleHit.gameObject.SetActive(true);
            m_particleHit.Stop();
            m_particleHit.Play();
            gameObject.SetActive(false);


			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioBreak);

			m_dailyRewardInstance.PiggyBankBroke();

			ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCelebrate);
        }
    }
}
