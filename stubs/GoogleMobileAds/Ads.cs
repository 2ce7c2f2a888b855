// Stand-in for the Google Mobile Ads SDK: the types that the game's scripts use and no file of
// src/ holds. It reaches no network: every request loads at once, and a full-screen ad that is
// shown is dismissed at once, as by a user, so it closes and raises OnAdClosed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        /// <summary>
        /// Whether a banner shows on the screen now.
        /// </summary>
        public static bool showing;

#pragma warning disable CS0067 // no user closes a banner here
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning restore CS0067

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) { }

        public void Show()
        {
            showing = true;
        }

        public void Hide()
        {
            showing = false;
        }

        public void Destroy()
        {
            showing = false;
        }
    }

    public class InterstitialAd
    {
        /// <summary>
        /// How many full-screen ads have been shown.
        /// </summary>
        public static int shownCount;

        bool loaded;

        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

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
            if (!loaded)
                return;
            loaded = false;
            shownCount++;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }
}
