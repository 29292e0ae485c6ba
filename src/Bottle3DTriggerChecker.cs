/*
 * Pins this trigger at a fixed local offset with zero local rotation twice a frame, and ends the
 * game when a non-Player collider enters it while the bottle has no platform under it.
 */
using UnityEngine;

public class Bottle3DTriggerChecker : MonoBehaviour {
    [SerializeField]
    private Bottle3Dobject m_BottleObject;

    void Update() {
        normalizePos();   
    }
    void LateUpdate()
    {
        normalizePos();
    }

    void normalizePos()
    {
        transform.localPosition = new Vector3(0, 0.84f, 0);
        transform.localEulerAngles = Vector3.zero;
    }
    void OnTriggerEnter(Collider _c)
    {
        if (GameScene.instance.bottleDead)
            return;
        if (_c.CompareTag("Player"))
            return;
        // m_hitColliders is refilled each frame by Bottle3Dobject.Update, and it is empty whenever
        // no platform was found under the bottle.
        if (m_BottleObject.m_hitColliders.Length < 1)
        {
            GameScene.instance.Die();
        }
    }

    
}
