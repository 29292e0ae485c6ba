// Stand-in for UnityEngine.Advertisements.Advertisement (Unity Ads): every placement is ready; Show logs the video and reports it finished on the next frame.
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady()
        {
            return true;
        }

        public static bool IsReady(string placementId)
        {
            return true;
        }

        public static void Show(string placementId)
        {
            Show(placementId, null);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Host.Log("Ads: video " + placementId + " shown");
            Host.NextFrame(() =>
            {
                Host.Log("Ads: video " + placementId + " " + ShowResult.Finished);
                if (showOptions != null && showOptions.resultCallback != null)
                {
                    showOptions.resultCallback(ShowResult.Finished);
                }
            });
        }
    }
}
