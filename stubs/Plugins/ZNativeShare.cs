// Stand-in for ZNativeShare (native share-sheet plugin): logs what it would share.
using UnityEngine;

public static class ZNativeShare
{
    public static void Share(string body, string filePath, string url, string subject, string mimeType, bool chooser, string chooserText)
    {
        Host.Log("Share: \"" + body + "\" file " + filePath + " url " + url + " subject " + subject + " (" + mimeType + ")" + (chooser ? " chooser \"" + chooserText + "\"" : ""));
    }
}
