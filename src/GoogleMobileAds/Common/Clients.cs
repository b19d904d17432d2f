using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform-specific ad clients implement this. The volume and mute settings apply to every ad
    /// in the app.
    /// </summary>
    public interface IMobileAdsClient
    {
        // Initialize with app id.
        void Initialize(String appId);


        // Sets the application wide volume level for ads.
        void SetApplicationVolume(float volume);


        // Sets the application as sound muted.
        void SetApplicationMuted(bool muted);


        // Sets the application as pause on background
        void SetiOSAppPauseOnBackground(bool pause);
    }

    /// <summary>
    /// A failed request is reported through OnAdFailedToLoad. Subscribe to both events before
    /// calling LoadAd.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Raised when an ad request failed to load
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a custom native ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Ad loader
        void LoadAd(AdRequest request);
    }

    // This interface is used for creating template for a native ad
    public interface ICustomNativeTemplateClient
    {
        // Gets the template id to construct the corresponding native view
        string GetTemplateId();

        // Gets a texture from the image asset with the given key
        byte[] GetImageByteArray(string key);

        // Gets a list of all available asset names in this Native Ad
        List<string> GetAvailableAssetNames();

        // Gets the text with this key
        string GetText(String key);

        // Records that a user has clicked an asset in this Native Ad, with the given key
        void PerformClick(String assetName);

        // Records impression for the Native Ad
        void RecordImpression();
    }
}
