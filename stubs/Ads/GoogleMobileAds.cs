// Stands in for the Google Mobile Ads plug-in: the interstitial ad shows at once (taking the focus while it shows), or fails to load when offline (ADS_OFFLINE=1).
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            loaded = Environment.GetEnvironmentVariable("ADS_OFFLINE") != "1";
            if (loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            UnityEngine.Debug.Log("Interstitial ad shown (" + adUnitId + ")");
            // The ad covers the game: the app loses the focus while it shows and gets it back when it is closed.
            UnityEngine.Engine.ApplicationFocus(false);
            UnityEngine.Engine.ApplicationFocus(true);
        }
    }
}
