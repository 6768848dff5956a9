/*
 * Keeps one lazily created TalritixImp whose construction starts the purchase, ad, analytics and
 * Facebook services. It then routes each call to IAPUtils, AdMobUtils, SettingsUtils, RoutingUtils
 * or the analytics SDKs. The daily reward timer lives in preferences as the last reward time in
 * seconds, stored as a string. GetSecondsToReward compares that time with now, and
 * ProcessDailyReward claims the reward when no seconds remain. Each Fire method logs the same
 * occurrence to both GameAnalytics and Facebook.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;


// This is the implementation of the Talritix class, used
// as a facade to call all main functionalities
// in a unified way

namespace Talritix
{
	public class TalritixImp : Talritix
	{
		/// <summary>
		/// Preference key holding the last reward time as a decimal string of seconds.
		/// </summary>
		const String lastRewardTimeKey = "time_last_reward";

		private static Talritix instance;

		/// <summary>
		/// Being private, the constructor is reached only through GetInstance, and it runs Init
		/// once for the instance.
		/// </summary>
		private TalritixImp ()
		{
			Init ();
		}

		public static Talritix GetInstance(){
			// The first call creates the instance, and later calls return that same one.
			if(instance == null){
				instance = new TalritixImp ();	
			}
			return instance;
		}

		public void Init(){
			IAPUtils.Initialize (); 			// Initialize IAP Utils
			AdMobUtils.Initialize (); 			// Initialize AdMob Utils
			GameAnalyticsSDK.GameAnalytics.Initialize ();	// Initialize Game Analytics
			Facebook.Unity.FB.Init ();		// Initialize Facebook SDK
		}

		public void EnableSound(AudioSource audioSource, bool enable){
			SettingsUtils.EnableSound (audioSource, enable);
		}

		public void SavePrefData(String key, String value){
			SettingsUtils.SaveToPref (key, value);
		}

		public void SavePrefData(string key, int value){
			SettingsUtils.SaveToPref (key, value);
		}

		public String GetPrefStringData(String key){
			return SettingsUtils.GetStringFromPrefs (key);
		}

		public int GetPrefIntData (String key){
			return SettingsUtils.GetIntFromPrefs (key);
		}

		public void SaveUserData<T>(String key, T value) where T : SecureData{
			SettingsUtils.Save (key, value);
		}

		public T GetUserData<T>(String key) where T : SecureData{
			return SettingsUtils.Load<T> (key);
		}

		private double GetSeconds(DateTime date){
			// Turns a DateTime into total seconds from DateTime's zero point, so two results
			// subtract to the elapsed seconds.
			return TimeSpan.FromTicks (date.Ticks).TotalSeconds;
		}

		public int GetSecondsToReward ()
		{
			int rewardTime = 0;

			// If parsing the stored value throws a FormatException, rewardTime stays 0 and the
			// reward counts as due.
			try
			{
				// Remaining time is the delay minus the time since the last reward; with an 86400
				// second delay and a reward 3600 seconds ago the result is 82800, and it goes
				// negative once the delay has passed.
				rewardTime = (int)(TalritixAppConfig.REWARD_DELAY_IN_SECONDS -
					(GetSeconds(DateTime.Now) - Double.Parse(GetPrefStringData(lastRewardTimeKey))));                        
			}
			catch (FormatException)
			{
			}

			return rewardTime;
		}

		public void NotifyRewardReceived(){
			// Recording the current time restarts the countdown that GetSecondsToReward measures.
			SavePrefData (lastRewardTimeKey, GetSeconds(DateTime.Now).ToString ());
		}

		public int ProcessDailyReward(){
			// Returns 1 and records the time when the reward is due; otherwise returns 0 without
			// changing anything.
			if (GetSecondsToReward () <= 0) {
				NotifyRewardReceived ();
				return 1;
			}
			return 0;
		}

		public void NavigateToStorePage ()
		{
			RoutingUtils.RequestRate ();
		}

		public void NavigateToFacebookPage ()
		{
			RoutingUtils.RequestFacebook ();
		}

		public void BuyProduct (IAPRequest purchaseRequest)
		{
			IAPUtils.GetInstance().BuyProduct (purchaseRequest);
		}

		public void RestorePurchases ()
		{
			IAPUtils.GetInstance ().RestorePurchases ();	
		}

		public void RequestBanner ()
		{
			AdMobUtils.GetInstance ().RequestBanner ();
		}

		public void RequestInterstitial ()
		{
			AdMobUtils.GetInstance ().RequestInterstitial ();
		}

		public void RequestRewardedVideo ()
		{
			AdMobUtils.GetInstance ().RequestRewardedVideo ();
		}

		public void ShowInterstitial ()
		{
			AdMobUtils.GetInstance ().ShowInterstitial ();
		}

		public void ShowRewardedVideo (Func<Reward, int> onRewardListener)
		{
			AdMobUtils.GetInstance ().ShowRewardedVideo (onRewardListener);
		}

		/// <summary>
		/// Sends a GameAnalytics progression start carrying the level, while the Facebook
		/// round_start event carries no level.
		/// </summary>
		public void FireRoundStartEvent (string level)
		{
			// GA
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Start, level);

			// FB
			Facebook.Unity.FB.LogAppEvent ("round_start");
		}

		/// <summary>
		/// GameAnalytics gets level and score as a completed progression, and Facebook gets them in
		/// a parameter dictionary with a null value sum.
		/// </summary>
		public void FireRoundEndEvent (string level, int score)
		{		
			// GA
			GameAnalyticsSDK.GameAnalytics.NewProgressionEvent (GameAnalyticsSDK.GAProgressionStatus.Complete, level, score);

			// FB
			var data = new System.Collections.Generic.Dictionary<string, object>();
			data ["level"] = level;
			data ["score"] = score;
			Facebook.Unity.FB.LogAppEvent ("round_end", null, data);
		}

		public void FireSingleEvent (string singleEvent)
		{
			// GA
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent(singleEvent);

			// FB
			Facebook.Unity.FB.LogAppEvent (singleEvent);
		}

		public void FireSingleEvent (string singleEvent, float eventValue)
		{		
			// GA
			GameAnalyticsSDK.GameAnalytics.NewDesignEvent (singleEvent, eventValue);

			// FB
			Facebook.Unity.FB.LogAppEvent (singleEvent, eventValue);
		}

		/// <summary>
		/// Reports the purchase in US cents as a Google Play business event with the other fields
		/// empty, and to Facebook as fb_mobile_purchase with amount and item id.
		/// </summary>
		public void FireBusinessEvent (int amountInCents, String itemId)
		{		
			// GA
			GameAnalyticsSDK.GameAnalytics.NewBusinessEventGooglePlay("USD", amountInCents, string.Empty, itemId, string.Empty, string.Empty, string.Empty);

			// FB
			var data = new System.Collections.Generic.Dictionary<string, object>();
			data ["amount"] = amountInCents;
			data ["itemID"] = itemId;
			Facebook.Unity.FB.LogAppEvent ("fb_mobile_purchase", null, data);
		}

		/// <summary>
		/// Sent as an Error severity GameAnalytics event and as a plain Facebook event named by the
		/// message.
		/// </summary>
		public void FireErrorEvent (string errorEvent)
		{
			// GA
			GameAnalyticsSDK.GameAnalytics.NewErrorEvent(GameAnalyticsSDK.GAErrorSeverity.Error, errorEvent);

			// FB
			Facebook.Unity.FB.LogAppEvent (errorEvent);
		}
	}
}
