/*
 * Scores a bottle landing in the trash can. The first bottle contact after ResetData awards two
 * points when m_isRingless is set, or one point otherwise, shows a random praise word and starts
 * the ShowScore popup. Two-point hits also add particles, a sound and the HiglightTrashCan flash.
 * m_isGameOver blocks more scoring until ResetData, and ShowScore sets m_isRingless back to true
 * when its popup ends.
 */
using UnityEngine;
using System.Collections;

public class TrashModeScoreChecker : MonoBehaviour 
{
	[SerializeField] private GameObject m_objParticles;
	[SerializeField] private Color m_specialColor;
	[SerializeField] private Color m_normalColor;
	
	[SerializeField] private GameObject m_objTextHolder;

	[SerializeField] private AudioClip m_audioPerfect;

	[SerializeField] private UnityEngine.UI.Text m_textScore;
	
	[SerializeField] GameObject m_objWhiteFlash;
	[SerializeField] GameObject m_trashCan;
	[SerializeField] Texture normalTrashTexture;
	[SerializeField] Texture goldenTrashTexture;
	
	public bool m_isGameOver = false;
	public bool m_isRingless = false;
	
	private GameObject m_objParent;
	
	public void ResetData()
	{
		m_objTextHolder.gameObject.SetActive(false);
		m_isGameOver = false;
		m_isRingless = true;
		m_objWhiteFlash.gameObject.SetActive(false);
		m_trashCan.GetComponent<Renderer>().material.mainTexture = normalTrashTexture;
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.GetComponent<WaterBottle>())
		{
			// Only the first bottle contact counts; later hits are ignored until ResetData clears
			// the flag.
			if(m_isGameOver)
			{
				return;
			}
			m_isGameOver = true;
			
			coll.gameObject.transform.position = new Vector3(10000, 10000, 10000);
			coll.gameObject.SetActive(false);
			
			Debug.Log("TrashScore");
			if(m_isRingless)
			{
				// special score
				GameScene.instance.Score(2);
				
				m_objParticles.gameObject.SetActive(true);
			    // Stopping before playing restarts the burst from the beginning if it is still
			    // emitting.
			    m_objParticles.GetComponent<ParticleSystem>().Stop();
			    m_objParticles.GetComponent<ParticleSystem>().Play();
				
				m_textScore.color = m_specialColor;
				m_textScore.text = "" + GetWordData( 2 ) + "\n +2";
				
				ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioPerfect);

				// Stopping by name first keeps a single highlight running, since a coroutine
				// started by string can only be stopped by the same string.
				StopCoroutine("HiglightTrashCan");
				StartCoroutine("HiglightTrashCan");
			}
			else
			{
				// normal score
				m_textScore.text = "" + GetWordData( 1 ) + "\n +1";
				m_textScore.color = m_normalColor;
				GameScene.instance.Score(1);
			}
			
			StopCoroutine("ShowScore");
			StartCoroutine("ShowScore");
		}
	}
	
	string GetWordData( int p_score )
	{
		// Random.Range with int arguments excludes the upper bound, so rand runs from 0 to 4 and
		// picks one of the five words listed for each score.
		int rand = Random.Range( 0, 5 );
		if( p_score == 1 )
		{
			switch( rand )
			{
				case 0:
					return "NICE FLIP";
				case 1:
					return "COOL";
				case 2:
					return "ALRIGHT!";
				case 3:
					return "CLEAN UP!";
				case 4:
					return "FLIPTASTIC!";
				default:
					return "GOOD!";
			}
		}
		else
		{
			switch( rand )
			{
				case 0:
					return "RINGLESS";
				case 1:
					return "LEGENDARY";
				case 2:
					return "AMAZING!";
				case 3:
					return "ECO FRIENDLY!";
				case 4:
					return "EPIC FLIP!";
				default:
					return "MASTER FLIP!";
			}
		}
	}

	/// <summary>
	/// Shows the golden texture for 0.2 seconds in total, with the white flash visible only for the
	/// first 0.05 seconds.
	/// </summary>
	IEnumerator HiglightTrashCan()
	{
		m_trashCan.GetComponent<Renderer>().material.mainTexture = goldenTrashTexture;
		m_objWhiteFlash.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.05f);
		m_objWhiteFlash.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.15f);
		m_trashCan.GetComponent<Renderer>().material.mainTexture = normalTrashTexture;
	}

	IEnumerator ShowScore ()
	{
		LeanTween.cancel(m_objTextHolder.gameObject);
		
		m_objTextHolder.gameObject.SetActive(true);
		m_objTextHolder.transform.localPosition = transform.parent.localPosition;
		m_objTextHolder.transform.localScale = Vector3.zero;
		// Over 0.25 seconds the text rises 7 units above the parent's position while growing from
		// zero to 0.11 scale, then stays visible until 0.75 seconds have passed.
		LeanTween.moveLocalY(m_objTextHolder.gameObject, transform.parent.localPosition.y + 7, 0.25f);
		LeanTween.scale(m_objTextHolder.gameObject,new Vector3(0.11f,0.11f,0.11f),0.25f);

		yield return new WaitForSeconds(0.75f);
		
		m_objTextHolder.gameObject.SetActive(false);
		
		m_isRingless = true;
	}
}
