/*
 * One-button message created on its own GameObject. onPopUpCallBack reports YES to OnComplete and
 * then destroys that object.
 */
using UnityEngine;

public class MNWP8Message : MNPopup {


    public static MNWP8Message Create(string title, string message) {

        MNWP8Message dialog =  new GameObject("WP8Message").AddComponent<MNWP8Message>();
        dialog.title = title;
        dialog.message = message;

        dialog.init();
        return dialog;
    }

    public void init() {

    }

    public void onPopUpCallBack() {
        OnComplete(MNDialogResult.YES);
        Destroy(gameObject);
    }

}
