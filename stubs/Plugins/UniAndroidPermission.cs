// Stand-in for UniAndroidPermission and AndroidPermission (Android runtime-permission plugin): every permission is granted.
using System;
using UnityEngine;

public enum AndroidPermission
{
    RECORD_AUDIO,
    WRITE_EXTERNAL_STORAGE,
}

public static class UniAndroidPermission
{
    public static bool IsPermitted(AndroidPermission permission)
    {
        // Always true in this stub, unlike the plugin, which checks what Android has granted.
        return true;
    }

    public static void RequestPermission(AndroidPermission permission, Action onAllow = null, Action onDeny = null, Action onDenyAndNeverAskAgain = null)
    {
        Host.Log("Permission: " + permission + " granted");
        if (onAllow != null)
        {
            Host.NextFrame(onAllow);
        }
    }
}
