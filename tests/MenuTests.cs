using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

// settings, sound, pause and the skins scenes
public class MenuTests
{
    [Fact]
    public void SettingsSwapTheMenuButtonsAndBack()
    {
        var game = new Game();
        var screen = game.Run("click settingsButton");
        Assert.Contains("settingsButton[settingsBlack]", screen);
        foreach (var shown in new[] { " soundButton", " facebookButton", " restorePurchasesButton" }) Assert.Contains(shown, screen);
        foreach (var hidden in new[] { " skinsButton", " circlesButton", " presentButton" }) Assert.DoesNotContain(hidden, screen);
        screen = game.Run("click settingsButton");
        Assert.Contains("settingsButton[settingsWhite]", screen);
        Assert.Contains(" skinsButton", screen);
        Assert.DoesNotContain(" soundButton", screen);
    }

    [Fact]
    public void SoundOffSilencesTheGameAndIsKeptInTheSave()
    {
        var game = new Game();
        Assert.Contains("soundButton[soundOff]", game.Run("click settingsButton", "click soundButton"));
        Assert.DoesNotContain("log: sound:", game.Run("click settingsButton", "click PlayGame", "hit circle", "hit panel"));
        game = game.Restart();
        Assert.False(game.Control.soundCanPlay);
        Assert.Contains("soundButton[soundOn]", game.Run("click settingsButton", "click soundButton"));
        Assert.Contains("log: sound:", game.Run("click PlayGame"));
    }

    [Fact]
    public void PauseStopsGameTimeUntilPlayOn()
    {
        var game = new Game();
        var screen = game.Run("click PauseButtonPressed");
        Assert.Contains(" PlayOnButtonPressed", screen);
        Assert.Equal(0, Time.timeScale);
        screen = game.Run("click PlayOnButtonPressed");
        Assert.DoesNotContain("PlayOnButtonPressed", screen);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BallSkinsShowProgressAndThePickIsWornBackInTheGame()
    {
        var game = new Game();
        game.Run("click PlayGame");
        game.PassLevel();
        game.Control.modelsUnlocked[3] = true;
        var screen = game.Run("click skinsButton");
        Assert.StartsWith("scene 1", screen);
        Assert.Contains("BallSimpleButton(pickedButton)", screen);
        Assert.Contains("BallXButton(lockedButton)", screen);
        Assert.Contains("BallCubeButton ", screen);
        screen = game.Run("click BallXButton");
        Assert.Contains("messageText: Score more than 100 in one round", screen);
        Assert.Contains("messageProgress: (5/100)", screen);
        Assert.DoesNotContain("messageText", game.Run("click MessageButtonClick"));
        screen = game.Run("click BallCubeButton");
        Assert.Contains("BallCubeButton(pickedButton)", screen);
        Assert.Contains("BallSimpleButton ", screen);
        screen = game.Run("click GoBackButton");
        Assert.StartsWith("scene 0", screen);
        Assert.Contains("scoreText: 5", screen);
        game.Run("click PlayGame");
        Assert.Equal("BallCube", GameObject.FindGameObjectWithTag("Ball").transform.GetChild(0).name);
    }

    [Fact]
    public void ALockedBallsMessageShowsItsProgress()
    {
        var game = new Game();
        game.Control.gamesPlayed = 4;
        game.Run("click skinsButton");
        Assert.Contains("messageProgress: (4/60)", game.Run("click BallRombButton"));
        var screen = game.Run("click BallOoButton");
        Assert.Contains("messageText: Come back on another day", screen);
        Assert.DoesNotContain("messageProgress: (", screen);
        Assert.Single(Object.FindObjectsOfType<UnityEngine.UI.Text>(), t => t.name == "messageText");
    }

    [Fact]
    public void ACircleBoughtWithMoneyIsPickedAndMakesTheNextCarousel()
    {
        var game = new Game();
        game.Control.money = 200;
        game.Control.currentCircleModelIndex = 1;
        game.Control.SV.Save();
        game = game.Restart();
        Assert.DoesNotContain("pickedButton", game.Run("click circlesButton"));
        Assert.Contains("Circle1Button(pickedButton)", game.Run("click Circle1Button"));
        Assert.Contains("moneyText: 200", game.Screen);
        var screen = game.Run("click Circle3Button");
        Assert.Contains("moneyText: 50", screen);
        Assert.Contains("Circle3Button(pickedButton)", screen);
        Assert.Contains("log: analytics: design circle_unlocked_ 3", screen);
        screen = game.Run("click Circle4Button");
        Assert.Contains("moneyText: 50", screen);
        Assert.Contains("Circle4Button(lockedButton)", screen);
        Assert.Contains("log: store: purchase of 23337 not paid", game.Run("click BuyCrystals"));
        screen = game.Run("click GoBackButton");
        Assert.Contains("moneyText: 50", screen);
        Assert.All(Host.Carousel<CircleBehavior>(), c => Assert.Equal("Circle3", c.name));
        Assert.Equal(2, game.Restart().Control.currentCircleModelIndex);
    }
}
