// Plain stand-in of Google Mobile Ads for Unity, an ad service: an ad loads while the network is
// reachable, and showing it plays through at once. No ad is fetched or drawn.
using System;
using UnityEngine;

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
        public static readonly AdSize SmartBanner = new AdSize(0, 0);

        public AdSize(int width, int height)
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

    public class Reward : EventArgs
    {
    }

    /// <summary>
    /// What the ad formats share.
    /// </summary>
    public class Ad
    {
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            loaded = Application.internetReachability != NetworkReachability.NotReachable;
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Network Error" });
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>
        /// A loaded ad opens, plays and closes; it is no longer loaded after.
        /// </summary>
        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            Play();
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Releases the ad: it is no longer loaded and calls none of its handlers.
        /// </summary>
        public void Destroy()
        {
            loaded = false;
            OnAdLoaded = OnAdOpening = OnAdClosed = OnAdLeavingApplication = null;
            OnAdFailedToLoad = null;
        }

        protected virtual void Play()
        {
        }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }
    }

    public class NativeExpressAdView : Ad
    {
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        // Stand-in setting, for tests: the viewer closes the video before its end.
        public static bool closedBeforeEnd;

        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        /// <summary>
        /// Stand-in only: a new shared video, nothing loaded, watched to the end.
        /// </summary>
        public static void Reset()
        {
            Instance = new RewardBasedVideoAd();
            closedBeforeEnd = false;
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            LoadAd(request);
        }

        protected override void Play()
        {
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (!closedBeforeEnd)
            {
                OnAdRewarded?.Invoke(this, new Reward());
            }
        }
    }
}
