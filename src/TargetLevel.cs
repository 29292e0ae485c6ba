/*
 * Builds one stage of the Target mode. SetupLevel takes back the bottles of the last stage and
 * stands m_bottleCount new ones, from the bottle prefab GameMode_Target registers, at random spots
 * of the range in front of this object. From m_windFromScore on, a wind to the left or right
 * blows across the range: imageWindDirection shows and points its way, and TargetGun lets it
 * carry the bullet sideways.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetLevel : MonoBehaviour
{
    public static TargetLevel Instance;

    public Image imageWindDirection;

    [Header("Range")]
    [SerializeField]
    private int m_bottleCount = 3;
    [SerializeField]
    private float m_halfWidth = 10f;
    [SerializeField]
    private float m_minDistance = 20f;
    [SerializeField]
    private float m_maxDistance = 40f;

    [Header("Wind")]
    [SerializeField]
    private int m_windFromScore = 5;
    [SerializeField]
    private float m_maxWind = 6f;

    private List<TargetBottle> m_bottles = new List<TargetBottle>();
    private float m_wind;

    /// <summary>
    /// The bottles of the current stage; a hit one is inactive.
    /// </summary>
    public List<TargetBottle> bottles
    {
        get { return m_bottles; }
    }

    /// <summary>
    /// Sideways speed the wind gives a bullet, along this object's right axis.
    /// </summary>
    public Vector3 windVelocity
    {
        get { return transform.right * m_wind; }
    }

    private void Awake()
    {
        Instance = this;
    }

    public void SetupLevel()
    {
        foreach (TargetBottle l_bottle in m_bottles)
        {
            l_bottle.gameObject.SetActive(false);
        }
        m_bottles.Clear();

        string l_prefabName = GameMode_Target.Instance.m_prefabBottle.name;
        for (int i = 0; i < m_bottleCount; i++)
        {
            Vector3 l_spot = new Vector3(Random.Range(-m_halfWidth, m_halfWidth), 0f, Random.Range(m_minDistance, m_maxDistance));
            GameObject l_obj = ZSingleton<ZObjectMgr>.Instance.SpawnRegisteredObject(l_prefabName, transform.TransformPoint(l_spot));
            l_obj.transform.rotation = transform.rotation;
            m_bottles.Add(l_obj.GetComponent<TargetBottle>());
        }

        if (GameScene.instance.GetScore >= m_windFromScore)
        {
            WindDirection l_direction = Random.Range(0, 100) < 50 ? WindDirection.LEFT : WindDirection.RIGHT;
            float l_strength = Random.Range(1f, m_maxWind);
            m_wind = l_direction == WindDirection.LEFT ? -l_strength : l_strength;

            imageWindDirection.gameObject.SetActive(true);
            // The arrow points right; mirrored, it points left.
            imageWindDirection.transform.localScale = new Vector3(l_direction == WindDirection.LEFT ? -1f : 1f, 1f, 1f);
        }
        else
        {
            m_wind = 0f;
            imageWindDirection.gameObject.SetActive(false);
        }
    }
}
