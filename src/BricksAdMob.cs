using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

/// <summary>
/// Persistent ad singleton. Banners and interstitials come from Google Mobile Ads, videos from
/// Unity Ads. The ids are set in the scene.
/// </summary>
public class BricksAdMob : MonoBehaviour
{
    public enum BannerAdPos
    {
        TopLeft,
        TopRight
    }
    public static BricksAdMob instance = null;
    public string AppId, BannerAdUnitId, InterstitialAdUnitId, UnityGameId;
    public BannerAdPos BannerAdPosition;
    BannerView bannerView;
    InterstitialAd interstitial;
    private void Awake()
    {
        // The first instance is kept across scenes. Copies created when a scene reloads destroy
        // themselves.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        MobileAds.Initialize(AppId);
        Advertisement.Initialize(UnityGameId);
        RequestInterstitial();
    }
    /// <summary>
    /// Shows a banner at BannerAdPosition in place of the one shown before.
    /// </summary>
    public void showBannerAd()
    {
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(BannerAdUnitId, BannerAdPosition == BannerAdPos.TopRight ? AdPosition.TopRight : AdPosition.TopLeft);
        bannerView.LoadAd(new AdRequest.Builder().Build());
        bannerView.Show();
    }
    public void HideBannerAd()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
    /// <summary>
    /// Shows the interstitial when one has loaded, then loads the next.
    /// </summary>
    public void showInterstitialAd()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }
    void RequestInterstitial()
    {
        interstitial = new InterstitialAd(InterstitialAdUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
    public void ShowUnityAd()
    {
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }
}
