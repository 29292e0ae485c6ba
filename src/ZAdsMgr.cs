/*
 * Shows Google Mobile Ads banners and interstitials and a Unity Ads rewarded video, and each call
 * returns early when removeAds is above zero. Start reads removeAds once from PlayerPrefs.
 * Interstitials are cycled: RequestInterstitial creates and loads one, and ShowInsterstitial shows
 * it when loaded and at once requests the next. RequestInterstitial must run before
 * IsInterstitialAvailable or ShowInsterstitial, and ShowBanner before HideBannerAd, because those
 * fields are only set there.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;





/// <summary>
/// Ad mgr for GoogleAds & Unity Plugins
/// </summary>
public class ZAdsMgr : ZSingleton<ZAdsMgr>
{
    private int m_currentTries;
    /// <summary>
    /// Any value above zero blocks every ad here; a missing Removeads key reads as 0, so ads show
    /// by default.
    /// </summary>
    public int removeAds;

    BannerView bannerView;
    InterstitialAd interstitial;

    /// <summary>
    /// True from the moment a load is started until the ad is shown or its load fails, so repeated
    /// requests do not reload.
    /// </summary>
    private bool isInterstitialRequest;
    private bool m_isCrossPromotionAvailable; 

    private void Start()
    {
        m_currentTries = 0;
        removeAds = PlayerPrefs.GetInt("Removeads");
        isInterstitialRequest = false;
        m_isCrossPromotionAvailable = true;
    }

    #region REWARD

    public void ShowAdPopup()
    {
        if (removeAds > 0)
        {
            return;
        }

        MobileNativeDialog dialog = new MobileNativeDialog("Make Support the Dev!", "Click yes to help the dev make more games!");

        dialog.OnComplete += OnAdPopUpClose;

    }

    /// <summary>
    /// Only a yes plays the rewarded video, and only when Unity Ads reports it ready.
    /// </summary>
    private void OnAdPopUpClose(MNDialogResult result)
    {
        if (result == MNDialogResult.YES && Advertisement.IsReady())
        {
            Advertisement.Show("rewardedVideo");
        }
    }


    private bool DontShowAd()
    {
        m_currentTries++;
        if (m_currentTries > 3)
        {
            m_currentTries = 0;
            return false;
        }
        return true;
    }

    #endregion



    #region BANNER

    public void ShowBanner()
    {
        if (removeAds > 0)
        {
            return;
        }

        // Each call builds a new bottom SmartBanner from ZGameMgr's Android unit id and loads it
        // with a default request.
        string adUnitId = ZGameMgr.instance.BANNER_URL_ANDROID;

        if (bannerView != null)
            bannerView.Destroy();
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder()      
          
            .Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    public void HideBannerAd()
    {
        bannerView.Destroy();
    }

    #endregion


    #region INTERSTITIAL


    public void RequestInterstitial()
    {
        if (removeAds > 0)
        {
            return;
        }

        if (isInterstitialRequest == true)
        {
            return;
        }

        string adUnitId = ZGameMgr.instance.INTERSTITIAL_URL_ANDROID;

       
        #region Interstitial
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;



        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("TEST_DEVICE_ID_1")
            .AddTestDevice("TEST_DEVICE_ID_2")
                                                                     // Add the test device(s) for simulators
            .AddTestDevice("SIMULATOR")    // All simulators are test devices
            .Build();

        // Load the interstitial with the request.
        interstitial.LoadAd(request);

        #endregion

        isInterstitialRequest = true;

    }

    private void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isInterstitialRequest = false;
    }

    #region AD CONTROL

    public bool IsInterstitialAvailable()
    {
        if (removeAds > 0)
        {
            return false;
        }

        if (interstitial.IsLoaded())
        {
            return true;

        }

        return false;

    }

    public void ShowInsterstitial()
    {
        if (removeAds > 0)
        {
            return;
        }

        if (IsInterstitialAvailable())
        {
            interstitial.Show();
            // Cleared before re-requesting; otherwise the early return in RequestInterstitial
            // would skip loading the next ad.
            isInterstitialRequest = false;

            RequestInterstitial();
        }

    }

    #endregion

    #endregion
}
