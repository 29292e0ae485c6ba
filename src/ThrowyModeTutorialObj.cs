/*
 * Loops the throw hint, switching the finger to sprite 0 after 1 s and to sprite 1 after another
 * 1.5 s.
 */
using System.Collections;
using UnityEngine;

public class ThrowyModeTutorialObj : TutorialObj
{
    public override IEnumerator InitTutorialAnim()
    {
        NormalizeTutorialFinger();

        while (true)
        {
            yield return new WaitForSeconds(1f);
            FingerImg.sprite = FingerSprites[0];
            yield return new WaitForSeconds(1.5f);
            FingerImg.sprite = FingerSprites[1];
        }
    }
}
