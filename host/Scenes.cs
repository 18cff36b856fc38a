// The host's four scenes, built as their scene files would hold them: the game's components on
// named objects, their fields wired, and the UI objects they switch, inactive where a scene starts
// them hidden. Build indices: 0 menu, 1 garage, 2 level selection, 3 a level.
using AdvancedInAppPurchaseSystem;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using UnityStandardAssets.Vehicles.Car;

public static class Scenes
{
    /// <summary>
    /// The object is parented before its local position is zeroed, so a child starts at its
    /// parent's place; the active flag is set last and, for a child, only shows as active in the
    /// hierarchy if every parent is active.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null) o.transform.parent = parent.transform;
        o.transform.localPosition = default;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Sets the position relative to the parent and returns the same object, so it can wrap Obj
    /// calls.
    /// </summary>
    static GameObject At(GameObject o, float x, float y, float z)
    {
        o.transform.localPosition = new Vector3(x, y, z);
        return o;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var t = Obj(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// The clip takes the object's name, so show prints, for example, "playing Horn".
    /// </summary>
    static AudioSource Source(string name, GameObject parent)
    {
        var a = Obj(name, parent).AddComponent<AudioSource>();
        a.clip = new AudioClip { name = name };
        return a;
    }

    /// <summary>
    /// Each scene builds its own SoundManager with its five sources as children, so components in
    /// that scene are wired to this instance.
    /// </summary>
    static SoundManager Sound()
    {
        var o = Obj("SoundManager");
        var s = o.AddComponent<SoundManager>();
        s.buttonClick = Source("ButtonClick", o);
        s.horn = Source("Horn", o);
        s.radio = Source("Radio", o);
        s.signalBlink = Source("IndicatorBlink", o);
        s.music = Source("Music", o);
        // Three named clips, which RadioSounds plays in turn.
        s.radioClips = new[] { new AudioClip { name = "Radio station 1" }, new AudioClip { name = "Radio station 2" }, new AudioClip { name = "Radio station 3" } };
        return s;
    }

    public static void Menu()
    {
        var sound = Sound();
        var canvas = Obj("Canvas");
        var ads = Obj("AdsManager").AddComponent<AdsManager>();
        // Every ad id is non-empty, so the networks' loads fill rather than fail.
        ads.rateUsLink = "https://store.example/rate";
        ads.moreAppsLink = "https://store.example/more";
        ads.RewardedVideoActive = true;
        ads.is3BeesGame = true;
        ads.BannerAndroidId = "admob-banner";
        ads.InterstitialAndroidId = "admob-interstitial";
        ads.UnityAd_AndroidId = "unity-game";
        ads.FB_Banner_AndroidID = "audience-banner";
        ads.FB_Interstitial_AndroidID = "audience-interstitial";
        // The GDPR dialog starts active, because Obj defaults to active.
        ads.GDPRDialoge = Obj("GDPRDialog", canvas);
        // AppLovin loads fill only when this key is non-empty, and it comes from whatever
        // AdsManager holds in applovinAndroidKey.
        AppLovin.SdkKey = ads.applovinAndroidKey;
        Obj("ApplovinCustomEvents").AddComponent<ApplovinCustomEvents>();

        var panel = Obj("Settings", canvas);
        var settings = panel.AddComponent<GameSettings>();
        settings.sound = sound;
        settings.soundActive = Obj("SoundOn", panel);
        settings.soundInActive = Obj("SoundOff", panel);
        settings.musicActive = Obj("MusicOn", panel);
        settings.musicInActive = Obj("MusicOff", panel);
        settings.ShadowOn = Obj("ShadowsOn", panel);
        settings.ShadowOff = Obj("ShadowsOff", panel);
        settings.Automatic = Obj("Automatic", panel);
        settings.Manual = Obj("Manual", panel);
        // The tilt slider ranges from 0.5 to 2, so "slide TiltSensitivity 1.5" stays in range.
        settings.tiltslider = Obj("TiltSensitivity", panel).AddComponent<Slider>();
        settings.tiltslider.minValue = 0.5f;
        settings.tiltslider.maxValue = 2;

        var store = Obj("InAppManager");
        store.AddComponent<InAppManager>();
        // Both store components share one object.
        store.AddComponent<INAPPTest>();
    }

    static Image Bar(string name, GameObject parent) => Obj(name, parent).AddComponent<Image>();

    public static void Garage()
    {
        var sound = Sound();
        var canvas = Obj("Canvas");
        var garage = Obj("Garage").AddComponent<vehicleSelection>();
        garage.sound = sound;
        garage.vehicle = Obj("Buses");
        // Three bus models sit under Buses and only Bus0 starts active.
        for (int i = 0; i < 3; i++) Obj("Bus" + i, garage.vehicle, i == 0);
        // The arrays are indexed by bus: bus 1 costs 5000 and has speed 0.7, engine 0.6, steer
        // 0.7, power 0.9.
        garage.vehicleprices = new[] { 0, 5000, 12000 };
        garage.SpeedBarValue = new[] { 0.5f, 0.7f, 0.9f };
        garage.EngineBarValue = new[] { 0.4f, 0.6f, 0.8f };
        garage.SteerBarValue = new[] { 0.6f, 0.7f, 0.8f };
        garage.PowerBarValue = new[] { 0.3f, 0.6f, 0.9f };
        garage.SpeedBar = Bar("SpeedBar", canvas);
        garage.engineBar = Bar("EngineBar", canvas);
        garage.SteerBar = Bar("SteerBar", canvas);
        garage.Powerbar = Bar("PowerBar", canvas);
        garage.cashtext = Label("Cash", canvas);
        garage.vehiclelock = Obj("Lock", canvas);
        // The price label is a child of Lock, so it hides with the lock.
        garage.vehicleprice = Label("Price", garage.vehiclelock);
        garage.Buybtn = Obj("BuyButton", canvas);
        // The three dialogs start hidden and only appear once something activates them.
        garage.lockedDialoge = Obj("LockedDialog", canvas, false);
        garage.cashWaringDialoge = Obj("CashWarningDialog", canvas, false);
        garage.ConratulationDialoge = Obj("CongratulationDialog", canvas, false);
        garage.ConratulationDialoge_text = Label("Message", garage.ConratulationDialoge);
        garage.UnlockAllBuses_Product_id = "unlock_all_buses";
        garage.UnLockAllBtn = Obj("UnlockAllButton", canvas);
        // A one-element array: the garage has a single watch-video button.
        garage.rewardedVideoBtn = new[] { Obj("WatchVideoButton", canvas) };

        var store = Obj("Store", canvas).AddComponent<StoreWindow>();
        store.itemIds = new[] { "cash_5000", "cash_20000" };
        store.itemValues = new[] { 5000, 20000 };
        // The store writes into the garage's own cash label, so both show the same text.
        store.CashText = garage.cashtext;
        Obj("InAppManager").AddComponent<InAppManager>();
    }

    public static void LevelSelection()
    {
        var sound = Sound();
        var canvas = Obj("Canvas");
        var select = Obj("LevelSelection").AddComponent<LevelSelectionScript>();
        select.sound = sound;
        select.levelsLock = Obj("Locks", canvas);
        // Lock1 to Lock15 all start active under Locks.
        for (int i = 1; i <= 15; i++) Obj("Lock" + i, select.levelsLock);
        select.lockDialog = Obj("LockDialog", canvas, false);
        select.loading = Obj("Loading", canvas, false);
        // The loading bar sits under the hidden Loading object, so it only shows once Loading is
        // activated.
        select.loadingbar = Bar("LoadingBar", select.loading);
        select.videoWarningText = Obj("NoVideoWarning", canvas, false);
    }

    public static void Level()
    {
        var sound = Sound();
        var canvas = Obj("Canvas");
        var light = Obj("Directional Light").AddComponent<Light>();
        var camera = Obj("Main Camera").AddComponent<SmoothFollow1>();
        var cameras = Obj("CameraController").AddComponent<CameraController>();
        // The camera controller drives the same follow camera the level uses as its main camera.
        cameras.smooth = camera;

        var control = Obj("GameControl").AddComponent<GameControl>();
        var complete = Obj("GameComplete").AddComponent<GameCompleteScript>();
        var timer = Obj("Timer").AddComponent<TimeerScript>();
        var levels = Obj("LevelManager").AddComponent<LevelManager>();
        var vehicles = Obj("VehicleManager").AddComponent<VehicleManager>();

        var controls = Obj("VehicleControls", canvas);
        control.sound = sound;
        control.vehicleUiControls = controls;
        control.timersScript = timer;
        control.directionalLight = light;
        // Steer buttons and wheel start hidden until a control type is chosen.
        control.steercontrols = Obj("SteerButtons", controls, false);
        control.steerWheelUI = Obj("SteeringWheel", controls, false);
        control.originalBreak = Obj("Brake", controls);
        // Of each pair the brake, drive gear and reverse-active button start visible, their
        // counterparts hidden.
        control.fakeBreak = Obj("FakeBrake", controls, false);
        control.HandBreak = Obj("HandBrake", controls);
        var gears = Obj("Gears", controls);
        control.gearDrive = Obj("GearDrive", gears);
        control.gearDriveActive = Obj("GearDriveActive", gears, false);
        control.gearReverse = Obj("GearReverse", gears, false);
        control.gearReverseActive = Obj("GearReverseActive", gears);
        control.speedoNeedle = Obj("SpeedoNeedle", controls);
        control.leftSignalActiveBtn = Obj("LeftIndicatorOn", controls, false);
        control.rightSignalActiveBtn = Obj("RightIndicatorOn", controls, false);
        control.parkingSignalActiveBtn = Obj("HazardOn", controls, false);
        control.busdoorbtn = Obj("DoorButton", controls);
        control.ObjectiveDialoge = Obj("ObjectiveDialog", canvas, false);
        // The objective text sits under a Panel inside the hidden objective dialog.
        Label("Text", Obj("Panel", control.ObjectiveDialoge), "Pick up the passengers at the stops and park at the final stop.");
        control.controldialoge = Obj("ControlDialog", canvas, false);
        control.pauseDialoge = Obj("PauseDialog", canvas, false);
        control.fuelDialoge = Obj("FuelDialog", canvas, false);
        control.SpeedUppassengers = Obj("SpeedUpPassengers", canvas, false);
        control.rateUsDialoge = Obj("RateUsDialog", canvas, false);
        control.fuelbar = Obj("FuelBar", canvas);
        // The fuel bar gets an Animator, whose true bools show lists.
        control.fuelbar.AddComponent<Animator>();

        complete.sound = sound;
        complete.LevelCompDialog = Obj("LevelCompleteDialog", canvas, false);
        complete.LevelFailDialog = Obj("LevelFailDialog", canvas, false);
        complete.TimeUpDialog = Obj("TimeUpDialog", canvas, false);
        complete.RateUsDialoge = control.rateUsDialoge;

        timer.gamecond = complete;
        timer.controls = controls;
        timer.time = control.fuelbar;
        // Fifteen entries, one per level, each set to 2.
        timer.levelsMin = new float[15];
        for (int i = 0; i < 15; i++) timer.levelsMin[i] = 2;
        // The time slider and the Percent and Seconds labels are children of the fuel bar, so they
        // hide with it.
        timer.timebar = Obj("TimeBar", control.fuelbar).AddComponent<Slider>();
        timer.percentgText = Label("Percent", control.fuelbar);
        timer.seconds = Label("Seconds", control.fuelbar);
        // The timer and GameControl share one fuel dialog object.
        timer.FuelShortDialoge = control.fuelDialoge;

        levels.objectivedialoge = control.ObjectiveDialoge;
        levels.cashtext = Label("Cash", canvas);
        levels.redpoint = new Sprite();
        levels.Civilians = Obj("Civilians");
        // Level1 to Level15 start inactive under LevelManager, each with a StartPoint at z = 1 -
        // i: Level1 at 0, Level15 at -14.
        for (int i = 1; i <= 15; i++) At(Obj("StartPoint", Obj("Level" + i, levels.gameObject, false)), 0, 0, 1 - i);
        levels.parkingpos = Obj("ParkingPositions");
        var dollar = Obj("Dollar", canvas).AddComponent<Animation>().gameObject;
        // Four stops share one dollar animation and the level's cash label.
        for (int i = 0; i < 4; i++) Stop(i, levels.parkingpos, dollar, levels.cashtext);

        var parkingbar = Obj("ParkingBar", canvas).AddComponent<Image>().gameObject;
        vehicles.campos = cameras;
        vehicles.controls = control;
        vehicles.levels = levels.gameObject;
        // Both fields point at the LevelManager object.
        vehicles.levelmanager = levels.gameObject;
        vehicles.miniMap = Obj("MiniMap", canvas).AddComponent<bl_MiniMap>();
        for (int i = 0; i < 3; i++)
        {
            // Three buses under VehicleManager, each with a checkparking wired to the shared
            // parking bar, controls, completion script, cameras and GameControl.
            var park = Bus(i, vehicles.gameObject).AddComponent<checkparking>();
            park.parkingbar = parkingbar;
            park.controls = controls;
            park.gamecond = complete;
            park.campos = cameras;
            park.controllers = control;
        }
        // Traffic builds a car, an AI car, a signal and a barrier with tags the host's enter,
        // stay, exit and hit commands can name.
        Traffic();
    }

    /// <summary>A bus stop: the four corner triggers under its first child, a marker, and three waiting passengers.</summary>
    static void Stop(int i, GameObject parent, GameObject dollar, Text cash)
    {
        // Stops start inactive at x 5 and z = 3i - 5: stop 0 at -5, stop 1 at -2, stop 2 at 1,
        // stop 3 at 4.
        var stop = At(Obj("Stop" + i, parent, false), 5, 0, 3 * i - 5);
        var area = Obj("Area", stop);
        // Corners 1 to 4 sit at (1, 2), (-1, 2), (1, -2) and (-1, -2), tagged park1 to park4, so
        // enter park3 reaches the third corner.
        for (int k = 1; k <= 4; k++) At(Obj("Corner" + k, area, true, "park" + k), k % 2 == 0 ? -1 : 1, 0, k <= 2 ? 2 : -2).AddComponent<Collider>();
        Obj("Marker", stop);
        // Three walkers stand at z 0, 1 and 2 under the child named passenger.
        var waiting = Obj("passenger", stop);
        for (int k = 0; k < 3; k++)
        {
            var walker = At(Obj("Passenger" + k, waiting), 0, 0, k);
            walker.AddComponent<Animation>();
            var move = walker.AddComponent<characterMovement>();
            // Movement starts disabled, so show lists "off characterMovement" for each walker.
            move.enabled = false;
            move.dollar = dollar;
            move.cashtext = cash;
        }
    }

    static GameObject Bus(int i, GameObject parent)
    {
        // Every bus starts inactive, so the Player-tagged bus Touch needs only exists once
        // something activates one.
        var bus = Obj("Bus" + i, parent, false);
        bus.AddComponent<Rigidbody>();
        // The collider's radius is 2.5.
        bus.AddComponent<Collider>().radius = 2.5f;
        bus.AddComponent<VehicleStandardInput>();
        bus.AddComponent<RigidbodyPause>();
        bus.AddComponent<VehicleAudio>();
        var sensor = bus.AddComponent<checkSignalForPlayer>();
        // The two distances are 100 and 10.
        sensor.distance = 100;
        sensor.distance1 = 10;
        var work = bus.AddComponent<BusWorking>();
        work.camDistance = 8;
        work.camHeight = 3;
        work.Character = Obj("Character", bus);
        work.Hands = Obj("Hands", bus, false);
        // Five camera views sit under campos: chase, cab (inactive), door, passenger and orbit.
        var campos = Obj("campos", bus);
        At(Obj("ChaseView", campos), 0, 2, 0);
        At(Obj("CabView", campos, false), 0, 2, 2);
        At(Obj("DoorView", campos), 2, 1, 0);
        At(Obj("PassengerView", campos), 0, 2, -2);
        Obj("OrbitView", campos);
        // Backlights, indicators and seated passengers start hidden.
        Obj("backlights", bus, false);
        var signals = Obj("carsignals", bus, false);
        Obj("RightIndicator", signals, false);
        Obj("LeftIndicator", signals, false);
        Obj("Audio", bus);
        var seats = Obj("Passenger", bus);
        for (int k = 0; k < 3; k++) Obj("Seated" + k, seats, false);
        // The door, tagged door and set behind the bus at z -2.8, carries the Animator whose
        // "open" bool BusWorking sets.
        work.Door = At(Obj("Door", bus, true, "door"), 0, 0, -2.8f).AddComponent<Animator>();
        return bus;
    }

    static void Traffic()
    {
        // The traffic car is tagged trafic at x -10; its agent speed 5 appears in show.
        var car = At(Obj("TrafficCar", null, true, "trafic"), -10, 0, 0);
        car.AddComponent<Collider>();
        car.AddComponent<NavMeshAgent>().speed = 5;
        car.AddComponent<navMove>();
        car.AddComponent<checkSignals>();
        var tyres = Obj("Tyres", car);
        // Four tyres each turn while isRotate is true; show reports "not turning" for any that
        // stop.
        for (int k = 0; k < 4; k++) Obj("Tyre" + k, tyres).AddComponent<rotateTyres>();
        // TrafficCars gets the Tyres parent holding all four.
        car.AddComponent<TrafficCars>().Tyres = tyres;

        // The AI car is tagged AICar at x -20 and carries the standard car, AI, audio, waypoint
        // and self-righting components.
        var ai = At(Obj("AICar", null, true, "AICar"), -20, 0, 0);
        ai.AddComponent<Collider>();
        ai.AddComponent<Rigidbody>();
        ai.AddComponent<AudioSource>();
        ai.AddComponent<CarController>();
        ai.AddComponent<CarAIControl>();
        ai.AddComponent<CarAudio>();
        ai.AddComponent<WaypointProgressTracker>();
        ai.AddComponent<CarSelfRighting>();
        ai.AddComponent<TrafficControler>();

        // The signal stands at z 40 showing red, with yellow and green hidden.
        var signal = At(Obj("Signal"), 0, 0, 40);
        Obj("Red", signal);
        Obj("Yellow", signal, false);
        Obj("Green", signal, false);
        // The stop line is tagged sigstop, with radius 1.
        Obj("StopLine", signal, true, "sigstop").AddComponent<Collider>().radius = 1;
        // A barrier tagged over sits at x 20.
        At(Obj("Barrier", null, true, "over"), 20, 0, 0).AddComponent<Collider>();
    }
}
