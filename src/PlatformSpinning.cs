/*
 * Once MakeSpin is called, tweens the local z rotation to 180°, then to 360°, taking one second
 * each with a one-second pause between, and repeats forever.
 */
using UnityEngine;

public class PlatformSpinning : MonoBehaviour
{
	public GameObject m_objectToSpin;
	public Vector3 m_vectorReset;

	void OnEnable(){
	}

	public void MakeSpin(){
		Rotate180();
	}

	void Rotate180(){
		LeanTween.rotateLocal(this.gameObject, new Vector3(0f, 0f, 180f), 1f).setOnComplete(Pause1);
	}

	void Pause1(){
		LeanTween.delayedCall(1f, Rotate360);
	}

	void Rotate360(){
		LeanTween.rotateLocal(this.gameObject, new Vector3(0f, 0f, 360f), 1f).setOnComplete(Pause2);
	}

	void Pause2(){
		LeanTween.delayedCall(1f, Rotate180);
	}
}
