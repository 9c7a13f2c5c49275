// The start: plays one run of the game through the scripts, from the showroom to the main menu,
// printing one line a step (marked "==") with what the scripts set.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Marks each step line with "==", setting it apart from the "[ad]" lines that Debug.Log also
    /// writes to the console.
    /// </summary>
    static void Step(string line) { Console.WriteLine("== " + line); }

    /// <summary>
    /// Comma-separated names of the objects whose own active flag is set, in array order; an empty
    /// string when none is.
    /// </summary>
    static string Active(GameObject[] objects) { return string.Join(",", objects.Where(go => go.activeSelf).Select(go => go.name)); }

    /// <summary>
    /// Stubs.Ads.shown is never cleared in this run, so later steps list every ad shown since the
    /// start, in show order.
    /// </summary>
    static string Ads() { return Stubs.Ads.shown.Count == 0 ? "none" : string.Join(",", Stubs.Ads.shown); }

    /// <summary>Builds and starts the scene a script asked for.</summary>
    static Scene Follow()
    {
        // The request must be cleared before the new scene runs: Scene.FramesUntilLoad only runs
        // frames while SceneManager.requested is null, so a leftover request would make it return
        // 0 at once.
        object asked = SceneManager.requested;
        SceneManager.requested = null;
        // For an int request, Build sets Application.loadedLevel before Start runs, so scripts
        // that read it in Start see the new index.
        Scene scene = Scenes.Build(asked);
        scene.Start();
        Step("scene loaded: " + asked);
        return scene;
    }

    static void Loading()
    {
        Scene loading = Follow();
        // The cap of 1000 keeps the loop bounded. LoadingScreen asks for a scene once its static
        // counter reaches 100, so from 0 this takes 100 frames.
        int frames = loading.FramesUntilLoad(1000);
        Step($"loading: {frames} frames, loadingVariable {LoadingScreen.loadingVariable}, asks for {SceneManager.requested}");
    }

    public static void Main()
    {
        // With LevelNumber 1 the finish later unlocks Level2; the tests show LevelNumber 3
        // unlocking Level4.
        PlayerPrefs.SetInt("Earnings", 600);
        PlayerPrefs.SetInt("LevelNumber", 1);
        Step("saved: Earnings 600, LevelNumber 1");

        Scene showroom = Scenes.Showroom();
        // The handler is fetched before Start. The tests expect Start to show the saved earnings
        // and to zero Minutes and Seconds.
        Car_SelectionHandler shop = showroom.Get<Car_SelectionHandler>("Showroom");
        showroom.Start();
        Step($"showroom: earnings {shop.Earnings.text}, car {Active(shop.cars)}, Minutes {PlayerPrefs.GetInt("Minutes")}, Seconds {PlayerPrefs.GetInt("Seconds")}");
        // From car 0, two presses reach car 2. It is priced 1000 in Scenes.carPrices, above the
        // 600 earnings, and the tests lock a car whose price is above the earnings.
        shop.carSelection_Overrated();
        shop.carSelection_Overrated();
        Step($"next twice: car {Active(shop.cars)}, features {Active(shop.car_Features)}, lock {shop.carLock.activeSelf}");
        // Car 2 is unaffordable, so the tests expect the panel with required 1000 - 600 = 400 and
        // no scene asked, hence the "none".
        shop.carSelection_PlayButton();
        Step($"play: insufficient coins {shop.Insufficient_coins.activeSelf}, required {shop.RequiredFunds.text}, yours {shop.YourEarnings.text}, scene asked {SceneManager.requested ?? "none"}");
        shop.crossButton();
        Step($"cross: insufficient coins {shop.Insufficient_coins.activeSelf}, lock {shop.carLock.activeSelf}");
        shop.carSelection_BackButton();
        Step($"back: car {Active(shop.cars)}, lock {shop.carLock.activeSelf}");
        // Car 1 costs 500, which 600 covers. Play now asks for "LoadingScene", stores 1 in
        // carSelected and zeroes loadingVariable, as the tests expect.
        shop.carSelection_PlayButton();
        Step($"play: carSelected {Car_SelectionHandler.carSelected}, loadingVariable {LoadingScreen.loadingVariable}, scene asked {SceneManager.requested}");

        Loading();
        Scene level = Follow();
        LevelHandler handler = level.Get<LevelHandler>("Level");
        RCCCarCamera camera = level.Get<RCCCarCamera>("Camera");
        GameObject player = handler.cars[Car_SelectionHandler.carSelected];
        Step($"level: cars {Active(handler.cars)}, camera follows {camera.playerCar.gameObject.name}, banner {admob.Admob.Instance().banners.Contains("defaultBanner")}, SceneNumber {onTriger.SceneNumber}");
        handler.Camera_Switching();
        Step($"camera switch: distance {camera.distance}, height {camera.height}, heightOffset {camera.heightOffset}");
        handler.Steering_Switching();
        Step($"steering wheel: wheel {player.GetComponent<RCCCarControllerV2>().steeringWheelControl}, accelerometer {player.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer}, left/right buttons {level.Find("LeftButton").activeSelf}/{level.Find("RightButton").activeSelf}");
        handler.RCCPanel_PauseButton();
        Step($"pause: panel {handler._PauseCanvas.activeSelf}, ads shown {Ads()}");
        handler.PausePanel_ResumeButton();
        Step($"resume: panel {handler._PauseCanvas.activeSelf}, banner {admob.Admob.Instance().banners.Contains("defaultBanner")}");
        level.Frames(4);
        Step($"4 frames: opponent at {level.Find("Opponent").transform.position}, helicopter at {level.Find("Helicopter").transform.position}");
        // The car's collider reports its object's tag, "Player", which onTriger checks before it
        // sets the traffic going.
        level.Find("Trigger").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        level.Frames(8);
        Step($"player entered the trigger, 8 frames: opponent at {level.Find("Opponent").transform.position}, helicopter at {level.Find("Helicopter").transform.position}");
        level.Find("FallZone").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Step($"fall: Car_crash {PlayerPrefs.GetInt("Car_crash")}, scene asked {SceneManager.requested}");

        // A new build makes new objects, so the handler and player car are fetched again; the old
        // references belong to the scene left behind.
        level = Follow();
        handler = level.Get<LevelHandler>("Level");
        player = handler.cars[Car_SelectionHandler.carSelected];
        // The new Timer's 64 updates of 1/64 s add up to exactly one second, so it saves Minutes 0
        // and Seconds 1.
        level.Frames(64);
        Step($"64 frames: Minutes {PlayerPrefs.GetInt("Minutes")}, Seconds {PlayerPrefs.GetInt("Seconds")}");
        level.Find("FinishingLine").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        FinshingLine line = level.Get<FinshingLine>("FinishingLine");
        Step($"finish: win panel {line.winPanel.activeSelf}, time {line.timer.text}, crashes {line.crash.text}, reward {line.reward.text}, Earnings {PlayerPrefs.GetInt("Earnings")}, Level2 {PlayerPrefs.GetInt("Level2")}, Car_crash {PlayerPrefs.GetInt("Car_crash")}, ads shown {Ads()}");

        // In the tests this button asks for "LoadingScene", zeroes loadingVariable and sets the
        // LoadingScreen flag. The loading scene then asks for the main menu, 0, and clears the
        // flag.
        handler.WinningCanvas_MainMenuButton();
        Step($"win panel main menu: LoadingScreen flag {PlayerPrefs.GetInt("LoadingScreen")}, banner {admob.Admob.Instance().banners.Contains("defaultBanner")}, scene asked {SceneManager.requested}");
        Loading();
        // Build index 0 gives an empty scene, but Build still sets loadedLevel to 0, which the
        // last step prints.
        Follow();
        Step($"main menu: build index {Application.loadedLevel}, LoadingScreen flag {PlayerPrefs.GetInt("LoadingScreen")}");
    }
}
