/*
 * Two-button dialog whose host GameObject is built by Create. OnOkDel reports YES and OnCancelDel
 * reports NO, and each then destroys the host.
 */
using UnityEngine;

public class MNWP8Dialog : MNPopup {


    public static MNWP8Dialog Create(string title, string message) {

        MNWP8Dialog dialog =  new GameObject("WP8Dialog").AddComponent<MNWP8Dialog>();
        dialog.title = title;
        dialog.message = message;

        dialog.init();
        return dialog;
    }


    public void init() {
     
    }


    public void OnOkDel() {
        OnComplete(MNDialogResult.YES);
        Destroy(gameObject);
    }

    public void OnCancelDel() {
        OnComplete(MNDialogResult.NO);
        Destroy(gameObject);
    }

}
