/*
 * Wraps Google Mobile Ads in a lazily created singleton, so Initialize must run before
 * GetInstance, which throws otherwise. The constructor initializes the SDK, creates the banner and
 * hooks the shared rewarded-video object's events once. Interstitials and rewarded videos reload
 * themselves whenever one is closed or fails to load. A reward callback passed to
 * ShowRewardedVideo is kept until the reward event fires, and it is cleared each time a new
 * rewarded video is requested.
 */
using GoogleMobileAds.Api;
using System;

public class AdMobUtils
{
    private static AdMobUtils instance;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardedVideoAd;
    private Func<Reward, int> rewardListener;

    private AdMobUtils()
    {
        MobileAds.Initialize(TalritixAppConfig.APP_ID);
        bannerView = new BannerView(TalritixAppConfig.BANNER_PLACEMENT, AdSize.Banner, TalritixAppConfig.BANNER_POSITION);
        rewardedVideoAd = RewardBasedVideoAd.Instance;
        rewardedVideoAd.OnAdClosed += OnRewardedVideoClosed;
        rewardedVideoAd.OnAdRewarded += OnReward;
        // Retrying from the failure handler requests again at once, with no delay and no limit on
        // attempts.
        rewardedVideoAd.OnAdFailedToLoad += (object s, AdFailedToLoadEventArgs e) => RequestRewardedVideo();        
    }

    public static void Initialize()
    {
        if (instance == null) instance = new AdMobUtils();
    }

    public static AdMobUtils GetInstance()
    {
        if (instance == null) throw new NullReferenceException("AdMob was not being initialized");
        return instance;
    }

    public void RequestBanner()
    {
        bannerView.LoadAd(ConstructAdRequest());
    }

    public void RequestInterstitial()
    {
        // Each load uses a fresh InterstitialAd, so the previous one is destroyed before a new one
        // is created and given its own handlers.
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd(TalritixAppConfig.INTERSTITIAL_PLACEMENT);
        interstitial.OnAdClosed += OnInterstitialClosed;
        interstitial.OnAdFailedToLoad += (object s, AdFailedToLoadEventArgs e) => RequestInterstitial();
        interstitial.LoadAd(ConstructAdRequest());
    }

    public void RequestRewardedVideo()
    {
        // OnRewardedVideoClosed also calls this, so the listener set by ShowRewardedVideo lasts
        // only until that video closes. A reward event that arrives after the close finds no
        // listener.
        rewardListener = null;
        rewardedVideoAd.LoadAd(ConstructAdRequest(), TalritixAppConfig.REWARDED_PLACEMENT);
    }

    public bool IsInterstitialLoaded()
    {
        return interstitial != null && interstitial.IsLoaded();
    }

    public bool IsRewardedLoaded()
    {
        return rewardedVideoAd.IsLoaded();
    }

    public bool ShowInterstitial()
    {
        if(interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            return true;
        }
        else return false;
    }

    public bool ShowRewardedVideo(Func<Reward, int> rewardListener)
    {
        // The listener is stored even when no video is loaded and false is returned.
        this.rewardListener = rewardListener;
        if (rewardedVideoAd.IsLoaded())
        {
            rewardedVideoAd.Show();
            return true;
        }
        else return false;
    }

    private void OnInterstitialClosed(object sender, EventArgs e)
    {
        RequestInterstitial();
    }

    private void OnRewardedVideoClosed(object sender, EventArgs eventArgs)
    {
        RequestRewardedVideo();
    }

    private void OnReward(object sender, Reward reward)
    {
        // The listener's int result is ignored.
        if (rewardListener != null) rewardListener.Invoke(reward);
    }    

    private AdRequest ConstructAdRequest()
    {
        return new AdRequest.Builder().Build();
    }
}
