/*
 * Plays the five-coin reward burst. SpawnCoinGroup places five coins around a point, sends them to
 * the coin counter and adds 5 to the saved "Hit" total. It also plays a particle effect, a sound
 * and a brief white flash.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class FiveCoinGroup : ZSingleton<FiveCoinGroup> {
    public GameObject m_objCoinHolder;
    public GameObject m_whiteFlash;
    public GameObject m_objParticleEffect;
    public GameObject m_objWhiteOverlay;
    public AudioClip m_audioCoinGroup;
    float m_initTime = 0.5f;
    /// <summary>
    /// Offsets from the spawn point in world units, one per coin; index i belongs to coin i.
    /// </summary>
    List<Vector2> m_listOfDirections5 = new List<Vector2>()
    { new Vector2(-4f, 5f), new Vector2(-1f, 3f), new Vector2(-7f, 3f), new Vector2(-1f, 0f), new Vector2(-7f, 0f) };

    public List<GameObject> m_listOfCoins = new List<GameObject>();

    public void SpawnRewardsGroup()
    {
        ResetCoins();
    }

    public void SpawnCoinGroup(Vector3 p_targetPosition)
    {
        ResetCoins();

        // Uses coins 0 to 4, so the list must hold at least five. StartCoinMovement then moves
        // every coin in the list.
        for (int i = 0; i < 5; i++)
        {
            LeanTween.cancel(m_listOfCoins[i]);
            m_listOfCoins[i].transform.position = p_targetPosition + (Vector3)m_listOfDirections5[i];
            m_listOfCoins[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            m_listOfCoins[i].gameObject.SetActive(true);
        }

        StartCoinMovement();




        // Stopping first restarts the effect even if it is still playing.
        m_objParticleEffect.GetComponent<ParticleSystem>().Stop();
        m_objParticleEffect.GetComponent<ParticleSystem>().Play();
        m_objParticleEffect.transform.position = p_targetPosition;

        LeanTween.moveX(m_objParticleEffect.gameObject, m_objParticleEffect.transform.position.x, 0.7f);


        ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_audioCoinGroup);

        m_objWhiteOverlay.gameObject.SetActive(true);
        m_objWhiteOverlay.transform.localPosition = new Vector3(p_targetPosition.x, p_targetPosition.y, 0.0f);
        LeanTween.moveX(m_objParticleEffect.gameObject, m_objParticleEffect.transform.position.x, 0.7f);
        ShowButtonAnimate();

    }

    void ShowButtonAnimate()
    {
        m_objWhiteOverlay.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        // The overlay stays fully opaque for 0.05 s before it is cleared and hidden.
        LeanTween.delayedCall(0.05f, ShowButtonAnimateDown);
    }

    void ShowButtonAnimateDown()
    {
        m_objWhiteOverlay.GetComponent<Image>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        m_objWhiteOverlay.gameObject.SetActive(false);
    }

    public void StartCoinMovement()
    {
        // Reads, increments and saves the stored count, then copies it into GameScene; for
        // example, 12 becomes 17.
        int nextHits = PlayerPrefs.GetInt("Hit") + 5;
        PlayerPrefs.SetInt("Hit", nextHits);
        GameScene.instance.m_currentHits = nextHits;

        for (int i = 0; i < m_listOfCoins.Count; i++)
        {
            m_listOfCoins[i].GetComponent<CoinParticle>().MoveCoin(m_initTime, true);
        }
    }

    public void ShowShareButton()
    {
        GameScene.instance.ShowInGameShareBtn(true);
    }


    void ResetCoins()
    {
        for (int i = 0; i < m_listOfCoins.Count; i++)
        {
            // Puts the coins back at their parent's origin before each spawn.
            m_listOfCoins[i].transform.localPosition = Vector3.zero;
        }
        m_objParticleEffect.gameObject.SetActive(true);
    }


}
