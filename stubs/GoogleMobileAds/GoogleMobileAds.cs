// Stand-in for the Google Mobile Ads Unity plugin: not its code. It reaches no server and shows no
// ad: a load succeeds at once, and each show or hide writes a line. Compiled with the game, beside
// the plugin's own files in src/GoogleMobileAds.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        readonly AdPosition position;
        bool loaded;

        public BannerView(string adUnitId, AdPosition position)
        {
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public void Show()
        {
            if (loaded)
            {
                Engine.Say("ad: banner shown at " + position);
            }
        }

        public void Hide()
        {
            Engine.Say("ad: banner hidden at " + position);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            loaded = false;
            Engine.Say("ad: interstitial shown");
        }
    }
}
