/*
 * Base class for game modes. GameScene calls these virtual hooks, and each mode overrides only
 * what it needs. The defaults do nothing, except three. Camera update copies this mode's reference
 * width and orthographic size into GameScene. Unload hides the shared parallax object. Preview
 * returns default settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMode : MonoBehaviour {
    public string m_saveName;
    [Space]
    public ModeType m_ModeType;
    [Header("Mode Settings")]
    public string m_modeName = "Mode Name";
    [HideInInspector]
    public List<int> m_trophyScores = new List<int>();
    [Header("Projection")]
    public float m_refOrthoSize = 25.5f;
    public float m_ScreenWidth = 460;
    [Space]
    [Header("Mode Colors")]
    public LevelColors m_modeColors = new LevelColors()
    {
        brick = Color.white,
        brickGround = Color.red,
        background = Color.yellow,
        topbar = Color.green,
        ground = Color.cyan,
    };
    public string m_IosLb;
    public string m_AndroidLb;

    public virtual void Gamescene_Update()
    {

    }

    public virtual void Gamescene_ButtonDown()
    {

    }

    public virtual void Gamescene_ButtonUp()
    {

    }

    public virtual void Gamescene_Die()
    {

    }

    public virtual void Gamescene_Score(int _score)
    {

    }

    public virtual void Gamescene_SetupLevel()
    {

    }

    public virtual void Gamescene_MoveCamera(Vector3 _getBottlePos)
    {

    }

    public virtual void Gamescene_SimulateFlip()
    {

    }
    public virtual Vector3 Gamescene_GetPlatform(int _getLevel)
    {
        return Vector3.zero;
    }
    public virtual PreviewCamSettings GameScene_SetupPreviewCamera()
    {
        // A default struct has position zero and size zero.
        return new PreviewCamSettings();
    }
    /// <summary>
    /// Overrides change m_refOrthoSize or the camera first and call this last, so GameScene
    /// receives the final values.
    /// </summary>
    public virtual void GameScene_UpdateCamera()
    {
        GameScene.instance.m_refModeWidth = m_ScreenWidth;
        GameScene.instance.m_refOrthoSize = m_refOrthoSize;
    }

    public virtual void Gamescene_Unloadlevel()
    {
        ZSingleton<GameModesController>.Instance.m_parallaxObj.gameObject.SetActive(false);
    }
}

/// <summary>
/// Pairs a camera position with an orthographic size for the preview view.
/// </summary>
public struct PreviewCamSettings
{
    public Vector3 m_cameraPos;
    public float m_refOrthoSize;
    public PreviewCamSettings(Vector3 _cameraPos, float _refOrthoSize)
    {
        m_cameraPos = _cameraPos;
        m_refOrthoSize = _refOrthoSize;
    }
}
