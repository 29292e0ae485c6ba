/*
 * Loops forever, sliding the finger along Y from its rest point and back with sine easing. It
 * shows sprite 0 while moving and sprite 1 while paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VoiceModeTutorialObj : TutorialObj
{
    public override IEnumerator InitTutorialAnim()
    {
        NormalizeTutorialFinger();

        // Screen.height / 2 is integer division. At 1920 pixels the offset is 960 - 550 = 410
        // above rest; below 1100 pixels it is negative, so the finger moves down instead.
        float _setPos = (Screen.height / 2) - (550.0f);
        float _moveSpeed = 1.325f;

        while(true)
        {
            yield return new WaitForSeconds(0.5f);

            FingerImg.sprite = FingerSprites[0];
            LeanTween.moveY(FingerRectTransform.gameObject, FingerNormalPos.y + _setPos, _moveSpeed).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(_moveSpeed);

            FingerImg.sprite = FingerSprites[1];

            yield return new WaitForSeconds(1.5f);

            FingerImg.sprite = FingerSprites[0];
            LeanTween.moveY(FingerRectTransform.gameObject, FingerNormalPos.y, _moveSpeed).setEase(LeanTweenType.easeInOutSine);

            yield return new WaitForSeconds(_moveSpeed);

            FingerImg.sprite = FingerSprites[1];

            yield return new WaitForSeconds(1.0f);
        }

    }
}
