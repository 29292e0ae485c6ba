/*
 * Keeps a reusable pool of coin particles. ShowCoin activates a free coin, cloning the first one
 * when all are busy, then places and scales it, adds to the saved hit total and starts its motion.
 * NormalizeCoins deactivates every coin so all of them are free again.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingleCoinGroup : ZSingleton<SingleCoinGroup>
{
    [SerializeField]
    private List<CoinParticle> m_listOfCoins = new List<CoinParticle>();

    
    public void ShowCoin(Vector3 pos)
    {
        // A coin counts as free when it is inactive in the hierarchy, so coins switched off by
        // NormalizeCoins are reused before any clone is made.
        int index = m_listOfCoins.FindIndex((CoinParticle _c) => !_c.gameObject.activeInHierarchy);
        if (index < 0)
        {
            // This clones the first entry under the same parent, so the list must hold at least
            // one coin; the clone is appended, which is why the index becomes Count - 1.
            m_listOfCoins.Add(Instantiate(m_listOfCoins[0], m_listOfCoins[0].transform.parent, false));
            index = m_listOfCoins.Count - 1;
        }

        var coin = m_listOfCoins[index];

        coin.gameObject.SetActive(true);

        // -1 is no mode: the arrow and war-room modes tested here belong to another game.
        var scale = ZSingleton<GameModesController>.Instance.m_currentMode == -1 ? 0.15f : 0.5f;
        coin.transform.localScale = new Vector3(scale, scale, scale);
        // The coin appears one unit right of and two units below the given position.
        coin.transform.position = pos + new Vector3(1.0f, -2.0f, 0.0f);

        // Hits persist across sessions in PlayerPrefs: a stored 10 becomes 13 when the mode is -1
        // and 11 otherwise, and GameScene receives the same total.
        int newHit = GameScene.instance.GetCurrentMode() == -1 ? 3 : 1;
        int totalHits = PlayerPrefs.GetInt("Hit") + newHit;
        PlayerPrefs.SetInt("Hit", totalHits);
        GameScene.instance.m_currentHits = totalHits;
        coin.MoveCoin(0.5f, false);
    }

    public void NormalizeCoins() 
    {
        foreach(var coin in m_listOfCoins)
        {
            coin.gameObject.SetActive(false);
        }
    }
}
