/*
 * Coroutine that reads the shared bottle's flip count again every frame, with no exit.
 */
using UnityEngine;
using System.Collections;

public class MatrixModeTutorialObj : TutorialObj {

	public override IEnumerator InitTutorialAnim() {
		WaterBottle bottle = WaterBottle.Instance;

		while(true) {
			if(bottle.isFlipped == 0) {
			}//end if
			else if(bottle.isFlipped == 1) {
			}//end else

			// Yielding null waits one frame; without it, this endless loop would freeze the game.
			yield return null;
		}//end while

		yield break;
	}//end InitTutorialAnim()
}
