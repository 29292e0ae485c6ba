// Stand-in for Tapdaq.TDCallbacks, TDAdEvent and TDNativeAdType (Tapdaq mediation SDK): the static events the game listens to and their payload.
using System;

namespace Tapdaq
{
    public static class TDCallbacks
    {
        public static event Action TapdaqConfigLoaded;

        public static event Action<TDAdEvent> AdAvailable;

        internal static void RaiseTapdaqConfigLoaded()
        {
            if (TapdaqConfigLoaded != null)
            {
                TapdaqConfigLoaded();
            }
        }

        internal static void RaiseAdAvailable(TDAdEvent e)
        {
            if (AdAvailable != null)
            {
                AdAvailable(e);
            }
        }
    }

    public class TDAdEvent
    {
        public string adType;
        public string tag;

        internal TDAdEvent(string adType, string tag)
        {
            this.adType = adType;
            this.tag = tag;
        }
    }

    public enum TDNativeAdType
    {
        Square,
    }
}
