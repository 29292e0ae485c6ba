/*
 * iOS one-button message. Create makes a host GameObject named IOSPopUp, sets the fields and
 * immediately shows the native message.
 */
using UnityEngine;


public class MNIOSMessage : MNPopup {

	public string ok;

	public static MNIOSMessage Create(string title, string message) {
		return Create(title, message, "Ok");
	}

	public static MNIOSMessage Create(string title, string message, string ok) {

		MNIOSMessage dialog =  new GameObject("IOSPopUp").AddComponent<MNIOSMessage>();
		dialog.title = title;
		dialog.message = message;
		dialog.ok = ok;

		dialog.init();
		return dialog;
	}
	
	public void init() {
		MNIOSNative.showMessage(title, message, ok);
	}
	

	/// <summary>
	/// Ignores the button index, always reports YES, then destroys its host object.
	/// </summary>
	public void onPopUpCallBack(string buttonIndex) {
		OnComplete.Invoke(MNDialogResult.YES);
		Destroy(gameObject);
	}

}
