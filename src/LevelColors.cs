/*
 * One mode's colour palette, set per mode in the inspector (GameMode.m_modeColors) and applied to
 * the camera background, the UI overlay and the wall, brick, top bar and ground materials.
 */
using UnityEngine;

[System.Serializable]
public struct LevelColors
{
    public Color brick;
    public Color brickGround;
    public Color background;
    public Color topbar;
    public Color ground;
}
