/*
 * A bottle on the Target mode's range (the bottle prefab GameMode_Target registers). A bullet
 * within m_hitRadius of it, measured across the range and not in height, hits it; Explode swaps
 * it for the registered explosion.
 */
using UnityEngine;

public class TargetBottle : MonoBehaviour
{
    [SerializeField]
    private float m_hitRadius = 1.5f;

    public bool CheckHit(Vector3 p_bulletPos)
    {
        Vector3 l_bottlePos = transform.position;
        return Vector3.Distance(new Vector3(p_bulletPos.x, 0f, p_bulletPos.z), new Vector3(l_bottlePos.x, 0f, l_bottlePos.z)) < m_hitRadius;
    }

    public void Explode()
    {
        GameObject l_explosion = ZSingleton<ZObjectMgr>.Instance.SpawnRegisteredObject(GameMode_Target.Instance.m_prefabExplosion.name, transform.position);
        // The pooled explosion is handed back after a second.
        LeanTween.delayedCall(1f, () => l_explosion.SetActive(false));

        ZSingleton<ZAudioMgr>.Instance.PlaySFX(AudioClips.rocketBoom, 1f);
        gameObject.SetActive(false);
    }
}
