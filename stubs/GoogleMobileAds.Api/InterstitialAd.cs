// Stand-in for GoogleMobileAds.Api.InterstitialAd (Google Mobile Ads SDK): always loaded; Show logs the ad and logs it closed on the next frame.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string m_adUnitId;

        public InterstitialAd(string adUnitId)
        {
            m_adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            Host.Log("Ads: interstitial " + m_adUnitId + " loaded");
        }

        public bool IsLoaded()
        {
            return true;
        }

        public void Show()
        {
            Host.Log("Ads: interstitial " + m_adUnitId + " shown");
            Host.NextFrame(() => Host.Log("Ads: interstitial " + m_adUnitId + " closed"));
        }
    }
}
