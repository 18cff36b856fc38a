/*
 * Drives the level scene end to end through the Play helper: each test resets the game, enters a
 * level with StartLevel, sends named commands through Run, then checks scene objects, PlayerPrefs,
 * static flags and the captured console text. The static properties look objects up afresh on
 * every access, so Bus follows a vehicle switch and Cam reports the camera's current target. Shown
 * relies on GameObject.Find, which only finds active objects, so it serves as a visibility check.
 * Many tests call Drive first, because the objective and control dialogs come before the driving
 * controls.
 */
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Looked up by tag on each access, so after VehicleManager.NextVehicle it returns the newly
    /// active bus, named Bus1 in the switching test.
    /// </summary>
    static GameObject Bus => GameObject.FindGameObjectWithTag("Player");
    static VehicleStandardInput Input => Bus.GetComponent<VehicleStandardInput>();
    /// <summary>
    /// GameObject.Find returns null for a missing or inactive object, so this throws a
    /// NullReferenceException unless the named object is active.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static SmoothFollow1 Camera => Get<SmoothFollow1>("Main Camera");
    /// <summary>
    /// Name of the object the follow camera currently targets, such as ChaseView, DoorView,
    /// OrbitView or a passenger's name.
    /// </summary>
    static string Cam => Camera.target.gameObject.name;

    /// <summary>
    /// Dismisses the objective dialog and then picks a control scheme, ButtonControl unless another
    /// is given; the driving controls tested below appear only after both steps.
    /// </summary>
    void Drive(string control = "ButtonControl") => Run("GameControl.objectiveok", "GameControl." + control);

    void Park()
    {
        // Fires the stay trigger on all four corner markers; the parking tests show that fewer
        // than four never count as parked.
        Run("stay park1", "stay park2", "stay park3", "stay park4");
    }

    [Fact]
    public void LevelStartSetsUpTheBusFromTheSavedChoices()
    {
        // The choices are saved before StartLevel so the level reads them on load. Sounds 1
        // deactivates the bus Audio object. Transmission 2 selects manual gears, showing Gears and
        // hiding HandBrake. Shadows 1 sets the directional light's shadows to None.
        PlayerPrefs.SetInt("cash", 800);
        PlayerPrefs.SetInt("sounds", 1);
        PlayerPrefs.SetInt("transmission", 2);
        PlayerPrefs.SetInt("shadows", 1);
        StartLevel(2);
        Assert.True(Shown("Level2") && !Shown("Level1"));
        Assert.Equal("800", Get<Text>("Cash").text);
        Assert.Equal("ChaseView", Cam);
        Assert.Same(Bus, Get<bl_MiniMap>("MiniMap").m_Target);
        Assert.False(Bus.transform.Find("Audio").gameObject.activeSelf);
        Assert.True(Shown("Gears") && !Shown("HandBrake"));
        Assert.Equal(LightShadows.None, Get<Light>("Directional Light").shadows);
        // The race button works here without Drive, so input reaches the bus while the objective
        // dialog is still up.
        Run("GameControl.RaceButtonPressed");
        Assert.Equal(1f, Input.forwardInput);
    }

    [Fact]
    public void AutomaticTransmissionShowsTheHandBrakeAndHidesTheBanner()
    {
        StartLevel();
        // Shadows change after the level has loaded, and only RestartButtonClicked rereads them,
        // turning 0 into Soft shadows. The default transmission is automatic, so HandBrake
        // replaces Gears.
        PlayerPrefs.SetInt("shadows", 0);
        Run("GameControl.RestartButtonClicked");
        Assert.True(Shown("HandBrake") && !Shown("Gears"));
        Assert.Contains("[ad] AudienceNetwork banner shown", Printed);
        Assert.Equal(LightShadows.Soft, Get<Light>("Directional Light").shadows);
    }

    [Fact]
    public void FreeModeShowsPracticeTextAndGivesTwentyNineMinutes()
    {
        // Set before StartLevel because the level reads the flag on load; the Play constructor
        // sets it back to false for the next test.
        ModeSelection.FreeMoode = true;
        StartLevel(4);
        Assert.StartsWith("Practice your driving skills", Get<Text>("Text").text);
        Assert.False(Shown("Level4"));
        Drive();
        // Free mode gives 29 * 60 = 1740 seconds of fuel.
        Assert.Equal(29 * 60, Get<Slider>("TimeBar").maxValue);
        // Five seconds out of 1740 is under 0.3%, so the percentage is expected to read 99%.
        Run("wait 1", "GameControl.FuelWatchVideo", "wait 4");
        Assert.Equal("99%", Get<Text>("Percent").text);
    }

    [Theory]
    [InlineData("ButtonControl", "SteerButtons", "Brake")]
    [InlineData("SteeringControl", "SteeringWheel", "Brake")]
    [InlineData("TiltControl", "FakeBrake", "FakeBrake")]
    public void ObjectiveOkThenAControlChoiceShowsItAndStartsTheFuel(string choice, string shown, string brake)
    {
        StartLevel();
        // Objective OK swaps the objective dialog for the control dialog. Each theory row checks
        // that its choice shows its own steering and brake objects, with TiltControl using
        // FakeBrake for both, and that Constants.tiltcontrol is set only for tilt.
        Run("GameControl.objectiveok");
        Assert.True(Shown("ControlDialog") && !Shown("ObjectiveDialog"));
        Run("GameControl." + choice, "wait 1");
        Assert.False(Shown("ControlDialog"));
        Assert.True(Shown(shown) && Shown(brake));
        Assert.Equal(choice == "TiltControl", Constants.tiltcontrol);
        // One second after the choice the seconds text reads 119, so the countdown has started by
        // then.
        Assert.Equal("119", Get<Text>("Seconds").text);
    }

    [Fact]
    public void AutomaticDrivingRaceReverseAndBrake()
    {
        StartLevel();
        Drive();
        // In automatic mode the reverse button drives reverseInput directly. The brake sets
        // handbrakeInput and turns on the backlights.
        Run("GameControl.ReverseButtonPressed");
        Assert.Equal(1f, Input.reverseInput);
        Run("GameControl.ReverseButtonReleased", "GameControl.BreakButtonPressed");
        Assert.Equal(0f, Input.reverseInput);
        Assert.Equal(1f, Input.handbrakeInput);
        Assert.True(Shown("backlights"));
        // FastForward takes its factor as an argument and writes it to Time.timeScale.
        Run("GameControl.BreakButtonReleased", "GameControl.FastForward 2");
        Assert.False(Shown("backlights"));
        Assert.Equal(2f, Time.timeScale);
    }

    [Fact]
    public void ManualGearsPickForwardOrReverseAndReverseUsesTheHandbrake()
    {
        // In manual mode the race button follows the selected gear, so after DriveGearPress it
        // gives reverse input instead of forward. The reverse button then acts as a handbrake and
        // turns on the backlights.
        PlayerPrefs.SetInt("transmission", 2);
        StartLevel();
        Drive();
        Run("GameControl.RaceButtonPressed");
        Assert.Equal(1f, Input.forwardInput);
        Run("GameControl.RaceButtonReleased", "GameControl.DriveGearPress", "GameControl.RaceButtonPressed");
        Assert.Equal(1f, Input.reverseInput);
        Assert.Equal(0f, Input.forwardInput);
        Run("GameControl.RaceButtonReleased", "GameControl.ReverseButtonPressed");
        Assert.Equal(1f, Input.handbrakeInput);
        Assert.Equal(0f, Input.reverseInput);
        Assert.True(Shown("backlights"));
        // ReverseActivePress swaps the gear icons: GearReverse and GearDriveActive show, and
        // GearDrive hides.
        Run("GameControl.ReverseActivePress");
        Assert.True(Shown("GearReverse") && Shown("GearDriveActive") && !Shown("GearDrive"));
    }

    [Fact]
    public void SteeringEasesByATenthAFrameAndSnapsToZero()
    {
        StartLevel();
        Drive();
        // SteerBtn sets a target, and steerInput moves toward it by 0.1 per step. One step after
        // -1 it is -0.1, and a second later it has reached -1.
        Run("GameControl.SteerBtn -1");
        Assert.Equal(-0.1f, Input.steerInput, 3);
        Run("wait 1");
        Assert.True(Input.steerInput <= -1f);
        // Releasing starts the return at -0.9, and 0.27 s later it is -0.1. Within another 0.04 s
        // it is exactly 0 rather than a small leftover, which is the snap the test name refers to.
        Run("GameControl.SteerBtn 0");
        Assert.Equal(-0.9f, Input.steerInput, 3);
        Run("wait 0.27");
        Assert.Equal(-0.1f, Input.steerInput, 3);
        Run("wait 0.04");
        Assert.Equal(0f, Input.steerInput);
    }

    [Fact]
    public void IndicatorsBlinkWithSoundAndASecondPressTurnsThemOff()
    {
        StartLevel();
        Drive();
        // The left signal turns on its indicator and the blink sound. The lamp is off at 0.5 s and
        // on again by 0.9 s.
        Run("GameControl.leftSignal");
        Assert.True(Shown("LeftIndicator") && Shown("LeftIndicatorOn") && !Shown("RightIndicator"));
        Assert.True(Get<AudioSource>("IndicatorBlink").isPlaying);
        Run("wait 0.5");
        Assert.False(Shown("LeftIndicator"));
        Run("wait 0.4");
        Assert.True(Shown("LeftIndicator"));
        // A second press turns off both the lamp and its On marker. The hazard (ParkingSignal)
        // lights both sides, and choosing a side afterwards cancels it.
        Run("GameControl.leftSignal", "wait 1");
        Assert.False(Shown("LeftIndicator") || Shown("LeftIndicatorOn"));
        Run("GameControl.ParkingSignal");
        Assert.True(Shown("LeftIndicator") && Shown("RightIndicator") && Shown("HazardOn"));
        Run("GameControl.rightSignal");
        Assert.True(Shown("RightIndicatorOn") && !Shown("LeftIndicator") && !Shown("HazardOn"));
    }

    [Fact]
    public void HornRadioAndButtonFeedback()
    {
        StartLevel();
        Drive();
        // The button shrinks to 0.8 scale while the horn sounds and returns to 1 on release.
        Run("GameControl.HornBtnClick");
        Assert.True(Get<AudioSource>("Horn").isPlaying);
        Assert.Equal(0.8f, GameObject.Find("Button").transform.localScale.x);
        Run("GameControl.HornBtnOff");
        Assert.False(Get<AudioSource>("Horn").isPlaying);
        Assert.Equal(1f, GameObject.Find("Button").transform.localScale.x);
        // Each radio press moves to the next station clip.
        Run("GameControl.radiobtn");
        Assert.Equal("Radio station 1", Get<AudioSource>("Radio").clip.name);
        Run("GameControl.radiobtn");
        Assert.Equal("Radio station 2", Get<AudioSource>("Radio").clip.name);
    }

    [Fact]
    public void CameraSwitchCyclesTheViewsAndTheCabShowsTheHands()
    {
        StartLevel();
        Drive();
        // Starting from ChaseView, the cab view deactivates Main Camera and Character and shows
        // Hands. The next press restores the main camera on DoorView, two more reach OrbitView,
        // and one more returns to ChaseView.
        Run("CameraController.CamBtnClick");
        Assert.True(Shown("CabView") && Shown("Hands") && !Shown("Character") && !Shown("Main Camera"));
        Run("CameraController.CamBtnClick");
        Assert.True(Shown("Main Camera") && Shown("Character") && !Shown("CabView") && !Shown("Hands"));
        Assert.Equal("DoorView", Cam);
        Run("CameraController.CamBtnClick", "CameraController.CamBtnClick");
        Assert.Equal("OrbitView", Cam);
        Run("CameraController.CamBtnClick");
        Assert.Equal("ChaseView", Cam);
        // ReverseCam true turns ChaseView to face down -z, checked to three decimals.
        // CamPosForPassengers retargets the camera on the named passenger.
        Run("CameraController.ReverseCam true");
        Assert.Equal(-1f, GameObject.Find("ChaseView").transform.forward.z, 3);
        Run("CameraController.CamPosForPassengers Passenger0");
        Assert.Equal("Passenger0", Cam);
    }

    [Fact]
    public void PauseFreezesWithAnAdAndResumeRestartAndMenuGoOn()
    {
        StartLevel();
        Drive();
        // Escape pauses the game: time and audio volume drop to 0 and an AudienceNetwork
        // interstitial is printed.
        Run("key Escape");
        Assert.True(Shown("PauseDialog"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("[ad] AudienceNetwork interstitial shown", Printed);
        Run("GameControl.ResumeButtonClicked");
        Assert.False(Shown("PauseDialog"));
        Assert.Equal(1f, Time.timeScale);
        // Restarting from the pause dialog returns to the objective dialog, and timeScale must be
        // 1 again or the restarted level would stay frozen.
        Run("GameControl.PauseButtonClicked", "GameControl.RestartButtonClicked");
        Assert.True(Shown("ObjectiveDialog") && !Shown("PauseDialog"));
        Assert.Equal(1f, Time.timeScale);
        // Build index 0 is the scene the menu tests reload with "load 0".
        Run("GameControl.MainMenuClicked");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void AfterALevelEndsEscapePausesAgainOnceRestarted()
    {
        StartLevel();
        // "hit over" fails the level. Escape is then ignored until a restart.
        Run("hit over", "wait 0.1");
        Assert.True(Shown("LevelFailDialog"));
        Run("key Escape");
        Assert.False(Shown("PauseDialog"));
        Run("GameControl.RestartButtonClicked", "key Escape");
        Assert.True(Shown("PauseDialog"));
    }

    /// <summary>
    /// Starts level 1 and shortens levelsMin[0] before Drive starts the countdown, to one minute by
    /// default, then waits 51.1 s. That leaves about 8.9 s of a 60 s bar, which the tests expect
    /// shown as 15%.
    /// </summary>
    void FuelDownTo15(float minutes = 1)
    {
        StartLevel();
        Get<TimeerScript>("Timer").levelsMin[0] = minutes;
        Drive();
        Run("wait 51.1");
    }

    [Fact]
    public void FuelAtFifteenPercentAsksForAVideoAndFreezes()
    {
        FuelDownTo15();
        // At 15% the text turns red, and the fuel dialog stops time.
        Assert.Equal("15%", Get<Text>("Percent").text);
        Assert.Equal(Color.red, Get<Text>("Percent").color);
        Assert.True(Shown("FuelDialog"));
        Assert.Equal(0f, Time.timeScale);
        // Declining lets time run again; 1.05 s later the seconds text reads 8.
        Run("GameControl.FuelDialogeNo", "wait 1.05");
        Assert.False(Shown("FuelDialog"));
        Assert.Equal("8", Get<Text>("Seconds").text);
    }

    [Fact]
    public void FuelWithNoVideoGoesOnAndRunsOutToAFail()
    {
        StartLevel();
        // After NoVideo, the 15% point passes with no dialog and time keeps running. 51.1 + 10.1 =
        // 61.2 s exceeds the 60 s bar, so the level fails and Constants.LevelOver is set.
        NoVideo();
        Get<TimeerScript>("Timer").levelsMin[0] = 1;
        Drive();
        Run("wait 51.1");
        Assert.False(Shown("FuelDialog"));
        Assert.Equal(1f, Time.timeScale);
        Run("wait 10.1");
        Assert.True(Shown("LevelFailDialog"));
        Assert.True(Constants.LevelOver);
    }

    [Fact]
    public void WatchingTheFuelVideoRefillsTheBarToFull()
    {
        FuelDownTo15();
        // The rewarded video refills the bar to its 60 s maximum, shows "100 %" with a space and
        // sets the FuelBar animator's close flag. The bar then drains again, reaching 58 two
        // seconds later, compared at zero decimals.
        Run("GameControl.FuelWatchVideo", "wait 4");
        Assert.Contains("[ad] AppLovin rewarded video shown", Printed);
        Assert.Equal(60f, Get<Slider>("TimeBar").value);
        Assert.Equal("100 %", Get<Text>("Percent").text);
        Assert.True(Get<Animator>("FuelBar").GetBool("close"));
        Run("wait 2");
        Assert.Equal(58f, Get<Slider>("TimeBar").value, 0);
    }

    [Fact]
    public void FewerThanFourCornersNeverFillTheBarAndLeavingOneResetsIt()
    {
        StartLevel();
        Drive();
        // Three corners held for a second leave the bar empty. The fourth corner fills it, but
        // leaving park2 after 0.2 s resets the fill to 0, it stays 0, and the level does not
        // complete.
        Run("stay park1", "stay park2", "stay park3", "wait 1");
        Assert.Equal(0f, Get<Image>("ParkingBar").fillAmount);
        Run("stay park4", "wait 0.2", "exit park2");
        Assert.Equal(0f, Get<Image>("ParkingBar").fillAmount);
        Run("wait 1");
        Assert.Equal(0f, Get<Image>("ParkingBar").fillAmount);
        Assert.False(Shown("LevelCompleteDialog"));
    }

    [Fact]
    public void ParkingWithEveryPassengerAboardCompletesTheLevelWithTheOrbitCamera()
    {
        StartLevel();
        Drive();
        // Within 0.8 s of parking with every passenger aboard, the camera switches to OrbitView, a
        // seated passenger appears and the driving controls hide. The complete dialog follows 1.5
        // s later.
        Park();
        Run("wait 0.8");
        Assert.Equal("OrbitView", Cam);
        Assert.True(Shown("Seated0") && !Shown("VehicleControls"));
        Run("wait 1.5");
        Assert.True(Shown("LevelCompleteDialog"));
    }

    [Fact]
    public void AStopBoardsItsPassengersForCashBeforeTheFinalStop()
    {
        StartLevel();
        Drive();
        // Three passengers wait at this stop. Passenger2's characterMovement is off 2 s after
        // parking, and by 14 s all three are loaded and 3000 cash is saved and shown.
        LevelManager.passenger = 3;
        Run("VehicleManager.NextVehicle");
        Park();
        Run("wait 0.8");
        Assert.True(checkparking.parksucces);
        Assert.False(Shown("VehicleControls"));
        Run("wait 1.2");
        Assert.False(Get<characterMovement>("Passenger2").enabled);
        Run("wait 12");
        Assert.Equal(3, checkparking.passengerloadcount);
        Assert.Equal(3000, PlayerPrefs.GetInt("cash"));
        Assert.Equal("3000", Get<Text>("Cash").text);
        // Only after loading does the final stop, lastparking, become active and the controls
        // return; parking there completes the level.
        Assert.True(LevelManager.lastparking.activeSelf);
        Assert.True(Shown("VehicleControls"));
        Assert.False(Shown("LevelCompleteDialog"));
        Park();
        Run("wait 2.5");
        Assert.True(Shown("LevelCompleteDialog"));
    }

    [Fact]
    public void LevelCompleteGivesCashUnlocksTheNextLevelAndFreezes()
    {
        StartLevel(4);
        // Completing level 4 saves 3000 cash, sets levelno to 5, unlocks level 5, stops time and
        // shows a Unity ad. The rate-us dialog appears only on the next completion, after
        // NextLevelButtonClicked has loaded Level5.
        Run("GameCompleteScript.LevelComplete");
        Assert.Equal(3000, PlayerPrefs.GetInt("cash"));
        Assert.Equal(5, PlayerPrefs.GetInt("levelno"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlocklevelno5"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("[ad] UnityAds video shown", Printed);
        Assert.False(Shown("RateUsDialog"));
        Run("GameControl.NextLevelButtonClicked", "GameCompleteScript.LevelComplete");
        Assert.True(Shown("RateUsDialog") && Shown("Level5"));
        // LevelCompleteRestart replays the current level, Level5.
        Run("GameControl.LevelCompleteRestart");
        Assert.True(Shown("Level5"));
    }

    [Fact]
    public void CompletingLevelFifteenGoesBackToLevelOne()
    {
        // Completing level 15 sets levelno back to 1, while a restart still replays Level15.
        StartLevel(15);
        Run("GameCompleteScript.LevelComplete");
        Assert.Equal(1, PlayerPrefs.GetInt("levelno"));
        Run("GameControl.LevelCompleteRestart");
        Assert.True(Shown("Level15"));
    }

    [Fact]
    public void AfterAFailCompleteDoesNothing()
    {
        StartLevel();
        // Once the fail dialog is up, a later LevelComplete changes neither the dialogs nor the
        // cash.
        Run("hit over", "wait 1.3", "GameCompleteScript.LevelComplete");
        Assert.True(Shown("LevelFailDialog") && !Shown("LevelCompleteDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("cash"));
    }

    [Fact]
    public void RateUsAndOtherLinks()
    {
        StartLevel();
        // The dialog is switched on through transform.Find, which reaches inactive children,
        // unlike GameObject.Find.
        GameObject.Find("Canvas").transform.Find("RateUsDialog").gameObject.SetActive(true);
        Run("GameControl.RateUs_NotNow");
        Assert.False(Shown("RateUsDialog"));
        Run("GameControl.RateUs_IlikeIt", "GameControl.feedBack", "GameControl.OpenOtherUrl https://store.example/other");
        Assert.Equal(-1, PlayerPrefs.GetInt("rateuscounter"));
        Assert.Equal(2, Printed.Split("[url] https://store.example/rate").Length - 1);
        Assert.Contains("[url] https://store.example/other", Printed);
        Run("GameCompleteScript.LevelComplete", "GameControl.NextLevelButtonClicked", "GameCompleteScript.LevelComplete");
        Assert.False(Shown("RateUsDialog"));
    }

    [Fact]
    public void BusDoorOpensAndClosesWithTheDoorView()
    {
        StartLevel();
        Drive();
        // The first BusDoor press opens the door, switches to DoorView and swaps DoorButton for
        // SpeedUpPassengers; the second press closes the door.
        Run("GameControl.BusDoor");
        Assert.True(Get<Animator>("Door").GetBool("open"));
        Assert.Equal("DoorView", Cam);
        Assert.True(Shown("SpeedUpPassengers") && !Shown("DoorButton"));
        Run("GameControl.BusDoor");
        Assert.False(Get<Animator>("Door").GetBool("open"));
    }

    [Fact]
    public void WaypointCarStopsWhileTheBusIsInItsTriggerAndGetsItsSpeedBack()
    {
        StartLevel();
        var car = GameObject.Find("TrafficCar");
        // While the bus is in the trafic trigger, the waypoint car keeps its z position, its
        // NavMeshAgent speed is 0 and its tyres stop.
        Run("enter trafic");
        var z = car.transform.position.z;
        Run("wait 1");
        Assert.Equal(z, car.transform.position.z);
        Assert.Equal(0f, car.GetComponent<NavMeshAgent>().speed);
        Assert.False(Get<rotateTyres>("Tyre0").isRotate);
        // Leaving restores speed 5, and the car covers more than 4 units in the next second.
        Run("exit trafic", "wait 1");
        Assert.Equal(5f, car.GetComponent<NavMeshAgent>().speed);
        Assert.True(car.transform.position.z > z + 4);
        Assert.True(Get<rotateTyres>("Tyre0").isRotate);
    }

    [Fact]
    public void StandardCarIsFrozenUntilTheBusEntersEvenInItsFirstTwoSeconds()
    {
        StartLevel();
        var car = GameObject.Find("AICar");
        // Entering straight after the start must print no exception and leaves the car controller
        // and audio enabled. After leaving and waiting 2 s the car is kinematic with its AI and
        // audio off, and entering again releases it.
        Run("enter AICar");
        Assert.DoesNotContain("Exception", Printed);
        Assert.True(car.GetComponent<CarController>().enabled && car.GetComponent<AudioSource>().enabled);
        Run("exit AICar", "wait 2");
        Assert.True(car.GetComponent<Rigidbody>().isKinematic);
        Assert.False(car.GetComponent<CarAIControl>().enabled || car.GetComponent<AudioSource>().enabled);
        Run("enter AICar");
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void SignalsHoldACarAtRedAndTellTheBusWhatIsAhead()
    {
        StartLevel();
        // Both messages are printed as soon as the level starts.
        Assert.Contains("stop now", Printed);
        Assert.Contains("ruk jao", Printed);
        // CheckSig on the Signal object sets StopAtSignal while Red is active; deactivating Red
        // clears it within 0.6 s.
        Run("checkSignals.CheckSig Signal", "wait 1");
        Assert.True(checkSignals.StopAtSignal);
        GameObject.Find("Red").SetActive(false);
        Run("wait 0.6");
        Assert.False(checkSignals.StopAtSignal);
    }

    [Fact]
    public void VehicleManagerSwitchesStopsAndSilencesTheBus()
    {
        StartLevel();
        // NextVehicle makes Bus1 the Player-tagged bus and hides Bus0. StopVehicle true makes its
        // Rigidbody kinematic.
        Run("VehicleManager.NextVehicle");
        Assert.Equal("Bus1", Bus.name);
        Assert.False(Shown("Bus0"));
        Run("VehicleManager.StopVehicle true");
        Assert.True(Bus.GetComponent<Rigidbody>().isKinematic);
        // SetParking 1 stores the total and activates lastparking. Failing with "hit over" then
        // disables the bus audio and its Audio object.
        Run("LevelManager.SetParking 1");
        Assert.Equal(1, LevelManager.TotalsParking);
        Assert.True(LevelManager.lastparking.activeSelf);
        Run("hit over");
        Assert.False(Bus.GetComponent<VehicleAudio>().enabled || Shown("Audio"));
    }
}
