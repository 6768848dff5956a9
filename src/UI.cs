/*
 * Drives the menu and in-game HUD. It shows and hides the menu, settings, pause, rate and continue
 * controls, and refreshes the score, lives, level and money texts from GameplayControl. It also
 * spawns the flying score, perfect-word and bonus animations. ActivateMenu and DeactivateMenu are
 * the two entry points, and both close the settings panel. The continue flags record which
 * continue option has already been spent, and ShowContinueButton reads them to offer only what
 * remains.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour
{
    [Header("Components & Objects")]
    [SerializeField]
    private Source audioSource;
    [SerializeField]
    private Transform _transform;
    [SerializeField]
    private GameplayControl gameplayControl;

    [SerializeField]
    private GameObject menuInterface;
    [SerializeField]
    private GameObject flyingScoreTextPrefab;
    [SerializeField]
    private GameObject flyingPerfectTextPrefab;

    [SerializeField]
    private Transform levelPassedBonusSpawnPoint;
    [SerializeField]
    private Transform continuousRewardBonusSpawnPoint;

    [SerializeField]
    private LevelPassedMoneyPresent presentPrefab;
    [SerializeField]
    private BonusLive bonusLivePrefab;

    [SerializeField]
    private RectTransform moneyIcon;
    [SerializeField]
    private RectTransform livesIcon;

    [SerializeField]
    private Transform canvas;

    [SerializeField]
    private Sprite settingsWhite;
    [SerializeField]
    private Sprite settingsBlack;

    [Header("Buttons")]
    [SerializeField]
    private GameObject settingsButton;
    [SerializeField]
    private GameObject pauseScreen;
    [SerializeField]
    private GameObject skinsButton;
    [SerializeField]
    private GameObject circlesButton;
    [SerializeField]
    private GameObject presentButton;
    [SerializeField]
    private GameObject buyLivesButton;
    [SerializeField]
    private GameObject noAdsButton;
    [SerializeField]
    private GameObject soundButton;
    [SerializeField]
    private GameObject facebookButton;
    [SerializeField]
    private GameObject restorePurchasesButton;
    [SerializeField]
    private GameObject rateButton;
    [SerializeField]
    private GameObject pushButton;
    [SerializeField]
    private GameObject rewardedVideoButtonOnRight;
    [SerializeField]
    private GameObject rewardedVideoButtonOnCenter;
    [SerializeField]
    private GameObject buyLivesOnDeathRightButton;
    [SerializeField]
    private GameObject buyLivesOnDeathCenterButton;
    [SerializeField]
    private GameObject useLiveToContinueRightButton;
    [SerializeField]
    private GameObject useLiveToContinueCenterButton;

    [Header("Texts")]
    [SerializeField]
    private GameObject orText;
    [SerializeField]
    private Text moneyText;
    [SerializeField]
    private Text livesText;
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private Text bestScoreText;
    [SerializeField]
    private Text newRecordText;
    [SerializeField]
    private Text levelPassedWastedText;
    [SerializeField]
    private Text tapToContinueRestartText;
    [SerializeField]
    private Text tapToChangeDirectionText;

    [Header("Variables & Arrays")]
    [SerializeField]
    private List<string> perfectWords;

    /// <summary>
    /// Stays true while the settings panel is open. Both menu entry points force it back to false.
    /// </summary>
    private bool settings;
    /// <summary>
    /// Once the rate button has been shown this becomes true and is never cleared here, so the rate
    /// prompt appears at most once for this component.
    /// </summary>
    private bool rateShowed;

    /// <summary>
    /// Each continue option can be used once until ResetContinueButtons clears both flags.
    /// </summary>
    private bool isRewardedWasUsed;
    private bool isLiveWasUsed;

    private string levelString = "LEVEL ";
    private string bestScoreString = "BEST: ";
    private string wastedString = "WASTED";
    private string tapToRestartString = "TAP TO RESTART";
    private string levelPassedString = "LEVEL PASSED";
    private string tapToContinueString = "TAP TO CONTINUE";

    private void Start()
    {
        // Invoke looks up the private method by name after 1 second. If UpdateSkinsButton is
        // renamed without changing this string, the call silently stops.
        Invoke("UpdateSkinsButton", 1f);
    }

    private void UpdateSkinsButton()
    {
        skinsButton.GetComponent<isModelUnlocked>().ChangeSprite();
    }

    public void PlayGame()
    {
        // The run is started first, then the menu is hidden. Hiding the menu also clears round-end
        // texts and reveals the push button.
        gameplayControl.PlayGame();
        DeactivateMenu();
    }

    public void ResetContinueButtons()
    {
        isRewardedWasUsed = false;
        isLiveWasUsed = false;
    }

    public void LiveWasUsed()
    {
        isLiveWasUsed = true;
    }

    public void RewardedWasUsed()
    {
        isRewardedWasUsed = true;
    }

    public void UpdateMoneyText(int money)
    {
        moneyText.text = money.ToString();
    }

    public void SpawnBonusOnLevelPassed(int moneyAmount)
    {
        LevelPassedMoneyPresent present = Instantiate(presentPrefab, levelPassedBonusSpawnPoint.transform.position,Quaternion.identity,canvas);

        // The final true marks the level-passed variant. SpawnBonusOnContinuousReward passes false
        // and flies from a different spawn point.
        present.StartAnimation(moneyAmount, moneyIcon,true);
    }

    public void SpawnBonusOnContinuousReward(int moneyAmount)
    {
        LevelPassedMoneyPresent present = Instantiate(presentPrefab, continuousRewardBonusSpawnPoint.transform.position, Quaternion.identity, canvas);

        present.StartAnimation(moneyAmount, moneyIcon,false);
    }

    public void SpawnBonusLiveOnLevelPassed(int moneyAmount)
    {
        BonusLive bonusLive = Instantiate(bonusLivePrefab, levelPassedBonusSpawnPoint.transform.position, Quaternion.identity, canvas);

        // The amount is handed to the lives animation, which flies toward livesIcon instead of
        // moneyIcon.
        bonusLive.StartAnimation(moneyAmount, livesIcon);
    }

    public void SpawnBonusLiveOnContinuousReward(int moneyAmount)
    {
        BonusLive bonusLive = Instantiate(bonusLivePrefab, continuousRewardBonusSpawnPoint.transform.position, Quaternion.identity, canvas);

        bonusLive.StartAnimation(moneyAmount, livesIcon);
    }

    public void ShowLevelPassedTab()
    {
        levelPassedWastedText.gameObject.SetActive(true);
        levelPassedWastedText.text = levelPassedString;

        tapToContinueRestartText.gameObject.SetActive(true);
        tapToContinueRestartText.text = tapToContinueString;
    }

    /// <summary>
    /// Unlike the level-passed tab, this one also shows the best score, read from GameplayControl
    /// at the moment it is called.
    /// </summary>
    public void ShowWastedTab()
    {
        levelPassedWastedText.gameObject.SetActive(true);
        levelPassedWastedText.text = wastedString;

        tapToContinueRestartText.gameObject.SetActive(true);
        tapToContinueRestartText.text = tapToRestartString;

        bestScoreText.gameObject.SetActive(true);
        bestScoreText.text = bestScoreString + gameplayControl.GetBestScore();
    }

    public void ShowNewRecordTab()
    {
        newRecordText.gameObject.SetActive(true);
    }

    public void UpdateScore()
    {
        scoreText.text = gameplayControl.GetScore().ToString();
    }

    public void UpdateLives()
    {
        livesText.text = gameplayControl.GetLives().ToString();
    }

    public void UpdateLevel()
    {
        levelText.text = levelString + gameplayControl.GetLevel().ToString();
    }

    public void DisableUITexts()
    {
        bestScoreText.gameObject.SetActive(false);
        levelPassedWastedText.gameObject.SetActive(false);
        newRecordText.gameObject.SetActive(false);
        tapToChangeDirectionText.gameObject.SetActive(false);
        tapToContinueRestartText.gameObject.SetActive(false);
    }

    public void SettingsOnOff()
    {
        // The tap sounds before the flag flips, and then the panel is opened or closed to match
        // the new value.
        audioSource.PlayTap();

        settings = !settings;

        if (settings)
        {
            ActivateSettings();
        }
        else
        {
            DeactvateSettings();
        }
    }

    /// <summary>
    /// Restores the main menu buttons and hides the settings-only ones. The no-ads button appears
    /// only while gameplayControl.noAds is false.
    /// </summary>
    public void DeactvateSettings()
    {
        settingsButton.GetComponent<Image>().sprite = settingsWhite;

        skinsButton.SetActive(true);
        circlesButton.SetActive(true);
        presentButton.SetActive(true);

        soundButton.SetActive(false);
        facebookButton.SetActive(false);
        restorePurchasesButton.SetActive(false);

        if (!gameplayControl.noAds)
        {
            noAdsButton.SetActive(true);
        }
        else
        {
            noAdsButton.SetActive(false);
        }
    }

    private void ActivateSettings()
    {
        settingsButton.GetComponent<Image>().sprite = settingsBlack;

        skinsButton.SetActive(false);
        circlesButton.SetActive(false);
        presentButton.SetActive(false);

        soundButton.SetActive(true);
        facebookButton.SetActive(true);
        restorePurchasesButton.SetActive(true);
    }

    public void PauseButtonPressed()
    {
        audioSource.PlayTap();

        pauseScreen.SetActive(true);
    }

    public void PlayOnButtonPressed()
    {
        audioSource.PlayTap();

        pauseScreen.SetActive(false);
    }

    /// <summary>
    /// When show is true, this only enables buttons and never hides any, so stale buttons are
    /// cleared only by calling it with false. If neither option is used, the rewarded button and
    /// the "or" text appear on the right, next to either use-a-life (when lives are above 0) or
    /// buy-lives. If only a life was used, the rewarded button appears centered. If only the
    /// rewarded video was used, the life or buy option appears centered. If both were used, nothing
    /// is shown.
    /// </summary>
    public void ShowContinueButton(bool show)
    {
        if (show)
        {
            if (!isRewardedWasUsed && !isLiveWasUsed)
            {
                rewardedVideoButtonOnRight.SetActive(true);
                orText.SetActive(true);

                if(gameplayControl.GetLives() > 0)
                {
                    useLiveToContinueRightButton.SetActive(true);
                }
                else
                {
                    buyLivesOnDeathRightButton.SetActive(true);
                }
            }
            else if(!isRewardedWasUsed)
            {
                if(isLiveWasUsed)
                {
                    rewardedVideoButtonOnCenter.SetActive(true);
                }
            }
            else if(!isLiveWasUsed)
            {
                if (gameplayControl.GetLives() > 0)
                {
                    useLiveToContinueCenterButton.SetActive(true);
                }
                else
                {
                    buyLivesOnDeathCenterButton.SetActive(true);
                }
            }
        }
        else
        {
            // Hides all seven continue controls in both layouts, whichever ones were enabled.
            orText.SetActive(false);
            rewardedVideoButtonOnCenter.SetActive(false);
            rewardedVideoButtonOnRight.SetActive(false);
            useLiveToContinueCenterButton.SetActive(false);
            useLiveToContinueRightButton.SetActive(false);
            buyLivesOnDeathRightButton.SetActive(false);
            buyLivesOnDeathCenterButton.SetActive(false);
        }
    }

    private void ShowRateButton(bool show)
    {
        // Showing the button marks rateShowed for good. Hiding it leaves the flag unchanged.
        rateButton.SetActive(show);
        if (show)
        {
            rateShowed = true;
        }
    }

    public void ActivateMenu()
    {
        settings = false;
        DeactvateSettings();
        // The push button is visible only outside the menu. DeactivateMenu turns it back on.
        pushButton.SetActive(false);

        menuInterface.SetActive(true);

        skinsButton.GetComponent<isModelUnlocked>().ChangeSprite();

        // The rate prompt is checked first, so it replaces the continue options. For example,
        // passing level 6 with rateShowed false shows the rate button. Otherwise, continue buttons
        // appear only when the ball died.
        if (!rateShowed && gameplayControl.level > 5 && gameplayControl.levelPassed)
        {
            ShowRateButton(true);
        }
        else if (gameplayControl.ballDied)
        {
            ShowContinueButton(true);
        }
    }

    public void DeactivateMenu()
    {
        // Mirrors ActivateMenu. It clears round-end texts, closes settings, hides the rate and
        // continue buttons, and then reveals the push button.
        DisableUITexts();

        settings = false;
        DeactvateSettings();
        ShowRateButton(false);
        ShowContinueButton(false);
        menuInterface.SetActive(false);
        pushButton.SetActive(true);
    }

    public void PushScoreText(int score)
    {
        // Spawned at this UI object's position with no parent.
        GameObject flyingText = Instantiate(flyingScoreTextPrefab, _transform.position, Quaternion.identity);
        FlyingScoreText flyingScoreText = flyingText.GetComponent<FlyingScoreText>();
        flyingScoreText.SetText(score);
    }

    public void PushPerfectText(int perfectStage)
    {
        // The stage is clamped to 1..perfectWords.Count and shifted down by one. colorCoefficient
        // is wordIndex divided by the word count, a fraction below 1 that rises with the stage. For
        // example, stage 3 with five words gives wordIndex 2, colorCoefficient 0.4 and perfectWords[2].
        int wordIndex = Mathf.Clamp(perfectStage, 1, perfectWords.Count) - 1;
        float colorCoefficient = (float)wordIndex / perfectWords.Count;
        FlyingPerfectText flyingPerfectText = Instantiate(flyingPerfectTextPrefab, _transform.position, Quaternion.identity).GetComponent<FlyingPerfectText>();

        flyingPerfectText.SetText(perfectWords[wordIndex], colorCoefficient);

        // With five words, this fires at stage 4 and asks GameplayControl to check balls.
        if(perfectStage == perfectWords.Count - 1)
        {
            gameplayControl.CheckBallsDependingOnPerfect();
        }
    }
}
