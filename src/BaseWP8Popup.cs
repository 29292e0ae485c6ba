/*
 * Holds a title and message; unlike MNPopup, it has no completion callback.
 */
using UnityEngine;

public class BaseWP8Popup : MonoBehaviour {

    public string title;
    public string message;
    
}
