// Stand-in for Tapdaq.AdManager (Tapdaq mediation SDK): the configuration and every native ad are always available; each is reported through TDCallbacks on the next frame, and impressions and clicks are logged.
using UnityEngine;

namespace Tapdaq
{
    public static class AdManager
    {
        public static void Init()
        {
            Host.Log("Ads: Tapdaq init");
            Host.NextFrame(TDCallbacks.RaiseTapdaqConfigLoaded);
        }

        public static void LoadNativeAdvertForTag(string tag, TDNativeAdType nativeType)
        {
            Host.Log("Ads: Tapdaq native " + nativeType + " ad for " + tag + " loaded");
            Host.NextFrame(() => TDCallbacks.RaiseAdAvailable(new TDAdEvent("NATIVE_AD", tag)));
        }

        public static TDNativeAd GetNativeAd(TDNativeAdType adType, string tag)
        {
            return new TDNativeAd(tag);
        }

        public static void SendNativeImpression(TDNativeAd ad)
        {
            Host.Log("Ads: Tapdaq native ad for " + ad.Tag + " shown");
        }

        public static void SendNativeClick(TDNativeAd ad)
        {
            Host.Log("Ads: Tapdaq native ad for " + ad.Tag + " clicked");
        }
    }
}
