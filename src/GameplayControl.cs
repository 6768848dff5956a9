/*
 * Acts as the scene's central controller. Awake caps the frame rate and fetches the Talritix
 * instance. Start loads the save through SV, restores the running score, levels-per-life and ad
 * timer carried over from other scenes, builds the first carousel and refreshes the UI. A round
 * runs through PlayGame, which starts or restarts play and spawns the ball, then HandleTouch,
 * which pushes the ball or advances after LevelPassed, and ends in DestroyBall on game over.
 * Score, money, lives and unlock flags sit in public fields that SV persists, and canTap blocks
 * input while reward animations run until a Get...Over callback clears it.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;
using Talritix;

/* Main game's behaviour goes here.
 * It has refs to all essential parts of the game.
 * Sets games moments up.
*/
public class GameplayControl : MonoBehaviour
{
    [Header("Components & Objects")]
    [SerializeField] private GameObject ballRespawnPoint;
    [SerializeField] private Transform carouselRespawnPosition;
    [SerializeField] private GameObject Ball;
    [SerializeField] private GameObject Carousel;
    [SerializeField] private RampScript ramp;
    [SerializeField] private GameObject Cam;
    [SerializeField] private GameObject currentBall;
    [SerializeField] private GameObject CurrentCarousel;
    [SerializeField] private GameObject Audio;
    [SerializeField] private Source Source;
    [SerializeField] private UI gameUI;
    [SerializeField] private GameObject[] skinsList;
    [SerializeField] private GameObject[] circleModelsList;
    [SerializeField] Material[] ballMaterials;
    [SerializeField] Material[] circleMaterials;
    [SerializeField] Material[] panelMaterials;
    [SerializeField] Material[] perfectMaterials;
    [SerializeField] Material[] rampMaterials;

    // save data
    public int bestScore, money, lives;
    /// <summary>
    /// The unlock checks below index modelsUnlocked up to 11, so the saved array needs at least 12
    /// entries.
    /// </summary>
    public bool[] modelsUnlocked, circleModelsUnlocked;
    public int daysPlayedInARow, gamesPlayed;
    /// <summary>
    /// This is the reference day for the day-streak and one-day unlocks. A year of 2000 or earlier
    /// is treated as never set.
    /// </summary>
    public DateTime date;
    public bool levelPassed, ballDied;
    public int currentModelIndex;
    public int currentCircleModelIndex;
    public bool noAds;
    public SaveLoadScript SV;

    private CarouselBehavior currentCarousel;
    
    private SaveScoreBetweenScenes saveScoreBetweenScenes;

    // menu changes, level & color changes
    public int color = 1;
    public int level = 1;

    private Talritix.Talritix talritix;
    private Reward reward;
    /// <summary>
    /// This is the running score of the current life. It carries across levels and is reset to 0
    /// only when PlayGame restarts after a death.
    /// </summary>
    private int score = 0;
    public int moneyToAddPerLevel = 10;
    public int extraLiveBonusAmount = 1;
    public int extraLiveBonusOnContinuesReward = 1;
    private int staticLevel = 0;
    public  bool soundCanPlay = true;
    private bool playGame = false;

    private bool ballAlive = false;
    private bool newRecord = false;
    private bool canDraw = false;

    private bool canTap = true;

    /// <summary>
    /// This is the streak base for perfect hits. It starts at 1, so the first perfect hit scores 2
    /// × level.
    /// </summary>
    private int perfectCounter = 1;

    // has influence on camera, when lvl = baseLevel and starts to grow level + baselevel
    private int baseLevel = 14;
    private bool onBegin = true;
    private bool readyToShowInterstitial = false;
    private bool isModelUnlocked;
    /// <summary>
    /// Seconds left before an interstitial may be shown. Start overwrites this with the value kept
    /// in SaveScoreBetweenScenes.
    /// </summary>
    [SerializeField] private float timerAds = 120;
    /// <summary>
    /// This is a percentage from 0 to 100, compared against Random.value * 100 to decide whether a
    /// bonus life is granted.
    /// </summary>
    [SerializeField] private float bonusLivePercentAppearing = 10;
    /// <summary>
    /// The ad countdown restarts from this value each time it runs out.
    /// </summary>
    private float targetTimer = 60;
    private int levelsPassedPerOneLife = 0;
    
    // unlock details
    private int daysNeedToUnlockModel1 = 1;
    private int daysNeedToUnlockModel9 = 3;
    private int daysNeedToUnlockModel10 = 7;
    private int gamesNeedToPlayToUnlockModel5 = 15;
    private int gamesNeedToPlayToUnlockModel6 = 60;
    private int scoreNeedToUnlockModel2 = 100;
    private int scoreNeedToUnlockModel3 = 1000;
    private int scoreNeedToUnlockModel4 = 5000;
    private int levelNeedToUnlockModel8 = 20;
    private int levelsNeedToPassToUnlockModel7 = 3;

    // daily get
    private int presentCurrencyAmount = 25;

    // donat
    private int donatLives = 10;
    private int donatCrystals = 500;

    // event
    public delegate void BallDied();
    /// <summary>
    /// The event is static, so its handlers belong to the class rather than to one scene instance.
    /// </summary>
    public static event BallDied OnBallDied;

    void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 60;
        // Start uses this instance, so it has to be fetched here first.
        talritix = CREATOR.GetTalritix();
    }

    public void Start()
    {
        if (!noAds) talritix.RequestInterstitial();

        talritix.RequestRewardedVideo();

        // SV.Load runs before the unlock checks and UI updates below, which read the saved fields.
        SV.Load();
        
        Source = Audio.GetComponent<Source>();

        Cam.GetComponent<CALRIRO.GradientBackground>().Reset();

        LoadFromAnotherSceneIfShould();
        CheckBallsDependingOnDateUnlock();
        
        CreateCarousel();

        UpdateUI();

        ramp.ChangeColor();

        Source.Load();
    }

    private void UpdateUI()
    {
        gameUI.DeactvateSettings();
        gameUI.UpdateLevel();
        gameUI.UpdateScore();
        gameUI.UpdateMoneyText(money);
        gameUI.UpdateLives();
    }


    // method refreshes money (from GameOverScreen)
    public void UpdateMoney()
    {
        gameUI.UpdateMoneyText(money);
    }

    /// <summary>
    /// The caller has already added the money, and this runs once the coin animation finishes. For
    /// example, with bonusLivePercentAppearing at 10, a roll of 7.3 grants extra lives. In that
    /// case canTap stays false and the save is left to GetBonusOver.
    /// </summary>
    public void GetMoneyOverOnContinuousReward()
    {
        gameUI.UpdateMoneyText(money);

        var randShowBonus = UnityEngine.Random.value * 100;

        if (randShowBonus < bonusLivePercentAppearing)
        {
            lives = lives + extraLiveBonusOnContinuesReward;

            gameUI.SpawnBonusLiveOnContinuousReward(extraLiveBonusOnContinuesReward);
        }
        else
        {
            canTap = true;
            SV.Save();
        }

    }

    /// <summary>
    /// Works the same way as the continuous-reward version but uses extraLiveBonusAmount. In the
    /// no-bonus branch, tapping is re-enabled, which lets HandleTouch run the pending level
    /// advance.
    /// </summary>
    public void GetMoneyOverOnLevelPassed()
    {
        gameUI.UpdateMoneyText(money);

        var randShowBonus = UnityEngine.Random.value * 100;

        if (randShowBonus < bonusLivePercentAppearing)
        {
            lives = lives + extraLiveBonusAmount;

            gameUI.SpawnBonusLiveOnLevelPassed(extraLiveBonusAmount);
        }
        else
        {
            canTap = true;
            SV.Save();
        }
    }

    public void GetBonusOver()
    {
        gameUI.UpdateLives();
        canTap = true;
        SV.Save();
    }

    // gets score & level & lvls passed per one life
    private void LoadFromAnotherSceneIfShould()
    {
        // A SaveScoreBetweenScenes object must exist in a loaded scene. Its values replace the
        // score, levelsPassedPerOneLife and timerAds.
        saveScoreBetweenScenes = FindObjectOfType<SaveScoreBetweenScenes>();
        score = saveScoreBetweenScenes.GetScore();
        levelsPassedPerOneLife = saveScoreBetweenScenes.GetLevelsPassedPerOneLife();
        timerAds = saveScoreBetweenScenes.GetTimerAds();
    }

    // carousel instantiation & keeping ref to
    private void CreateCarousel()
    {
        currentCarousel = Instantiate<GameObject>(Carousel, carouselRespawnPosition.position, Quaternion.identity).GetComponent<CarouselBehavior>();
    }

    private System.Collections.IEnumerator WaitForInterstitial()
    {
        do
        {
            timerAds -= Time.deltaTime;
            if (timerAds <= 0)
            {
                readyToShowInterstitial = true;
                timerAds = targetTimer;
            }
            yield return new WaitForSeconds(1.0f);
        }
        while (!readyToShowInterstitial);
    }

    void Update()
    {
        // The timer counts down only while no interstitial is pending. Once it drops below zero,
        // readiness latches true and the timer refills to targetTimer. The next countdown starts
        // only after an interstitial is shown and the flag is cleared. For example, 120 s at 60
        // fps becomes ready after about 7200 frames.
        if (!readyToShowInterstitial)
        {
            if (timerAds >= 0) timerAds -= Time.deltaTime;
            else
            {
                readyToShowInterstitial = true;
                timerAds = targetTimer;
            }
        }
    }

    // touch in game: adding force & level passed -> showing interestitial & going next level
    public void HandleTouch()
    {
        // The tap sound plays even while canTap blocks input.
        this.Source.PlayTap();

        if( canTap )
        {
            if (playGame)
            {
                // If a ball exists, the tap pushes it down. If the ball is gone without a death,
                // for example after LoadNext destroyed it, the first tap spawns a new one.
                if (currentBall != null) currentBall.GetComponent<BallBehavior>().PushDown();
                else if (currentBall == null && ballDied == false) CreateBall();
            }

            // LevelPassed set canTap to false, so this branch runs only after a reward callback
            // has re-enabled tapping.
            if (levelPassed && playGame)
            {
                if (readyToShowInterstitial && !noAds)
                {
                    readyToShowInterstitial = false;
                    talritix.ShowInterstitial();
                }

                // The unlock checks run before LoadNext so they see the score and counter of the
                // level just finished.
                CheckBallsDependinOnLevelsPassedPerOneLife();

                CheckBallsDependingOnScoreToUnlock();

                LoadNext();
                // ActivateMenu clears playGame, so the next PlayGame call spawns the ball for the
                // new level.
                ActivateMenu();

                levelPassed = false;
            }
        }
    }

    public void LevelPassed()
    {
        levelPassed = true;
        
        // Money is added immediately. Saving waits for GetMoneyOverOnLevelPassed or GetBonusOver.
        money += moneyToAddPerLevel;
        gameUI.SpawnBonusOnLevelPassed(moneyToAddPerLevel);
        
        gameUI.ShowLevelPassedTab();

        canTap = false;

    }

    public void StartPresentGetting()
    {
        canTap = false;
        // canTap stays false until PresentFullyRecieved or a Get...Over callback clears it.
        money += presentCurrencyAmount;
        talritix.FireSingleEvent("player_received_2h_reward");
        talritix.NotifyRewardReceived();
        gameUI.SpawnBonusOnContinuousReward(presentCurrencyAmount);
    }

    // counts score for each succesfull ball's hit
    public void IncreaseScoreOrdinary()
    {
        // A non-perfect hit resets the perfect streak.
        perfectCounter = 1;
        score = score + level;
        gameUI.PushScoreText(level);
        gameUI.UpdateScore();
        this.Source.PlayNotPerfect();
    }

    // counts score for each succesfull ball's hit in perfect's sector
    public void IncreaseScorePerfect()
    {
        // Example at level 3: two perfect hits in a row after an ordinary one raise the counter to
        // 2 and then 3, adding 6 and then 9.
        perfectCounter++;
        score = score + ( perfectCounter * level );
        gameUI.PushScoreText(perfectCounter * level);
        gameUI.UpdateScore();
        gameUI.PushPerfectText(perfectCounter);
        this.Source.PlayPerfect();
    }

    public int GetBestScore()
    {
        return bestScore;
    }

    public int GetScore()
    {
        return score;
    }

    public int GetStaticLevel()
    {
        return staticLevel;
    }

    public int GetBaseLevel()
    {
        return baseLevel;
    }

    public int GetLives()
    {
        return lives;
    }

    // just destroys ball on game over, activates menu, checks for new best score etc
    public void DestroyBall()
    {
        this.Source.PlayGameOver();
        
        // The event is raised before the levelPassed check, so handlers hear every ball
        // destruction, including those after a passed level.
        if (OnBallDied != null) OnBallDied();

        // A ball lost after a passed level is not a game over, so the score and record are left
        // untouched.
        if (!levelPassed)
        {
            talritix.FireRoundEndEvent(level.ToString(), score);
            ballDied = true;
            ActivateMenu();

            if (score > bestScore)
            {
                bestScore = score;
                newRecord = true;
                gameUI.ShowNewRecordTab();
            }

            SV.Save();
            gameUI.ShowWastedTab();

        }

    }

    // gettings for current color's materials
    public Material GetCurrentBallMaterial()
    {
        // color runs from 1 to 9, so every material array is indexed 0 to 8 and needs at least 9
        // entries.
        return ballMaterials[color - 1];
    }

    public Material GetCurrentCircleMaterial()
    {
        return circleMaterials[color - 1];
    }

    public Material GetCurrentRampMaterial()
    {
        return rampMaterials[color - 1];
    }

    public Material GetCurrentPanelMaterial()
    {
        return panelMaterials[color - 1];
    }

    public Material GetCurrentPerfectMaterial()
    {
        return perfectMaterials[color - 1];
    }

    public int GetLevel()
    {
        return level;
    }

    public int GetPerfectCounter()
    {
        return perfectCounter;
    }

    // destroys objects, nulls ref & loads next attempt
    public void LoadNext()
    {
        // The level is incremented before the unlock check, so reaching level 20 unlocks model 8
        // on this same advance.
        level++;

        CheckBallsDependingOnReachedLevel();
        
        // The color cycles 1, 2, … 9 and then back to 1.
        if (color == 9) color = 1;
        else color++;

        SV.Save();

        Destroy(currentBall);
        // Reload is called by name through Invoke. Renaming it breaks this call without any
        // compile error.
        Invoke("Reload", 0.01f);
        ramp.ChangeColor();
        Cam.GetComponent<CALRIRO.GradientBackground>().Reset();

        newRecord = false;

        gameUI.DisableUITexts();
    }

    void CheckBallsDependingOnReachedLevel()
    {
        if (!modelsUnlocked[8])
        {
            if (level >= levelNeedToUnlockModel8)
            {
                UnlockNewModel(8);
            }
        }
    }

    // creates new carousel
    public void Reload()
    {
        // Runs a moment after LoadNext or a restart and builds the next carousel.
        CreateCarousel();
        newRecord = false;
        gameUI.UpdateLevel();
        gameUI.UpdateScore();
    }

    // creates ball & possibly & model for it
    public void CreateBall()
    {
        ballAlive = true;
        currentBall = Instantiate(Ball, ballRespawnPoint.transform.position, Quaternion.identity);
        
        PickSkin();
    }

    private void PickSkin()
    {
        // The skin is a child of the ball, so it moves with the ball and is destroyed with it.
        // currentModelIndex must be a valid index into skinsList.
        Instantiate(skinsList[currentModelIndex], currentBall.transform);
    }

    public GameObject GetCurrentCircleModel()
    {
        return circleModelsList[currentCircleModelIndex];
    }

    public void ActivateMenu()
    {
        gameUI.ActivateMenu();
        playGame = false;
    }

    private void UnlockNewModel(int index)
    {
        // The flag set by NewModelUnlocked drives the unlock indicator until ModelWatched clears
        // it.
        modelsUnlocked[index] = true;
        NewModelUnlocked();
        SV.Save();
        talritix.FireSingleEvent("model_unlocked_", index);
    }

    public void CheckBallsDependingOnPerfect()
    {
        if (!modelsUnlocked[11])
        {
            UnlockNewModel(11);
        }
    }

    void CheckBallsDependingOnDateUnlock()
    {
        if (!modelsUnlocked[1])
        {
            BalloOConditioins();
        }
    }

    void BalloOConditioins()
    {

        // A default DateTime has year 1, so an unsaved date falls into the else branch.
        if (date.Year > 2000)
        {
            // Whole calendar days are compared. For example, 23:59 yesterday and 00:01 today
            // differ by 1 day, so the unlock happens.
            if ((System.DateTime.Now.Date - date.Date).Days >= 1)
            {
                UnlockNewModel(1);
            }
        }
        else // null date in save file
        {
            // The date is not saved here. It is persisted by the next SV.Save call.
            date = System.DateTime.Now;
        }
    }

    /// <summary>
    /// PlayGame calls this while model 9 or 10 is still locked. Exactly one calendar day since the
    /// stored date extends the streak, more than one resets it to 0, and the same day only saves.
    /// Model 10 is checked only once model 9 is unlocked. Starting from 0, playing on three
    /// consecutive following days brings the streak to 3 and unlocks model 9.
    /// </summary>
    void BallsCondititonsPlayDaysARow()
    {
        if ( (System.DateTime.Now.Date - date.Date).Days == 1 )
        {
            daysPlayedInARow++;
            date = System.DateTime.Now;

            if (!modelsUnlocked[9])
            {
                if (daysPlayedInARow >= daysNeedToUnlockModel9)
                {
                    UnlockNewModel(9);
                }
            }
            else if (!modelsUnlocked[10])
            {
                if (daysPlayedInARow >= daysNeedToUnlockModel10)
                {
                    UnlockNewModel(10);
                }
            }

        }
        else if ( (System.DateTime.Now.Date - date.Date).Days > 1 )
        {
            date = System.DateTime.Now;
            daysPlayedInARow = 0;

            SV.Save();
        }

        SV.Save();
    }


    // Donate!

    public void BuyNoAds()
    {
        talritix.FireSingleEvent("no_ads_requested");
        // IAPRequest pairs the product id with the handler below that applies the purchase.
        talritix.BuyProduct(new IAPRequest("21337", NoAdsPurchased));
    }

    public void BuyLives()
    {
        talritix.FireSingleEvent("lives_requested");
        talritix.BuyProduct(new IAPRequest("22337", LivesPurchased));
    }

    public void BuyCrystals()
    {
        talritix.FireSingleEvent("crystals_requested");
        talritix.BuyProduct(new IAPRequest("23337", CrystalsPurchased));
    }

    public int GetSecondsForDailyReward() //Two hour reward
    {
        return talritix.GetSecondsToReward();
    }

    public int GetCurrencyAmountOfPresent()
    {
        return presentCurrencyAmount;
    }

    public void SoundOnOff()
    {
        soundCanPlay = !soundCanPlay;
        SV.Save();
    }

    public void PresentFullyRecieved()
    {
        canTap = true;
    }

    public void RestorePurchases()
    {
        talritix.FireSingleEvent("restore_purchases_requested");
        talritix.RestorePurchases();
    }

    //shows options window
    public void ShowSkins()
    {
        // A live round's score and counters are carried into the skins scene, scene 1. After a
        // death, SaveScoreBetweenScenes keeps its earlier values. ShowCircles does the same for
        // scene 2.
        if (!ballDied)
        {
            saveScoreBetweenScenes.Score = score;
            saveScoreBetweenScenes.timerAds = timerAds;
            saveScoreBetweenScenes.levelsPassedPerOneLife = levelsPassedPerOneLife;
        }
        SV.Save();
        SceneManager.LoadScene(1);
    }

    public void ShowCircles()
    {
        if (!ballDied)
        {
            saveScoreBetweenScenes.Score = score;
            saveScoreBetweenScenes.timerAds = timerAds;
            saveScoreBetweenScenes.levelsPassedPerOneLife = levelsPassedPerOneLife;
        }
        SV.Save();
        SceneManager.LoadScene(2);
    }

    public void RequestFacebook()
    {
        talritix.NavigateToFacebookPage();
        talritix.FireSingleEvent("facebook_button_clicked");
    }

    public void RequestRate()
    {
        talritix.NavigateToStorePage();
        talritix.FireSingleEvent("rate_button_clicked");
    }

    public void ShowRewardedVideo()
    {
        // OnRewarded becomes the reward listener, so watching the video continues the current
        // round.
        talritix.ShowRewardedVideo(OnRewarded);
    }


    // handls purchase result

    public int NoAdsPurchased()
    {
        // The int return value only satisfies the Func<int> signature.
        noAds = true;
        talritix.FireSingleEvent("no_ads_purchased");
        talritix.FireBusinessEvent(299, "21337");
        gameUI.DeactvateSettings();
        SV.Save();
        return 1;
    }

    public int LivesPurchased()
    {
        lives = lives + 10;
        gameUI.UpdateLives();
        talritix.FireSingleEvent("lives_purchased");
        talritix.FireBusinessEvent(99, "22337");
        
        if (ballDied)
        {
            gameUI.ShowContinueButton(false);
            gameUI.ShowContinueButton(true);
        }

        SV.Save();
        return 1;
    }

    public int CrystalsPurchased()
    {
        money = money + donatCrystals;
        talritix.FireSingleEvent("crystals_purchased");
        talritix.FireBusinessEvent(99, "23337");
        gameUI.UpdateMoneyText(money);
        SV.Save();
        return 1;
    }

    public void TestLivesPurchased()
    {
        lives = lives + 10;
        gameUI.ShowContinueButton(true);
        SV.Save();
    }

    public bool IsModelUnlocked()
    {
        return isModelUnlocked;
    }

    // isModelUnlocked
    public void NewModelUnlocked()
    {
        isModelUnlocked = true;
    }

    // isModelUnlocked
    public void ModelWatched()
    {
        isModelUnlocked = false;
    }

    private int OnRewarded(Reward rewardInfo)
    {
        // The same round continues without spending a life.
        gameUI.RewardedWasUsed();
        ContinuePlaying();
        return 1;
    }

    public void UseLiveToContinue()
    {
        // This assumes at least one life is left, because the count is decremented without a
        // check.
        lives--;
        gameUI.LiveWasUsed();
        gameUI.UpdateLives();
        ContinuePlaying();
        this.Source.PlayLiveAdd();
        SV.Save();
    }

    void ContinuePlaying()
    {
        gameUI.DeactivateMenu();
        // Clearing ballDied makes the next PlayGame or tap spawn a fresh ball on the same carousel
        // instead of restarting.
        ballDied = false;
        playGame = true;
    }

    public void PlayGame()
    {
        this.Source.PlayTap();

        // Any pending interstitial is shown before play resumes.
        if (readyToShowInterstitial && !noAds)
        {
            readyToShowInterstitial = false;
            talritix.ShowInterstitial();
        }

        playGame = true;

        // Branches are tried in order: the scene's first play, then a missing ball without a
        // death, then a restart after a death, then a pending passed level.
        if (onBegin)
        {
            talritix.FireRoundStartEvent(level.ToString());
            onBegin = false;
            CreateBall();
        }
        else if (currentBall == null && ballDied == false)
        {
            CreateBall();
        }
        else if (ballDied == true)
        {
            
            // A restart after a death commits the best score, checks score unlocks, resets the
            // score and streak, and counts a game. It then destroys the carousel and rebuilds it
            // through Reload.
            ballDied = false;

            if (score > bestScore)
            {
                bestScore = score;
            }
            CheckBallsDependingOnScoreToUnlock();

            // levelsPassedPerOneLife resets per life only while model 7 is still locked.
            if (!modelsUnlocked[7])
            {
                levelsPassedPerOneLife = 0;
            }

            score = 0;

            Destroy(currentCarousel.gameObject);
            perfectCounter = 1;

            CheckBallsDependingOnPlayedGames();

            gameUI.ResetContinueButtons();
            Invoke("Reload", 0.01f);
            talritix.FireRoundStartEvent(level.ToString());
        }
        else if (levelPassed == true)
        {
            CheckBallsDependinOnLevelsPassedPerOneLife();
            CheckBallsDependingOnScoreToUnlock();

            levelPassed = false;
            ActivateMenu();
            LoadNext();
        }

        // The day streak is checked on every PlayGame call until both models 9 and 10 are
        // unlocked.
        if ( !modelsUnlocked[9] || !modelsUnlocked[10] )
        {
            BallsCondititonsPlayDaysARow();
        }

    }

    public void Pause()
    {
        // A timeScale of 0 also makes Time.deltaTime 0, which freezes the ad countdown in Update.
        Time.timeScale = 0;
    }
    public void Unpause()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Example: three level advances within one life raise the counter to 3, which reaches the
    /// threshold of 3 and unlocks model 7.
    /// </summary>
    void CheckBallsDependinOnLevelsPassedPerOneLife()
    {
        if (!modelsUnlocked[7])
        {
            levelsPassedPerOneLife++;
            if (levelsPassedPerOneLife >= levelsNeedToPassToUnlockModel7)
            {
                UnlockNewModel(7);
            }
        }
    }

    void CheckBallsDependingOnScoreToUnlock()
    {

        // The comparison is strict, so a score of exactly 100 does not unlock model 2. The three
        // checks are independent, so a score above 5000 unlocks models 2, 3 and 4 together, each
        // with its own save.
        if (!modelsUnlocked[2] && score > scoreNeedToUnlockModel2)
        {
            UnlockNewModel(2);
        }

        if (!modelsUnlocked[3] && score > scoreNeedToUnlockModel3)
        {
            UnlockNewModel(3);
        }

        if (!modelsUnlocked[4] && score > scoreNeedToUnlockModel4)
        {
            UnlockNewModel(4);
        }

    }

    void CheckBallsDependingOnPlayedGames()
    {
        gamesPlayed++;

        // The comparison is strict, so model 5 unlocks on the 16th counted game.
        if (!modelsUnlocked[5] && gamesPlayed > gamesNeedToPlayToUnlockModel5)
        {
            UnlockNewModel(5);
        }

        if (!modelsUnlocked[6] && gamesPlayed > gamesNeedToPlayToUnlockModel6)
        {
            UnlockNewModel(6);
        }

        SV.Save();
    }

}
