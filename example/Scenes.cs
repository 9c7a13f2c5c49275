// The engine's part: builds each scene's objects as the scenes would (GameObjects, their components,
// the inspector fields and arrays) and sends Start and Update to them. No game logic of its own.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>The objects of one built scene.</summary>
public class Scene
{
    /// <summary>
    /// Kept in build order, which is also the order in which Start and Update reach the objects.
    /// </summary>
    public readonly List<GameObject> objects = new List<GameObject>();

    /// <summary>
    /// Every object joins the list even when inactive: Find still reaches it, but Send skips it.
    /// </summary>
    public GameObject Add(string name, string tag = "Untagged", bool active = true)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.SetActive(active);
        objects.Add(go);
        return go;
    }

    /// <summary>
    /// Returns the first object with that name, or null; Get on a missing name then throws a
    /// NullReferenceException.
    /// </summary>
    public GameObject Find(string name) { return objects.Find(go => go.name == name); }

    public T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    public void Start() { Send("Start"); }

    /// <summary>
    /// Each frame sends one Update to every active object. With Time.deltaTime fixed at 1/64 s, 64
    /// frames are one second of game time.
    /// </summary>
    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) Send("Update");
    }

    /// <summary>Runs frames until a script asks for a scene, at most the given number; returns how many ran.</summary>
    public int FramesUntilLoad(int most)
    {
        int frames = 0;
        // The request is checked before each frame, so a request that is already pending gives 0
        // frames.
        while (SceneManager.requested == null && frames < most) { Send("Update"); frames++; }
        return frames;
    }

    void Send(string message)
    {
        // The snapshot keeps the loop valid if the list changes during a message. activeSelf is
        // read at each object's turn, so an object deactivated earlier in the same pass is
        // skipped.
        foreach (GameObject go in objects.ToArray())
            if (go.activeSelf) go.SendMessage(message);
    }
}

public static class Scenes
{
    public static readonly int[] carPrices = { 0, 500, 1000, 2000, 3000, 5000 };

    /// <summary>Builds the scene a script asked for: the showroom's "LoadingScene", the level (1) or the main menu (0).</summary>
    public static Scene Build(object asked)
    {
        // This is set before the scene is built and started, so onTriger.Start records the index
        // as SceneNumber; a scene name leaves it unchanged.
        if (asked is int index) Application.loadedLevel = index;
        if (asked is "LoadingScene") return Loading();
        // A boxed int 1 matches this constant pattern. The level built here is always LevelHandler
        // with six cars; Level1handler is built only by the tests.
        if (asked is 1) return Level<LevelHandler>(6);
        // Index 0 and any other name, such as "level_Loading", give an empty scene.
        return new Scene();
    }

    public static Scene Showroom()
    {
        Scene scene = new Scene();
        // Fields are filled after AddComponent but before any Start, since Start is sent only when
        // the caller starts the scene.
        Car_SelectionHandler showroom = scene.Add("Showroom").AddComponent<Car_SelectionHandler>();
        showroom.carPrices = carPrices;
        showroom.cars = new GameObject[6];
        showroom.car_Features = new GameObject[6];
        for (int i = 0; i < 6; i++)
        {
            showroom.cars[i] = scene.Add("Car" + i, active: i == 0);
            showroom.car_Features[i] = scene.Add("Features" + i, active: i == 0);
        }
        showroom.carLock = scene.Add("CarLock", active: false);
        showroom.Insufficient_coins = scene.Add("InsufficientCoins", active: false);
        showroom.Earnings = scene.Add("Earnings").AddComponent<Text>();
        showroom.YourEarnings = scene.Add("YourEarnings").AddComponent<Text>();
        showroom.RequiredFunds = scene.Add("RequiredFunds").AddComponent<Text>();
        return scene;
    }

    public static Scene Loading()
    {
        Scene scene = new Scene();
        // loadingVariable is static and is not reset here, so how many frames the load takes
        // depends on the value earlier code left in it.
        scene.Add("Loading").AddComponent<LoadingScreen>();
        return scene;
    }

    /// <summary>A level with the given handler (LevelHandler or Level1handler) and number of cars.</summary>
    public static Scene Level<T>(int carCount) where T : MonoBehaviour, new()
    {
        Scene scene = new Scene();
        // dynamic lets one body fill the same-named fields of either handler type; a field that a
        // type lacks fails only at run time.
        dynamic handler = scene.Add("Level").AddComponent<T>();
        handler._PauseCanvas = scene.Add("PauseCanvas", active: false);
        handler._WinningCanvas = scene.Add("WinningCanvas", active: false);
        if (handler is Level1handler) handler.settingCanvas = scene.Add("SettingCanvas", active: false);
        GameObject[] cars = new GameObject[carCount];
        for (int i = 0; i < carCount; i++)
        {
            // Every car is tagged "Player", the tag onTriger compares col.tag against, and every
            // car starts active.
            cars[i] = scene.Add("Car" + i, "Player");
            cars[i].AddComponent<RCCCarControllerV2>();
            cars[i].AddComponent<Collider>();
        }
        handler.cars = cars;
        handler.RccCamera = scene.Add("Camera");
        handler.RccCamera.AddComponent<RCCCarCamera>();
        handler.RccCanvas = scene.Add("RccCanvas");
        RCCMobileButtons buttons = handler.RccCanvas.AddComponent<RCCMobileButtons>();
        buttons.leftButton = scene.Add("LeftButton");
        buttons.rightButton = scene.Add("RightButton");
        buttons.brakeButton = scene.Add("BrakeButton");

        scene.Add("Timer").AddComponent<Timer>();
        // The tests expect that 64 frames after the trigger the opponent is at (0, 0, 8) and the
        // helicopter at (0, 4, 0).
        Drive opponent = scene.Add("Opponent", "OpponentCar").AddComponent<Drive>();
        opponent.movementSpeed = 8;
        Drive helicopter = scene.Add("Helicopter", "MovingUpHelicopter").AddComponent<Drive>();
        helicopter.movementSpeed = 4;
        scene.Add("Trigger").AddComponent<onTriger>().movingObjects = new[] { opponent.gameObject, helicopter.gameObject };
        scene.Add("FallZone").AddComponent<FallDetect>();

        FinshingLine line = scene.Add("FinishingLine", "FinishingLine").AddComponent<FinshingLine>();
        // This is the same object as the handler's winning canvas, so the finish and the canvas
        // buttons work on one panel.
        line.winPanel = handler._WinningCanvas;
        line.timer = scene.Add("TimeText").AddComponent<Text>();
        line.crash = scene.Add("CrashText").AddComponent<Text>();
        line.reward = scene.Add("RewardText").AddComponent<Text>();
        line.timer_yellowbar = scene.Add("TimeBar").AddComponent<Image>();
        line.crash_yellowbar = scene.Add("CrashBar").AddComponent<Image>();
        line.reward_yellowbar = scene.Add("RewardBar").AddComponent<Image>();
        return scene;
    }
}
