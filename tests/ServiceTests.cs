using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class Profile : SecureData
{
    public int best;
    public string name;
}

// the present, the store, the links, Talritix and the Facebook menus
public class ServiceTests
{
    [Fact]
    public void ThePresentGivesMoneyThenCountsDownAcrossRestarts()
    {
        var game = new Game();
        Assert.Contains("textField: Ready!", game.Screen);
        var screen = game.Run("click presentButton", "wait 600");
        Assert.Contains("moneyText: 25", screen);
        Assert.Matches("textField: 01:59:(4|5)\\d", screen);
        screen = game.Run("click presentButton", "wait 600");
        Assert.Contains("moneyText: 25", screen);
        Assert.DoesNotContain("2h_reward", screen);
        Assert.Matches("textField: 01:5\\d:\\d\\d", game.Restart().Screen);
    }

    [Fact]
    public void UnpaidPurchasesCreditNothing()
    {
        var game = new Game();
        var screen = game.Run("click noAdsButton");
        Assert.Contains("log: OnPurchaseFailed: FAIL. Product: '21337', PurchaseFailureReason: PaymentDeclined", screen);
        Assert.Contains(" noAdsButton", screen);
        Assert.Contains("livesText: 3", game.Run("click buyLivesButton"));
        Assert.Contains("moneyText: 0", game.Run("click BuyCrystals"));
        Assert.Contains("log: RestorePurchases FAIL. Not supported on this platform. Current = Android", game.Run("click settingsButton", "click restorePurchasesButton"));
        Assert.False(game.Control.noAds);
    }

    [Fact]
    public void PaidNoAdsHidesItsButtonAndStopsInterstitials()
    {
        var game = new Game();
        using (new PaidStore())
        {
            var screen = game.Run("click noAdsButton");
            Assert.Contains("log: ProcessPurchase: PASS. Product: '21337'", screen);
            Assert.Contains("log: analytics: business 299 USD 21337", screen);
            Assert.DoesNotContain("noAdsButton", screen);
        }
        Assert.DoesNotContain("interstitial", game.Run("wait 7300", "click PlayGame"));
        Assert.DoesNotContain("noAdsButton", game.Restart().Screen);
    }

    [Fact]
    public void PaidLivesRefreshTheContinueChoicesAndCrystalsAddMoney()
    {
        var game = new Game();
        game.Control.lives = 0;
        Assert.Contains(" buyLivesOnDeathRightButton", game.Die());
        using (new PaidStore())
        {
            var screen = game.Run("click buyLivesOnDeathRightButton");
            Assert.Contains("livesText: 10", screen);
            Assert.Contains(" useLiveToContinueRightButton", screen);
            Assert.DoesNotContain("buyLivesOnDeath", screen);
            Assert.Contains("moneyText: 500", game.Run("click BuyCrystals"));
        }
        Assert.Contains("moneyText: 500", game.Restart().Screen);
    }

    [Fact]
    public void APurchaseWaitingIsNotSentTwiceAndAnUnaskedProductCreditsNothing()
    {
        var game = new Game();
        using (var store = new PaidStore { answers = false })
        {
            game.Run("click BuyCrystals", "click BuyCrystals");
            Assert.Equal(1, store.purchases);
            IAPUtils.GetInstance().ProcessPurchase(new PurchaseEventArgs(store.products.WithID("22337")));
            Assert.Contains("log: ProcessPurchase: FAIL. Unknown product: '22337'", game.Run("wait 1"));
            Assert.Equal(3, game.Control.lives);
            IAPUtils.GetInstance().ProcessPurchase(new PurchaseEventArgs(store.products.WithID("23337")));
            Assert.Equal(500, game.Control.money);
        }
    }

    [Fact]
    public void TheRateAndFacebookButtonsOpenTheirPages()
    {
        var game = new Game();
        game.Control.level = 5;
        game.Run("click PlayGame");
        game.PassLevel();
        var screen = game.Run("click rateButton");
        Assert.Contains("log: open URL: market://details?id=com.example.carousel", screen);
        Assert.Contains("log: analytics: design rate_button_clicked", screen);
        Assert.Contains("log: open URL: https://facebook.example/studio", game.Run("click settingsButton", "click facebookButton"));
    }

    [Fact]
    public void TalritixKeepsPreferencesAndTypedData()
    {
        var game = new Game();
        var talritix = Talritix.CREATOR.GetTalritix();
        talritix.SavePrefData("name", "ball");
        talritix.SavePrefData("count", 7);
        talritix.SaveUserData("profile", new Profile { best = 12, name = "x" });
        new Game();
        game.Restart();
        Assert.Equal(("ball", 7), (talritix.GetPrefStringData("name"), talritix.GetPrefIntData("count")));
        Assert.Equal((12, "x"), (talritix.GetUserData<Profile>("profile").best, talritix.GetUserData<Profile>("profile").name));
        Assert.Equal("", talritix.GetPrefStringData("missing"));
        Assert.Null(talritix.GetUserData<Profile>("missing"));
        var audio = new GameObject("audio", typeof(AudioSource)).GetComponent<AudioSource>();
        talritix.EnableSound(audio, false);
        audio.PlayOneShot(new AudioClip { name = "Ping" });
        talritix.EnableSound(audio, true);
        audio.PlayOneShot(new AudioClip { name = "Pong" });
        Assert.Equal(new[] { "sound: Pong" }, Engine.log.Where(l => l.StartsWith("sound")).ToArray());
    }

    [Fact]
    public void TheDailyRewardIsGivenOnceUntilTheDelayHasPassed()
    {
        new Game();
        var talritix = Talritix.CREATOR.GetTalritix();
        Assert.Equal(0, talritix.GetSecondsToReward());
        Assert.Equal(1, talritix.ProcessDailyReward());
        Assert.InRange(talritix.GetSecondsToReward(), 7190, 7200);
        Assert.Equal(0, talritix.ProcessDailyReward());
        talritix.SavePrefData("time_last_reward", (TimeSpan.FromTicks(DateTime.Now.Ticks).TotalSeconds - 7201).ToString());
        Assert.True(talritix.GetSecondsToReward() <= 0);
    }

    [Fact]
    public void TalritixAdsAndEventsReachTheStandIns()
    {
        var game = new Game();
        var talritix = Talritix.CREATOR.GetTalritix();
        Game.Set(AdMobUtils.GetInstance(), "interstitial", null);
        Assert.False(AdMobUtils.GetInstance().ShowInterstitial());
        talritix.RequestBanner();
        talritix.RequestInterstitial();
        talritix.ShowInterstitial();
        var rewards = 0;
        talritix.ShowRewardedVideo(r => rewards += (int)r.Amount);
        talritix.FireSingleEvent("tested", 2.5f);
        talritix.FireErrorEvent("broken");
        var screen = game.Run("wait 1");
        foreach (var line in new[] { "ads: banner YOUR_BANNER_AD_UNIT_ID loaded at Bottom", "ads: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown",
            "analytics: design tested 2.5", "facebook: event tested 2.5", "analytics: error Error broken", "facebook: event broken" })
            Assert.Contains("log: " + line, screen);
        Assert.Equal(1, rewards);
        Assert.True(AdMobUtils.GetInstance().IsRewardedLoaded() && AdMobUtils.GetInstance().IsInterstitialLoaded());
    }

    [Fact]
    public void TheFacebookMenusAnswer()
    {
        var game = new Game();
        Assert.StartsWith("scene 3", game.Run("scene 3"));
        var screen = game.Run("gui Log FB App Event");
        Assert.Contains("log: facebook: event fb_mobile_achievement_unlocked {fb_description: Clicked 'Log AppEvent' button}", screen);
        Assert.Contains("log: You may see results showing up at https://www.facebook.com/analytics/" + Facebook.Unity.FB.AppId, screen);
        Assert.Contains("log: Error: No user is signed in", game.Run("gui Refresh Access Token"));
        Assert.Contains("log: Success: {\"url\":\"\"}", game.Run("gui Get App Link"));
        Assert.Contains("log: Success: {\"url\":\"\"}", game.Run("gui Fetch Deferred App Link"));
        Assert.Equal("no menu shows Share", game.Run("gui Share"));
    }
}
