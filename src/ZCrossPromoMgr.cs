/*
 * Exposes ShowCrossPromo on a ZSingleton manager; calling it has no effect.
 */
using UnityEngine;

public class ZCrossPromoMgr : ZSingleton<ZCrossPromoMgr>
{
    public void ShowCrossPromo()
    {
    }
}
