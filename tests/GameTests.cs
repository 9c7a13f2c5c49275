// One short test for each part of the game, through the scripts as the game joins them: scenes are
// built by the example's Scenes, messages sent with SendMessage and buttons called as the buttons
// call them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test reads and writes static state (PlayerPrefs, SceneManager.requested, the ad flags,
/// carSelected). The assembly attribute therefore runs tests one at a time, and xUnit's new
/// instance per test lets the constructor reset that state.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Runs before every test. LoadingScreen.loadingVariable is not reset here, so each test that
    /// depends on it sets it itself.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        SceneManager.requested = null;
        Application.loadedLevel = 0;
        Car_SelectionHandler.carSelected = 0;
        Stubs.Ads.shown.Clear();
        admob.Admob.Instance().interstitialReady = false;
        admob.Admob.Instance().banners.Clear();
        UnityEngine.Advertisements.Advertisement.ready = false;
        AppLovin.incentInterstitialReady = false;
        Heyzap.HZInterstitialAd.available = false;
    }

    /// <summary>
    /// Earnings are saved before Start, which the tests expect to copy them into the Earnings text.
    /// </summary>
    static Car_SelectionHandler Showroom(int earnings)
    {
        PlayerPrefs.SetInt("Earnings", earnings);
        Scene scene = Scenes.Showroom();
        scene.Start();
        return scene.Get<Car_SelectionHandler>("Showroom");
    }

    /// <summary>A started level with the given handler and chosen car.</summary>
    static Scene Level<T>(int carCount, int selected) where T : MonoBehaviour, new()
    {
        Car_SelectionHandler.carSelected = selected;
        Scene scene = Scenes.Level<T>(carCount);
        scene.Start();
        return scene;
    }

    /// <summary>
    /// On "Level" the only components are its Transform, which is not a MonoBehaviour, and the
    /// handler, so this returns the handler. dynamic lets a test call the buttons of either handler
    /// type.
    /// </summary>
    static dynamic Handler(Scene level) { return level.Find("Level").GetComponent<MonoBehaviour>(); }

    /// <summary>
    /// The chosen car's collider, tagged "Player" by Scenes.Level.
    /// </summary>
    static Collider Player(Scene level) { return level.Get<Collider>("Car" + Car_SelectionHandler.carSelected); }

    /// <summary>
    /// A collider outside any scene whose object is tagged "Untagged", used to check that the
    /// triggers ignore other objects.
    /// </summary>
    static Collider NotPlayer() { return new GameObject("Rock").AddComponent<Collider>(); }

    [Fact]
    public void ShowroomOpensWithTheRunTimeZeroedAndTheEarningsShown()
    {
        // Nonzero values prove that the showroom's Start zeroes them.
        PlayerPrefs.SetInt("Minutes", 2);
        PlayerPrefs.SetInt("Seconds", 7);
        Car_SelectionHandler shop = Showroom(600);
        Assert.Equal("600", shop.Earnings.text);
        Assert.Equal(0, PlayerPrefs.GetInt("Minutes"));
        Assert.Equal(0, PlayerPrefs.GetInt("Seconds"));
    }

    [Fact]
    public void BrowsingWrapsAndLocksExactlyBelowThePrice()
    {
        // With 1000 coins, back from car 0 wraps to car 5 (5000, locked) and next wraps to car 0.
        // Two more presses reach car 2 at 1000, equal to the earnings and unlocked, and car 3 at
        // 2000 locks.
        Car_SelectionHandler shop = Showroom(1000);
        shop.carSelection_BackButton();
        Assert.True(shop.cars[5].activeSelf && shop.car_Features[5].activeSelf && !shop.cars[0].activeSelf);
        Assert.True(shop.carLock.activeSelf);
        shop.carSelection_Overrated();
        Assert.True(shop.cars[0].activeSelf && !shop.cars[5].activeSelf && !shop.car_Features[5].activeSelf);
        Assert.False(shop.carLock.activeSelf);
        shop.carSelection_Overrated();
        shop.carSelection_Overrated();
        Assert.True(shop.cars[2].activeSelf);
        Assert.False(shop.carLock.activeSelf);
        shop.carSelection_Overrated();
        Assert.True(shop.carLock.activeSelf);
    }

    [Fact]
    public void PlayLoadsAnAffordableCarAndOpensTheInsufficientCoinsPanelOtherwise()
    {
        Car_SelectionHandler shop = Showroom(600);
        shop.carSelection_Overrated();
        LoadingScreen.loadingVariable = 55;
        shop.carSelection_PlayButton();
        Assert.Equal("LoadingScene", SceneManager.requested);
        Assert.Equal(0, LoadingScreen.loadingVariable);
        Assert.Equal(1, Car_SelectionHandler.carSelected);

        // Cleared so the next Null check sees only the second press. Car 2 costs 1000, so the
        // required amount is 1000 - 600 = 400.
        SceneManager.requested = null;
        shop.carSelection_Overrated();
        shop.carSelection_PlayButton();
        Assert.Null(SceneManager.requested);
        Assert.True(shop.Insufficient_coins.activeSelf);
        Assert.False(shop.carLock.activeSelf);
        Assert.Equal("400", shop.RequiredFunds.text);
        Assert.Equal("600", shop.YourEarnings.text);
        // Closing the panel brings the lock back for the still unaffordable car.
        shop.crossButton();
        Assert.False(shop.Insufficient_coins.activeSelf);
        Assert.True(shop.carLock.activeSelf);
    }

    [Fact]
    public void ShowroomBackShowsAnAdAndLeaves()
    {
        // No ad network is ready after the constructor, so only StartApp shows.
        Showroom(0).OnBack();
        Assert.Equal(new[] { "StartApp" }, Stubs.Ads.shown);
        Assert.Equal("level_Loading", SceneManager.requested);
    }

    [Fact]
    public void LoadingScreenGoesOnToTheLevelOrToTheMainMenuWhenFlagged()
    {
        // From 0, 99 frames leave the counter at 99, below 100, so nothing is asked; the 100th
        // frame asks for 1.
        LoadingScreen.loadingVariable = 0;
        Scene loading = Scenes.Loading();
        loading.Frames(99);
        Assert.Null(SceneManager.requested);
        loading.Frames(1);
        Assert.Equal(1, SceneManager.requested);

        SceneManager.requested = null;
        LoadingScreen.loadingVariable = 0;
        PlayerPrefs.SetInt("LoadingScreen", 1);
        // With the flag set, the load takes 100 frames, asks for the main menu, 0, and clears the
        // flag.
        Assert.Equal(100, Scenes.Loading().FramesUntilLoad(1000));
        Assert.Equal(0, SceneManager.requested);
        Assert.Equal(0, PlayerPrefs.GetInt("LoadingScreen"));
    }

    [Fact]
    public void LevelStartShowsOnlyTheChosenCarAndTheCameraFollowsIt()
    {
        Scene level = Level<LevelHandler>(6, 4);
        dynamic handler = Handler(level);
        // With six cars and car 4 chosen, only index 4 stays active, and the camera follows that
        // very Transform.
        Assert.Equal(new[] { false, false, false, false, true, false }, System.Array.ConvertAll((GameObject[])handler.cars, car => car.activeSelf));
        Assert.Same(handler.cars[4].transform, level.Get<RCCCarCamera>("Camera").playerCar);
        Assert.Contains("defaultBanner", admob.Admob.Instance().banners);

        level = Level<Level1handler>(4, 2);
        handler = Handler(level);
        Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll((GameObject[])handler.cars, car => car.activeSelf));
        Assert.Same(handler.cars[2].transform, level.Get<RCCCarCamera>("Camera").playerCar);
    }

    [Fact]
    public void PausePanelButtons()
    {
        // Set before the level starts, so onTriger.Start stores 3 as SceneNumber, which restart
        // asks for. The later Level1handler level starts with loadedLevel still 3, so its restart
        // also asks for 3.
        Application.loadedLevel = 3;
        dynamic handler = Handler(Level<LevelHandler>(6, 0));
        handler.RCCPanel_PauseButton();
        Assert.True(handler._PauseCanvas.activeSelf);
        Assert.Equal(new[] { "StartApp" }, Stubs.Ads.shown);
        // Emptied so the next check proves that resume adds the banner again.
        admob.Admob.Instance().banners.Clear();
        handler.PausePanel_ResumeButton();
        Assert.False(handler._PauseCanvas.activeSelf);
        Assert.Contains("defaultBanner", admob.Admob.Instance().banners);
        handler.PausePanel_RestartButton();
        Assert.Equal(3, SceneManager.requested);
        Assert.Empty(admob.Admob.Instance().banners);
        handler.PausePanel_MainMenuButton();
        Assert.Equal(0, SceneManager.requested);

        Stubs.Ads.shown.Clear();
        handler = Handler(Level<Level1handler>(4, 0));
        handler.RCCPanel_PauseButton();
        Assert.True(handler._PauseCanvas.activeSelf);
        // Level1handler's pause shows no ad.
        Assert.Empty(Stubs.Ads.shown);
        handler.PausePanel_ResumeButton();
        Assert.False(handler._PauseCanvas.activeSelf);
        handler.PausePanel_RestartButton();
        Assert.Equal(3, SceneManager.requested);
        LoadingScreen.loadingVariable = 55;
        // Level1handler's main menu goes through the loading scene with the flag set, whereas
        // LevelHandler's asks for 0 directly.
        handler.PausePanel_MainMenuButton();
        Assert.Equal("LoadingScene", SceneManager.requested);
        Assert.Equal(0, LoadingScreen.loadingVariable);
        Assert.Equal(1, PlayerPrefs.GetInt("LoadingScreen"));
    }

    [Fact]
    public void WinPanelButtons()
    {
        // The array builds and starts both levels before the loop, so both handlers are live
        // throughout.
        foreach (Scene level in new[] { Level<LevelHandler>(6, 0), Level<Level1handler>(4, 0) })
        {
            dynamic handler = Handler(level);
            handler.WinningCanvas_NextButton();
            Assert.Equal(1, SceneManager.requested);
            // Cleared each round, so the 1 read afterwards proves that this handler set it.
            PlayerPrefs.SetInt("LoadingScreen", 0);
            LoadingScreen.loadingVariable = 55;
            handler.WinningCanvas_MainMenuButton();
            Assert.Equal("LoadingScene", SceneManager.requested);
            Assert.Equal(0, LoadingScreen.loadingVariable);
            Assert.Equal(1, PlayerPrefs.GetInt("LoadingScreen"));
        }
        Assert.Empty(admob.Admob.Instance().banners);
    }

    [Fact]
    public void SettingsPanelOpensAndCloses()
    {
        dynamic handler = Handler(Level<Level1handler>(4, 0));
        handler.SettingPanel();
        Assert.True(handler.settingCanvas.activeSelf);
        handler.CancelButton_SettingPanel();
        Assert.False(handler.settingCanvas.activeSelf);
    }

    [Fact]
    public void CameraSwitchingCyclesTheThreeViewsFromEachHandlersStart()
    {
        foreach (Scene level in new[] { Level<LevelHandler>(6, 0), Level<Level1handler>(4, 0) })
        {
            RCCCarCamera camera = level.Get<RCCCarCamera>("Camera");
            List<(float, float, float)> views = new List<(float, float, float)>();
            // Four presses pass through all three views and back to the first.
            for (int i = 0; i < 4; i++) { Handler(level).Camera_Switching(); views.Add((camera.distance, camera.height, camera.heightOffset)); }
            (float, float, float) far = (3f, 1f, 0f), near = (2f, 1f, 0f), close = (0.2f, 0.75f, 0.75f);
            // LevelHandler's first press gives the far view and Level1handler's the near one; the
            // fourth press repeats the first.
            Assert.Equal(level.Find("Level").GetComponent<LevelHandler>() != null ? new[] { far, near, close, far } : new[] { near, close, far, near }, views);
        }
    }

    [Fact]
    public void SteeringModes()
    {
        Scene level = Level<LevelHandler>(6, 1);
        dynamic handler = Handler(level);
        // Car 1 is chosen, so Mode reads Car1's controller along with the left and right buttons.
        RCCCarControllerV2 car = level.Get<RCCCarControllerV2>("Car1");
        (bool, bool, bool, bool) Mode() { return (car.steeringWheelControl, car.useAccelerometerForSteer, level.Find("LeftButton").activeSelf, level.Find("RightButton").activeSelf); }
        handler.Steering_Switching();
        Assert.Equal((true, false, false, false), Mode());
        handler.Accelerometer_Switching();
        Assert.Equal((false, true, false, false), Mode());
        // Accelerometer mode also moves the brake button to (-745, -15, 0).
        Assert.Equal(new Vector3(-745, -15, 0), level.Find("BrakeButton").transform.position);
        handler.Buttons_Switching();
        Assert.Equal((false, false, true, true), Mode());
    }

    [Fact]
    public void FinishingLineUnlocksShowsAndPays()
    {
        // The test expects LevelNumber 3 to unlock Level4 and the 2 crashes to leave the 40-second
        // reward at 591, the same as the table gives with none.
        PlayerPrefs.SetInt("LevelNumber", 3);
        PlayerPrefs.SetInt("Car_crash", 2);
        PlayerPrefs.SetInt("Seconds", 40);
        PlayerPrefs.SetInt("Earnings", 100);
        Scene level = Level<LevelHandler>(6, 0);
        // A non-player collider must change nothing: no win panel and no ad.
        level.Find("FinishingLine").SendMessage("OnTriggerEnter", NotPlayer());
        Assert.False(level.Find("WinningCanvas").activeSelf);
        Assert.Empty(Stubs.Ads.shown);
        level.Find("FinishingLine").SendMessage("OnTriggerEnter", Player(level));
        FinshingLine line = level.Get<FinshingLine>("FinishingLine");
        Assert.Equal(1, PlayerPrefs.GetInt("Level4"));
        Assert.True(level.Find("WinningCanvas").activeSelf);
        Assert.Equal(("40", "2", "591"), (line.timer.text, line.crash.text, line.reward.text));
        Assert.Equal(0, PlayerPrefs.GetInt("Car_crash"));
        Assert.Equal(691, PlayerPrefs.GetInt("Earnings"));
        Assert.Single(Stubs.Ads.shown);
        // A second entry pays nothing more and shows no further ad.
        level.Find("FinishingLine").SendMessage("OnTriggerEnter", Player(level));
        Assert.Equal(691, PlayerPrefs.GetInt("Earnings"));
        Assert.Single(Stubs.Ads.shown);
    }

    [Fact]
    public void RewardFollowsTheTimeBrackets()
    {
        // Rows hold minutes, seconds and the expected reward; with Earnings zeroed, the saved
        // earnings equal the reward. 10 and 15 s give 1120, 40 s gives 591, 59 s gives 235, 1:00
        // through 1:20 give 176 and 1:40 gives 139.
        int[,] table = { { 0, 10, 1120 }, { 0, 15, 1120 }, { 0, 40, 591 }, { 0, 59, 235 }, { 1, 0, 176 }, { 1, 5, 176 }, { 1, 20, 176 }, { 1, 40, 139 } };
        for (int i = 0; i < table.GetLength(0); i++)
        {
            PlayerPrefs.SetInt("Minutes", table[i, 0]);
            PlayerPrefs.SetInt("Seconds", table[i, 1]);
            PlayerPrefs.SetInt("Earnings", 0);
            // Built after the times are saved and run for no frames, so its Timer never overwrites
            // them.
            Scene level = Level<LevelHandler>(6, 0);
            level.Find("FinishingLine").SendMessage("OnTriggerEnter", Player(level));
            Assert.Equal(table[i, 2].ToString(), level.Get<FinshingLine>("FinishingLine").reward.text);
            Assert.Equal(table[i, 2], PlayerPrefs.GetInt("Earnings"));
        }
    }

    [Fact]
    public void FallZoneCountsTheCrashAndReloadsTheLevel()
    {
        // loadedLevel 1 becomes SceneNumber in Start. The crash count goes from 1 to 2, and the
        // level reloads by asking for 1.
        Application.loadedLevel = 1;
        PlayerPrefs.SetInt("Car_crash", 1);
        Scene level = Level<LevelHandler>(6, 0);
        level.Find("FallZone").SendMessage("OnTriggerEnter", NotPlayer());
        Assert.Equal(1, PlayerPrefs.GetInt("Car_crash"));
        Assert.Null(SceneManager.requested);
        level.Find("FallZone").SendMessage("OnTriggerEnter", Player(level));
        Assert.Equal(2, PlayerPrefs.GetInt("Car_crash"));
        Assert.Equal(1, SceneManager.requested);
    }

    [Fact]
    public void TrafficMovesOnlyOnceThePlayerEntersTheTrigger()
    {
        // 64 frames with no trigger and 64 more after a non-player entry leave the opponent at the
        // origin.
        Scene level = Level<LevelHandler>(6, 0);
        level.Frames(64);
        level.Find("Trigger").SendMessage("OnTriggerEnter", NotPlayer());
        level.Frames(64);
        Assert.Equal(new Vector3(0, 0, 0), level.Find("Opponent").transform.position);
        level.Find("Trigger").SendMessage("OnTriggerEnter", Player(level));
        level.Frames(64);
        // One second after the player enters, the opponent has moved 8 along z at movementSpeed 8
        // and the helicopter 4 up at movementSpeed 4.
        Assert.Equal(new Vector3(0, 0, 8), level.Find("Opponent").transform.position);
        Assert.Equal(new Vector3(0, 4, 0), level.Find("Helicopter").transform.position);
    }

    [Fact]
    public void RunTimerSavesMinutesAndSeconds()
    {
        Scene scene = new Scene();
        scene.Add("Timer").AddComponent<Timer>();
        // 64 × 75 = 4800 frames of exactly 1/64 s make 75 s, which is 1 minute and 15 seconds.
        scene.Frames(64 * 75);
        Assert.Equal((1, 15), (PlayerPrefs.GetInt("Minutes"), PlayerPrefs.GetInt("Seconds")));
    }

    [Fact]
    public void PauseTriesTheAdNetworksInOrder()
    {
        dynamic handler = Handler(Level<LevelHandler>(6, 0));
        // With every network ready, the first press shows AdMob. Before each later press the last
        // network shown is turned off, so the next in order shows, and with none ready the fifth
        // press falls back to StartApp.
        admob.Admob.Instance().interstitialReady = true;
        UnityEngine.Advertisements.Advertisement.ready = true;
        AppLovin.incentInterstitialReady = true;
        Heyzap.HZInterstitialAd.available = true;
        handler.RCCPanel_PauseButton();
        admob.Admob.Instance().interstitialReady = false;
        handler.RCCPanel_PauseButton();
        UnityEngine.Advertisements.Advertisement.ready = false;
        handler.RCCPanel_PauseButton();
        AppLovin.incentInterstitialReady = false;
        handler.RCCPanel_PauseButton();
        Heyzap.HZInterstitialAd.available = false;
        handler.RCCPanel_PauseButton();
        Assert.Equal(new[] { "AdMob", "Unity Ads", "AppLovin", "Heyzap", "StartApp" }, Stubs.Ads.shown);
    }
}
