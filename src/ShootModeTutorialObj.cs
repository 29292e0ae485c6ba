/*
 * Loops the aiming hint. The finger shows sprite 0, sweeps left, right and back to centre, then
 * shows sprite 1; each cycle takes 0.5 + 4×0.85 + 1 = 4.9 s.
 */
using System.Collections;
using UnityEngine;

public class ShootModeTutorialObj : TutorialObj
{
    public override IEnumerator InitTutorialAnim()
    {
        NormalizeTutorialFinger();

        // The sweep reaches half the screen width less 100 pixels on each side; on a 1080-pixel
        // screen that is 440.
        float _setHorPos = Screen.width / 2 - 100f;
        float _moveTime = 0.85f;
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            FingerImg.sprite = FingerSprites[0];
            yield return new WaitForSeconds(_moveTime);
            LeanTween.moveX(FingerRectTransform.gameObject, FingerNormalPos.x - _setHorPos, _moveTime).setEase(LeanTweenType.easeOutQuad);
            yield return new WaitForSeconds(_moveTime);
            LeanTween.moveX(FingerRectTransform.gameObject, FingerNormalPos.x + _setHorPos, _moveTime).setEase(LeanTweenType.easeInOutSine);
            yield return new WaitForSeconds(_moveTime);
            LeanTween.moveX(FingerRectTransform.gameObject, FingerNormalPos.x, _moveTime).setEase(LeanTweenType.easeInOutQuad);
            yield return new WaitForSeconds(_moveTime);
            FingerImg.sprite = FingerSprites[1];
            yield return new WaitForSeconds(1f);
        }
    }
}
