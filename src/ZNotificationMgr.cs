using System;
using UnityEngine;

public class ZNotificationMgr : ZSingleton<ZNotificationMgr>
{
    // Full name of the Android implementation class
    private static string fullClassName = "net.agasper.unitynotification.UnityNotificationManager";
    static string mainActivityClassName = "com.unity3d.player.UnityPlayerActivity";

    public enum NotificationExecuteMode
    {
        Inexact = 0,
        Exact = 1,
        ExactAndAllowWhileIdle = 2
    };

    public void AddNotification(string text, int addMinutes)
    {
        ScheduleNotificationForAndroidMessage(1, addMinutes, "Flippy Bottle Extreme!", text, new Color32(0xff, 0x44, 0x44, 0xFF), true, true, true, "", NotificationExecuteMode.Inexact);
    }

    public void ClearNotifications()
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(fullClassName);
        if (pluginClass != null)
        {
            pluginClass.CallStatic("CancelNotification", ZGameMgr.instance.NOTIFICATION_ID);
        }
    }

    /// <summary>
    /// Schedule a notification for Android OS
    /// </summary>
    /// <param name="id">Notification id</param>
    /// <param name="delay">Delay between now and notification delivery</param>
    /// <param name="title">Notification title</param>
    /// <param name="message">Notification message</param>
    /// <param name="bgColor">Background color of small icon</param>
    /// <param name="sound">True if the phone have to play the default notification sound</param>
    /// <param name="vibrate">True if the phone have to vibrate</param>
    /// <param name="lights">True if the phone have to blink lights</param>
    /// <param name="bigIcon">Large icon to show</param>
    /// <param name="executeMode">How exactly the delivery time is kept</param>
    public static void ScheduleNotificationForAndroidMessage(int id, long delay, string title, string message,
            Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true,
            string bigIcon = "",
            NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
    {
        AndroidJavaClass pluginClass = new AndroidJavaClass(fullClassName);
        if (pluginClass != null)
        {
            pluginClass.CallStatic("SetNotification", id, delay * 60000, title, message, message,
                    (sound == true) ? 1 : 0, (vibrate == true) ? 1 : 0,
                    (lights == true) ? 1 : 0, bigIcon, "notify_icon_small",
                    bgColor.r * 65536 + bgColor.g * 256 + bgColor.b, (int)executeMode,
                    mainActivityClassName);
        }

    }

    /// <summary>
    /// Schedule a notification for iOS devices
    /// </summary>
    /// <param name="text">Text notification to show</param>
    /// <param name="fireDate">Date and time when the notification have to be delivered</param>
    private void ScheduleNotificationForiOSWithMessage(string text, DateTime fireDate)
    {
    }

    public void StartNotification()
    {
    }
}
