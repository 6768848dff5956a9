/*
 * Declares one service facade for the game's platform features. It covers preference storage,
 * typed data limited to SecureData, timed and daily rewards, store and Facebook links, purchases,
 * banner, interstitial and rewarded ads, and analytics events.
 */
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;

namespace Talritix
{
    public interface Talritix
    {
        void Init();

        void EnableSound(AudioSource audioSource, bool enable);

        void SavePrefData(string key, string value);
        void SavePrefData(string key, int value);

        string GetPrefStringData(string key);
        int GetPrefIntData(string key);

        /// <summary>
        /// The SecureData constraint means only types derived from SecureData can be stored or read
        /// through these two methods.
        /// </summary>
        void SaveUserData<T>(string key, T value) where T : SecureData;
        T GetUserData<T>(string key) where T : SecureData;

        int GetSecondsToReward();
        void NotifyRewardReceived();
        int ProcessDailyReward();

        void NavigateToStorePage();
        void NavigateToFacebookPage();

        void BuyProduct(IAPRequest purchaseRequest);
        void RestorePurchases();

        /// <summary>
        /// Each Request method is separate from its Show counterpart, so an ad can be loaded before
        /// it is needed.
        /// </summary>
        void RequestBanner();
        void RequestInterstitial();
        void RequestRewardedVideo();

        void ShowInterstitial();
        /// <summary>
        /// The listener receives the Reward granted by the video and returns an int.
        /// </summary>
        void ShowRewardedVideo(System.Func<Reward, int> onRewardListener);

        void FireRoundStartEvent(string level);
        void FireRoundEndEvent(string level, int score);

        void FireSingleEvent(string singleEvent);
        void FireSingleEvent(string singleEvent, float eventValue);

        void FireBusinessEvent(int amountInCents, string itemId);

        void FireErrorEvent(string errorEvent);
    }
}
