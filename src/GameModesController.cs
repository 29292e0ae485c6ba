/*
 * Holds the mode list and the index of the current mode, read in Awake from PlayerPrefs key
 * "Mode", which gives 0 when unset; the members below act only on that mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameModesController : ZSingleton<GameModesController>
{
    public List<GameMode> m_gameModes = new List<GameMode>();
    [Space]
    public ParallaxBg m_parallaxObj;

    [HideInInspector] public int m_currentMode = 0;

    private void Awake()
    {
        m_currentMode = PlayerPrefs.GetInt("Mode");
    }

    public GameMode GetCurrentMode
    {
        get
        {
            // An index outside the list throws, so the stored value must fit the captured list.
            return m_gameModes[m_currentMode];
        }
    }

    public bool SetCurrentModeActive
    {
        set
        {
            // Turning the mode off unloads it first; turning it on only activates it.
            if (!value)
            {
                GetCurrentMode.Gamescene_Unloadlevel();
            }
            GetCurrentMode.gameObject.SetActive(value);
        }

    }
    public void CaptureGameModeObjects()
    {
        // Rebuilds the list in child order, leaving each mode inactive; every direct child must
        // carry a GameMode component.
        m_gameModes.Clear();
        

        for (int i = 0; i < transform.childCount; ++i)
        {
            GameMode l_newGameMode = transform.GetChild(i).GetComponent<GameMode>();
            Debug.Log("GameMode Captured: " + l_newGameMode.name);
            l_newGameMode.gameObject.SetActive(false);
            m_gameModes.Add(l_newGameMode);
        }

        Debug.LogWarning("Game Modes captured!");
    }
}
