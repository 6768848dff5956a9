using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

// the game scene
public class GameTests
{
    [Fact]
    public void StartCreatesTheSaveAndShowsTheMenu()
    {
        var game = new Game();
        Assert.True(File.Exists(Path.Combine(game.Dir, "saves", "SaveData.dat")));
        foreach (var line in new[] { "levelText: LEVEL 1", "scoreText: 0", "moneyText: 0", "livesText: 3", " PlayGame " })
            Assert.Contains(line, game.Screen);
        Assert.NotNull(IAPUtils.GetInstance());
        Assert.NotNull(AdMobUtils.GetInstance());
    }

    [Fact]
    public void PlayDropsABallWearingTheChosenSkin()
    {
        var game = new Game();
        game.Control.currentModelIndex = 3;
        var screen = game.Run("click PlayGame");
        Assert.DoesNotContain(" PlayGame", screen);
        Assert.Contains("log: analytics: progression Start 1", screen);
        var ball = GameObject.FindGameObjectWithTag("Ball");
        Assert.Equal("BallCube", ball.transform.GetChild(0).name);
        Assert.NotNull(Game.Find<PushBallButton>());
    }

    [Fact]
    public void TapPushesTheBallDownUntilATriggerSwitchesItOff()
    {
        var game = new Game();
        game.Run("click PlayGame");
        var body = GameObject.FindGameObjectWithTag("Ball").GetComponent<Rigidbody>();
        game.Run("tap");
        Assert.Equal(Vector3.down * 190, body.velocity);
        game.Run("hit trigger");
        body.velocity = Vector3.zero;
        game.Run("tap");
        Assert.Equal(Vector3.zero, body.velocity);
        game.Run("hit trigger", "tap");
        Assert.Equal(Vector3.down * 190, body.velocity);
    }

    [Fact]
    public void HitsScoreTheLevelAndPerfectHitsTheCounter()
    {
        var game = new Game();
        var screen = game.Run("click PlayGame", "hit circle");
        Assert.Contains("scoreText: 1", screen);
        Assert.Contains("flyingScoreTextPrefab: +1", screen);
        Assert.Contains("log: sound: NotPerfect", screen);
        screen = game.Run("hit perfect");
        Assert.Contains("scoreText: 3", screen);
        Assert.Contains("flyingPerfectTextPrefab: Great!", screen);
        Assert.Contains("log: sound: Perfect", screen);
        Assert.NotNull(Game.Find<ParticleBehavior>());
    }

    [Fact]
    public void AnOrdinaryHitResetsThePerfectCounter()
    {
        var game = new Game();
        Assert.Contains("scoreText: 5", game.Run("click PlayGame", "hit perfect", "hit circle", "hit perfect"));
    }

    [Fact]
    public void ThreePerfectHitsInARowUnlockBall11()
    {
        var game = new Game();
        game.Run("click PlayGame", "hit perfect", "hit perfect");
        Assert.False(game.Control.modelsUnlocked[11]);
        Assert.Contains("log: analytics: design model_unlocked_ 11", game.Run("hit perfect"));
        Assert.True(game.Control.modelsUnlocked[11]);
        Assert.Contains("flyingPerfectTextPrefab: Unreal!", game.Run("hit perfect"));
    }

    [Fact]
    public void PassingALevelPaysAndTapGoesToTheNextLevel()
    {
        var game = new Game();
        var screen = game.Run("click PlayGame", "hit circle", "hit circle", "hit circle", "hit circle", "hit circle");
        Assert.Contains("levelPassedWastedText: LEVEL PASSED", screen);
        Assert.Contains("tapToContinueRestartText: TAP TO CONTINUE", screen);
        Assert.All(UnityEngine.Object.FindObjectsOfType<PanelBehavior>(), p => Assert.Equal(Vector3.down * 300, p.GetComponent<Rigidbody>().velocity));
        screen = game.Run("wait 600", "tap");
        foreach (var line in new[] { "levelText: LEVEL 2", "scoreText: 5", "moneyText: 10", " PlayGame " })
            Assert.Contains(line, screen);
        Assert.Equal(2, game.Control.color);
        Assert.Equal((6, 2), (Host.Carousel<CircleBehavior>().Length, Host.Carousel<PanelBehavior>().Length));
    }

    [Fact]
    public void APassedLevelNowAndThenGivesABonusLife()
    {
        var game = new Game();
        Game.Set(game.Control, "bonusLivePercentAppearing", 100f);
        game.Run("click PlayGame");
        var screen = game.PassLevel();
        Assert.Contains("livesText: 4", screen);
        Assert.Contains("levelText: LEVEL 2", screen);
        Assert.Equal(4, game.Restart().Control.lives);
    }

    [Theory]
    [InlineData(1, 5, 1)]
    [InlineData(15, 15, 8)]
    [InlineData(50, 18, 11)]
    public void TheCarouselGrowsWithTheLevel(int level, int circles, int panels)
    {
        var game = new Game();
        game.Control.level = level;
        Game.Find<CarouselBehavior>().CalculatedAmountOfElelmentsDependingOnLevel(out var circleAmount, out var panelAmount, out var all);
        Assert.Equal((circles, panels, circles + panels), (circleAmount, panelAmount, all));
    }

    [Fact]
    public void TheRateButtonShowsOnceAfterLevel5()
    {
        var game = new Game();
        game.Control.level = 5;
        game.Run("click PlayGame");
        Assert.Contains(" rateButton", game.PassLevel());
        game.Run("click PlayGame");
        Assert.DoesNotContain(" rateButton", game.PassLevel());
    }

    [Fact]
    public void NextLevelUnlocksBall8AtLevel20AndBall7AfterThreeLevelsInOneLife()
    {
        var game = new Game();
        game.Control.level = 19;
        game.Run("click PlayGame");
        game.PassLevel();
        Assert.True(game.Control.modelsUnlocked[8]);
        game.Run("click PlayGame");
        game.PassLevel();
        Assert.False(game.Control.modelsUnlocked[7]);
        game.Run("click PlayGame");
        Assert.Contains("skinsButton[modelUnlocked]", game.PassLevel());
        Assert.True(game.Control.modelsUnlocked[7]);
    }

    [Fact]
    public void GameOverShowsWastedTheBestScoreAndTheContinueChoices()
    {
        var game = new Game();
        var screen = game.Run("click PlayGame", "hit circle", "hit panel");
        foreach (var line in new[] { "levelPassedWastedText: WASTED", "tapToContinueRestartText: TAP TO RESTART", "bestScoreText: BEST: 1", "newRecordText: NEW RECORD!", "orText: or", " rewardedVideoButtonOnRight", " useLiveToContinueRightButton" })
            Assert.Contains(line, screen);
        Assert.Null(GameObject.FindGameObjectWithTag("Ball"));
    }

    [Fact]
    public void AFallWithoutABeatenRecordAndWithoutLivesOffersToBuyLives()
    {
        var game = new Game();
        game.Control.bestScore = 7;
        game.Control.lives = 0;
        var screen = game.Run("click PlayGame", "hit circle", "fall");
        Assert.Contains("bestScoreText: BEST: 7", screen);
        Assert.DoesNotContain("newRecordText", screen);
        Assert.Contains(" buyLivesOnDeathRightButton", screen);
        Assert.DoesNotContain(" useLiveToContinueRightButton", screen);
    }

    [Fact]
    public void TheRewardedVideoContinuesOnceKeepingTheScore()
    {
        var game = new Game();
        game.Run("click PlayGame", "hit circle", "hit panel");
        var screen = game.Run("click rewardedVideoButtonOnRight");
        Assert.DoesNotContain(" PlayGame", screen);
        Assert.Contains("scoreText: 1", screen);
        Assert.Contains("log: ads: rewarded video YOUR_REWARDED_AD_UNIT_ID shown, reward 1 continue", screen);
        screen = game.Run("tap", "hit panel");
        Assert.Contains(" useLiveToContinueCenterButton", screen);
        Assert.DoesNotContain("rewardedVideoButton", screen);
        Assert.DoesNotContain("orText", screen);
    }

    [Fact]
    public void ALifeContinuesOnceThenOnlyTheVideoIsOfferedThenNothing()
    {
        var game = new Game();
        game.Run("click PlayGame", "hit panel");
        Assert.Contains("livesText: 2", game.Run("click useLiveToContinueRightButton"));
        var screen = game.Run("tap", "hit panel");
        Assert.Contains(" rewardedVideoButtonOnCenter", screen);
        Assert.DoesNotContain("useLive", screen);
        screen = game.Run("click rewardedVideoButtonOnCenter", "tap", "hit panel");
        Assert.DoesNotContain("rewardedVideo", screen);
        Assert.DoesNotContain("useLive", screen);
    }

    [Fact]
    public void RestartResetsTheRoundAndUnlocksByScoreAndGames()
    {
        var game = new Game();
        game.Control.gamesPlayed = 15;
        game.Run("click PlayGame");
        var carousel = Game.Find<CarouselBehavior>();
        Game.Set(game.Control, "score", 101);
        game.Run("hit panel");
        var screen = game.Run("click PlayGame");
        Assert.Contains("scoreText: 0", screen);
        Assert.Contains("log: analytics: progression Start 1", screen);
        Assert.True(carousel == null);
        Assert.NotNull(Game.Find<CarouselBehavior>());
        Assert.Equal(16, game.Control.gamesPlayed);
        Assert.True(game.Control.modelsUnlocked[2] && game.Control.modelsUnlocked[5]);
        Assert.False(game.Control.modelsUnlocked[3] || game.Control.modelsUnlocked[6]);
        Assert.Equal(101, game.Control.bestScore);
    }

    [Fact]
    public void ADayOldSaveUnlocksBall1AndThirdDayInARowBall9()
    {
        var first = new Game();
        first.Control.date = DateTime.Now.AddDays(-1);
        first.Control.daysPlayedInARow = 2;
        first.Control.SV.Save();
        var game = first.Restart();
        Assert.True(game.Control.modelsUnlocked[1]);
        Assert.False(game.Control.modelsUnlocked[9]);
        game.Run("click PlayGame");
        Assert.Equal(3, game.Control.daysPlayedInARow);
        Assert.True(game.Control.modelsUnlocked[9]);
    }

    [Fact]
    public void AnInterstitialShowsWhenTheAdTimerHasRunOut()
    {
        var game = new Game();
        Assert.DoesNotContain("interstitial", game.Run("wait 7000", "click PlayGame", "hit panel"));
        Assert.Contains("log: ads: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", game.Run("wait 300", "click PlayGame"));
        Assert.DoesNotContain("interstitial", game.Run("hit panel", "click PlayGame"));
    }

    [Fact]
    public void LevelAndMoneyLastAcrossRestarts()
    {
        var game = new Game();
        game.Run("click PlayGame");
        game.PassLevel();
        var screen = game.Run("click PlayGame", "hit panel");
        Assert.Contains("levelPassedWastedText: WASTED", screen);
        Assert.Contains("bestScoreText: BEST: 5", screen);
        screen = game.Restart().Screen;
        Assert.Contains("levelText: LEVEL 2", screen);
        Assert.Contains("moneyText: 10", screen);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void AnOlderSaveLoadsWhatItHolds(int version)
    {
        var dir = Path.Combine(Path.GetTempPath(), "carousel-test-" + Guid.NewGuid());
        Directory.CreateDirectory(Path.Combine(dir, "saves"));
        var data = new SaveLoadScript.Savedata
        {
            dataVersion = version, Level = 4, bestScore = 30, color = 4, soundCanPlay = true, money = 999, lives = 9,
            modelsUnlocked = Enumerable.Repeat(true, 12).ToArray(), currentModelIndex = 6, gamesPlayed = 20, date = DateTime.Now
        };
        using (var file = File.Create(Path.Combine(dir, "saves", "SaveData.dat"))) new BinaryFormatter().Serialize(file, data);
        var game = new Game(dir);
        Assert.Contains("levelText: LEVEL 4", game.Screen);
        Assert.Equal((30, 4), (game.Control.bestScore, game.Control.color));
        Assert.Equal(version >= 2 ? 20 : 0, game.Control.gamesPlayed);
        Assert.Equal(version >= 2, game.Control.modelsUnlocked[6]);
        Assert.Contains("moneyText: 0", game.Screen);
        Assert.Contains("livesText: 3", game.Screen);
    }
}
