// Stands in for the Google Mobile Ads plug-in: interstitial and banner ads that load without any
// network once MobileAds is initialised, reporting their results synchronously.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Test setting: when true, every LoadAd fails even after Initialize.
        /// </summary>
        public static bool FailLoads;

        internal static bool Initialized;

        public static void Initialize(string appId)
        {
            Initialized = true;
        }

        /// <summary>
        /// Null when a load would succeed, else the reason it fails.
        /// </summary>
        internal static string LoadError()
        {
            if (!Initialized)
            {
                return "MobileAds is not initialized";
            }
            if (FailLoads)
            {
                return "No fill";
            }
            return null;
        }
    }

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

        private AdSize()
        {
        }
    }

    public enum AdPosition
    {
        Top
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>
    /// A full-screen ad: LoadAd makes it loaded, Show shows it once and then raises OnAdClosed.
    /// </summary>
    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        private bool loaded;
        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed)
            {
                return;
            }

            string error = MobileAds.LoadError();
            if (error != null)
            {
                loaded = false;
                if (OnAdFailedToLoad != null)
                {
                    OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = error });
                }
                return;
            }

            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }

            loaded = false;
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    /// <summary>
    /// A banner: LoadAd succeeds silently or raises OnAdFailedToLoad. Nothing is drawn, so Hide
    /// has nothing to do, and the banner never closes by itself.
    /// </summary>
    public class BannerView
    {
#pragma warning disable CS0067
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning restore CS0067
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        private bool destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed)
            {
                return;
            }

            string error = MobileAds.LoadError();
            if (error != null && OnAdFailedToLoad != null)
            {
                OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = error });
            }
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }
}
