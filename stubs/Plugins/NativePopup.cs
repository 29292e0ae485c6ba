// Stand-in for the native side of the Mobile Native Popups plugin (NativePopup, MNAndroidNative, MNIOSNative): logs each popup's title, message and buttons and answers it on the next frame with the button the host names (Host.DialogAnswer), the first one by default.
using System;
using UnityEngine;

/// <summary>
/// Shows a popup: the entry classes in MobileNativePopups/ (compiled with the game, beside the
/// project's MNDialogResult) and the two bridges below call it.
/// </summary>
public static class NativePopup
{
    public static void Show(string title, string message, string[] buttons, Action<int> onAnswer)
    {
        Host.Log("Dialog: \"" + title + "\" \"" + message + "\" [" + string.Join(" | ", buttons) + "]");
        Host.NextFrame(() =>
        {
            int index = Pick(buttons);
            Host.Log("Dialog: \"" + title + "\" answered " + buttons[index]);
            onAnswer(index);
        });
    }

    private static int Pick(string[] buttons)
    {
        string answer = Host.DialogAnswer;
        if (answer != null)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                if (string.Equals(buttons[i], answer.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
        }
        return 0;
    }

    /// <summary>The plugin's native side answers by a message to the popup's object.</summary>
    internal static void ShowFor(string popupObjectName, string title, string message, string ok)
    {
        Show(title, message, new[] { ok }, index =>
        {
            GameObject popup = GameObject.Find(popupObjectName);
            if (popup != null)
            {
                Host.Send(popup, "onPopUpCallBack", index.ToString());
            }
        });
    }
}

public static class MNAndroidNative
{
    public static void showMessage(string title, string message, string ok)
    {
        NativePopup.ShowFor("AndroidPopUp", title, message, ok);
    }
}

public static class MNIOSNative
{
    public static void showMessage(string title, string message, string ok)
    {
        NativePopup.ShowFor("IOSPopUp", title, message, ok);
    }
}
