/*
 * Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): ad requests load at once; an
 * interstitial's Show logs it and closes; the rewarded video's Show logs it, rewards and closes;
 * the banner logs that it loaded, and where. No ad network is reached.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) => Engine.Log("ads: initialized " + appId);
    }

    public class BannerView
    {
        readonly string unit;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { unit = adUnitId; this.position = position; }

        public void LoadAd(AdRequest request) => Engine.Log("ads: banner " + unit + " loaded at " + position);
    }

    public class InterstitialAd
    {
        readonly string unit;
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) { unit = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Destroy() => loaded = false;

        public void Show()
        {
            loaded = false;
            Engine.Log("ads: interstitial " + unit + " shown");
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        string unit;
        bool loaded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request, string adUnitId) { unit = adUnitId; loaded = true; }
        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            var reward = new Reward { Type = "continue", Amount = 1 };
            Engine.Log("ads: rewarded video " + unit + " shown, reward " + reward.Amount + " " + reward.Type);
            OnAdRewarded?.Invoke(this, reward);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
