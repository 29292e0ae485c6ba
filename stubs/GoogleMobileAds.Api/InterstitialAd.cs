// Stand-in for GoogleMobileAds.Api.InterstitialAd (Google Mobile Ads SDK): always loaded (so OnAdFailedToLoad never fires); Show logs the ad and logs it closed on the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string m_adUnitId;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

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

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }
}
