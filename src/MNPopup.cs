/*
 * Shared popup fields. OnComplete starts as an empty delegate, so it is never null.
 */
using UnityEngine;
using System;


public class MNPopup : MonoBehaviour {

	public string title;
	public string message;

	public Action<MNDialogResult> OnComplete = delegate {};
	

}
