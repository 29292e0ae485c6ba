/*
 * Android one-button message. Create makes a host GameObject, fills in the fields and shows the
 * native message at once.
 */
using UnityEngine;

public class MNAndroidMessage : MNPopup {

	public string ok;

	public static MNAndroidMessage Create(string title, string message) {
		return Create(title, message, "Ok");
	}

	public static MNAndroidMessage Create(string title, string message, string ok) {

		MNAndroidMessage dialog =  new GameObject("AndroidPopUp").AddComponent<MNAndroidMessage>();
		dialog.title = title;
		dialog.message = message;
		dialog.ok = ok;

		dialog.init();
		return dialog;
	}


	public void init() {
		MNAndroidNative.showMessage(title, message, ok);
	}


	/// <summary>
	/// The button index is ignored, and completion always reports YES before the host is destroyed.
	/// </summary>
	public void onPopUpCallBack(string buttonIndex) {
		OnComplete.Invoke(MNDialogResult.YES);
		Destroy(gameObject);
	}
	

}
