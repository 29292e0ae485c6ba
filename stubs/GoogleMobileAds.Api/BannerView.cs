// Stand-in for GoogleMobileAds.Api.BannerView (Google Mobile Ads SDK): a banner that is always filled; loading shows it, Destroy removes it; each step is logged.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class BannerView
    {
        private readonly string m_adUnitId;
        private readonly AdSize m_size;
        private readonly AdPosition m_position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            m_adUnitId = adUnitId;
            m_size = adSize;
            m_position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Host.Log("Ads: banner " + m_adUnitId + " shown (" + m_size + ", " + m_position + ")");
        }

        public void Destroy()
        {
            Host.Log("Ads: banner " + m_adUnitId + " destroyed");
        }
    }
}
