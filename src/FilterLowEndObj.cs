/*
 * At start, activates the listed objects on high-end devices and deactivates them otherwise, using
 * the game scene's flag.
 */
using UnityEngine;

public class FilterLowEndObj : MonoBehaviour 
{
    [SerializeField] private GameObject[] m_filteredObjects;

    void Start ()
    {
        bool _accessCondition = GameScene.instance.m_isHighEnd;

        foreach (GameObject go in m_filteredObjects)
        {
            go.SetActive (_accessCondition);
        }
    }
}
