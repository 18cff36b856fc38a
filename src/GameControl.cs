/*
 * Drives the in-level HUD. Button handlers write throttle, reverse, handbrake and steering values
 * into the VehicleStandardInput of the vehicle passed to setDefaultControls. Pause, restart, menu
 * and level-end buttons manage Time.timeScale, AudioListener volume and scene reloads. The saved
 * transmission pref picks the controls: 1 shows a handbrake button, and other values show a
 * drive/reverse gear panel whose visible button decides the throttle direction. Steering buttons
 * only set a target axis, which Update ramps toward each frame. Turn signals share one
 * self-restarting blink coroutine, and a static instance plus two static bus-door events let other
 * components reach this class.
 */
using System;
using System.Collections;
using DG.Tweening;
using EVP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameControl : MonoBehaviour
{
    VehicleStandardInput            vehiclecontrols;
    public GameObject               originalBreak;
    public GameObject               fakeBreak;
    public GameObject               gearDrive;
    public GameObject               gearReverse;
    public GameObject               gearDriveActive;
    public GameObject               gearReverseActive;
    public GameObject               HandBreak;
    public GameObject               speedoNeedle;
    public GameObject                controldialoge;
    public GameObject                steercontrols;
    public GameObject                steerWheelUI;
    int                             gearNo;
    public SoundManager             sound;
    public GameObject               backlights;
    public GameObject               carsignals;
    public GameObject               pauseDialoge;
    public GameObject               ObjectiveDialoge;
    public GameObject               leftSignalActiveBtn;
    public GameObject               rightSignalActiveBtn;
    public GameObject               parkingSignalActiveBtn;
    /// <summary>
    /// Raised by BusDoor: door receives the new open state, and BusDoorEvent always receives true.
    /// </summary>
    public static Action<bool>      door;
    public static Action<bool>      BusDoorEvent;
    /// <summary>
    /// True while a turn or hazard signal is blinking. ResetSignalLights uses it together with
    /// activeSignalBtn to decide whether a press starts or stops blinking.
    /// </summary>
    bool                            isactive;
    GameObject                      activeSignalBtn;
    /// <summary>
    /// Assigned in OnEnable so other scripts can reach the live instance.
    /// </summary>
    public static GameControl       gameController;
    public GameObject               vehicleUiControls;
    public GameObject               fuelDialoge;
    public TimeerScript             timersScript;
    public GameObject               fuelbar;
    bool                            isGamePause = false;
    public GameObject               SpeedUppassengers;
    public Light                    directionalLight;

    public GameObject               rateUsDialoge;
    /// <summary>
    /// Steering target set by SteerBtn (1, -1 or 0); Update moves steerInput toward it.
    /// </summary>
    float axisValue;

    // Start is called before the first frame update
    void Start()
    {
        Constants.LevelOver = false;
        // Transmission 1 (automatic) uses a handbrake button and hides the gear panel, found as
        // the parent of gearDrive. Any other value shows the gear panel and hides the handbrake.
        if (PlayerPrefs.GetInt("transmission") == 1)
        {
            HandBreak.SetActive(true);
            gearDrive.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            HandBreak.SetActive(false);
            gearDrive.transform.parent.gameObject.SetActive(true);
        }
        // A shadows pref of 1 turns the sun's shadows off here; GameSettings picks the lower
        // quality level for the same value.
        if (PlayerPrefs.GetInt("shadows")==1)
        {
            directionalLight.shadows=LightShadows.None;
        }
        AudioListener.volume = 1f;
        AdsManager.instance.HideBanner();
    }


    float time;
    bool  isButtonSteer;
   bool steerLeftBtnPress;
    bool steerRightBtnPress;
    private void Update()
    {
        // Escape opens the pause dialog only mid-level and only when the game is not already
        // paused. Passing null works because PauseButtonClicked never reads its argument.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!Constants.LevelOver && !isGamePause)
            {
                PauseButtonClicked(null);
            }            
        }


            // Moves steering by 0.1 per frame toward axisValue, so reaching full lock from 0 takes
            // about ten frames. With a target of 0 it eases back and snaps to 0 once within 0.15,
            // for example 0.3 → 0.2 → 0.1 → 0. vehiclecontrols is read every frame, so
            // setDefaultControls must run before the first Update.
            if (axisValue==1 && vehiclecontrols.steerInput< axisValue)
            {
                          
                vehiclecontrols.steerInput+=0.1f;
           }
           else if (axisValue==-1 && vehiclecontrols.steerInput> axisValue)
           {
                          
                vehiclecontrols.steerInput-=.1f;
           }

              else if (axisValue==0 && vehiclecontrols.steerInput>0)
           {
               Debug.Log(vehiclecontrols.steerInput);
               if(vehiclecontrols.steerInput<0.15f)
               {
                  vehiclecontrols.steerInput=0; 
               }
               else
               {
                 vehiclecontrols.steerInput-=.1f;
               }
           }
           else if (axisValue==0 && vehiclecontrols.steerInput<0) 
           {
                          Debug.Log(vehiclecontrols.steerInput);
               if(vehiclecontrols.steerInput>-0.15f)
               {
                   vehiclecontrols.steerInput=0;
               }
               else
               {
                  vehiclecontrols.steerInput+=.1f; 
               }
              
           }


    }

    private void OnEnable()
    {
        gameController=this;
    }
    private void OnDisable()
    {
        Destroy(gameController);      
    }

    public void setDefaultControls(GameObject obj)
    {
        // Binds the HUD to a vehicle: its input component plus its children named "backlights" and
        // "carsignals". If either child is missing, Find returns null and reading .gameObject from
        // it throws.
        vehiclecontrols         =obj.GetComponent<VehicleStandardInput>();
        backlights              =obj.transform.Find("backlights").gameObject;
        carsignals              =obj.transform.Find("carsignals").gameObject;
    }
    public void VehicleControlsActive(bool isActive)
    {
        vehicleUiControls.SetActive(isActive);
    }
    /// <summary>
    /// The four gear handlers only swap which gear buttons are visible. RaceButtonPressed later
    /// reads gearDrive.activeSelf and gearReverse.activeSelf to choose a direction, so these
    /// visibilities hold the gear state.
    /// </summary>
    public void DriveGearPress(GameObject obj)
    {
        gearDrive.SetActive(false);
        gearReverse.SetActive(true);
    }
    public void DriveGearActivePress(GameObject obj)
    {
        gearDrive.SetActive(true);
        gearDriveActive.SetActive(false);
        gearReverseActive.SetActive(true);
        gearReverse.SetActive(false);
    }
    public void ReverseGearPress(GameObject obj)
    {
        gearReverse.SetActive(false);
        gearDrive.SetActive(true);
    }
    public void ReverseActivePress(GameObject obj)
    {
        gearReverse.SetActive(true);
        gearReverseActive.SetActive(false);
        gearDriveActive.SetActive(true);
        gearDrive.SetActive(false);
    }

    public void ButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1f,1f,1f);
    }
    public void RaceButtonPressed()
    {
        // With manual gears, a visible drive button means forward and a visible reverse button
        // means reverse; if neither is visible, no input is applied. Automatic always drives
        // forward.
        if (PlayerPrefs.GetInt("transmission") == 2)
       {
            if(gearDrive.activeSelf)
            {
                vehiclecontrols.forwardInput=1f;
            }
            else if(gearReverse.activeSelf)
            {
                vehiclecontrols.forwardInput=0f;
                vehiclecontrols.reverseInput=1f;
            }
        }
        else
        {
            vehiclecontrols.forwardInput=1f;
        }
    }
    public void RaceButtonReleased()
    {
        // Both directions are cleared so that releasing the throttle also ends reverse, whichever
        // button set it.
        vehiclecontrols.forwardInput=0f;
        vehiclecontrols.reverseInput=0f;
    }
    public void ReverseButtonPressed()
    {
        // In manual mode this pedal acts as a brake: it applies the handbrake and lights the
        // backlights. In automatic mode it drives backwards.
        if (PlayerPrefs.GetInt("transmission") == 2)
        {
            vehiclecontrols.handbrakeInput=1f;
            if(backlights!=null)
                backlights.SetActive(true);
        }
        else
        {
            vehiclecontrols.forwardInput=0f;
            vehiclecontrols.reverseInput=1f;
        }
    }
    public void ReverseButtonReleased()
    {
        if (PlayerPrefs.GetInt("transmission") == 2)
        {
            vehiclecontrols.handbrakeInput=0f;
            if(backlights!=null)
                backlights.SetActive(false);
        }
        else
        {
            vehiclecontrols.forwardInput=0f;
            vehiclecontrols.reverseInput=0f;
        }
    }
    public void BreakButtonPressed()
    {
         vehiclecontrols.handbrakeInput=1f;
        if(backlights!=null)
        {
            backlights.SetActive(true);
        }
    }
    public void BreakButtonReleased()
    {  
        vehiclecontrols.handbrakeInput=0f;
        if(backlights!=null)
        {
            backlights.SetActive(false);
        }
    }

    public void SteerBtn(float value)
    {
        // The steering UI passes -1, 0 or 1 here; only Update acts on the value.
        axisValue=value;
    }
    public void NosButtonPressed()
    {
    }
    public void NosButtonReleased()
    {
    }

    public void LeftButtonPressed(GameObject obj)
    {
        // The 0.8 scale is press feedback, which the matching release handler undoes.
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        steerLeftBtnPress=true;
           isButtonSteer=true;
    }
    public void LeftButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        steerLeftBtnPress=false;
         isButtonSteer=false;
    }
    public void RightButtonPressed(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        
        steerRightBtnPress=true;
          isButtonSteer=true;
    }
    public void RightButtonReleased(GameObject obj)
    {
 obj.transform.localScale = new Vector3(1f, 1f, 1f);        
        steerRightBtnPress=false;
        isButtonSteer=false;
    }
    public void CameraSwitchPressed(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    }
    public void CameraSwitchReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
    }
    public void PauseButtonClicked(GameObject obj)
    {
        // isGamePause blocks a second pause from Escape. It also stops the control-choice handlers
        // from starting the timer while the game is paused.
        isGamePause = true;
        sound.ButtonClickSound();
        Time.timeScale=0f;
        pauseDialoge.SetActive(true);
        AudioListener.volume = 0f;
        AdsManager.instance.ShowInterstitial_FB();
    }
    public void ResumeButtonClicked(GameObject obj)
    {
        isGamePause = false;
        sound.ButtonClickSound();
        Time.timeScale=1f;
        pauseDialoge.SetActive(false);
        AudioListener.volume = 1f;
    }
    public void RestartButtonClicked(GameObject obj)
    {
        sound.ButtonClickSound();
        Time.timeScale=1f;
        AudioListener.volume = 1f;
        // Reloads the current scene at full speed and volume. levelno is left unchanged, so the
        // same level starts again.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void LevelCompleteRestart(GameObject obj)
    {
        sound.ButtonClickSound();
        Time.timeScale=1f;
        AudioListener.volume = 1f;
        // Completing level 15 saved level 1, so its replay goes back to 15.
        PlayerPrefs.SetInt("levelno",PlayerPrefs.GetInt("levelno")==1 ? 15 : PlayerPrefs.GetInt("levelno")-1);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void MainMenuClicked(GameObject obj)
    {
        sound.ButtonClickSound();
        Time.timeScale=1f;
        // Scene 0 is the first scene in the build list.
        SceneManager.LoadScene(0);
        AudioListener.volume = 1f; 
    }
    public void NextLevelButtonClicked(GameObject obj)
    {
        sound.ButtonClickSound();
        Time.timeScale=1f;
        // Reloads the same scene. LevelComplete has already advanced levelno, so LevelManager
        // opens the next level, and this class's Start restores the volume on load.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void objectiveok()
    {
        sound.ButtonClickSound();
        ObjectiveDialoge.SetActive(false);
        controldialoge.SetActive(true);

    }
    public void TiltControl()
    {
        // Each of the three control choices sets the Constants mode flags, hides the control
        // dialog, shows the matching steering UI and starts the timer unless the game is paused.
        // Tilt mode shows fakeBreak instead of originalBreak.
        Constants.starttime     =true;
        Constants.tiltcontrol   =true;
        Constants.steercontrol  =false;
        controldialoge.SetActive(false);
        steercontrols.SetActive(false);
        steerWheelUI.SetActive(false);
        fakeBreak.SetActive(true);
        originalBreak.SetActive(false);
        if (!isGamePause)
        {
            timersScript.settime();
        }
    }
    public void SteeringControl()
    {
        Constants.starttime     =true;
        Constants.tiltcontrol   =false;
        Constants.steercontrol  =true;   
        controldialoge.SetActive(false);
        steercontrols.SetActive(false);
        steerWheelUI.SetActive(true);
        fakeBreak.SetActive(false);
        originalBreak.SetActive(true);
        if (!isGamePause)
        {
            timersScript.settime();
        }
    }
    public void ButtonControl()
    {
        Constants.starttime=true;
        Constants.tiltcontrol=false;
        Constants.steercontrol=false;
        controldialoge.SetActive(false);
        steercontrols.SetActive(true);
        steerWheelUI.SetActive(false);
        originalBreak.SetActive(true);
        fakeBreak.SetActive(false);
        if (!isGamePause)
        {
            timersScript.settime();
        }
    }

    public void HornBtnClick(GameObject obj)
    {
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        sound.HornSound();
    }
    public void HornBtnOff(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        sound.HornSoundoff();
    }
    public void radiobtn()
    {
        sound.ButtonClickSound();
        sound.RadioSounds();
    }


    public void leftSignal(GameObject btn)
    {
        // ResetSignalLights must run first: it stops the previous blink and uses isactive to
        // decide whether this press starts a new one. Left blinks child 1 of carsignals and right
        // blinks child 0.
        ResetSignalLights(leftSignalActiveBtn);
        if (isactive)
        {
            carsignals.SetActive(true);
            StartCoroutine(Signalactivated(carsignals.transform.GetChild(1).gameObject, leftSignalActiveBtn));
        }
        
    }
    public void rightSignal(GameObject btn)
    {
        ResetSignalLights(rightSignalActiveBtn);
        if (isactive)
        {
            carsignals.SetActive(true);
            StartCoroutine(Signalactivated(carsignals.transform.GetChild(0).gameObject, rightSignalActiveBtn));
        }
        
    }
    public void ParkingSignal(GameObject btn)
    {
        ResetSignalLights(parkingSignalActiveBtn);
        if (isactive)
        {
            // Hazard mode lights both children and then hides their parent, so Signalactivated
            // blinks both at once by toggling carsignals itself.
            carsignals.transform.GetChild(0).gameObject.SetActive(true);
            carsignals.transform.GetChild(1).gameObject.SetActive(true);
            carsignals.SetActive(false);
            StartCoroutine(Signalactivated(carsignals.gameObject, parkingSignalActiveBtn));
        }
    }
    void ResetSignalLights(GameObject signalbtn)
    {
        // StopAllCoroutines ends any running blink chain, along with every other coroutine on this
        // component.
        StopAllCoroutines();
        // A second press of the same signal turns it off; another signal takes its place.
        isactive=!isactive || activeSignalBtn!=signalbtn;
        activeSignalBtn=signalbtn;
        carsignals.transform.GetChild(0).gameObject.SetActive(false);
        carsignals.transform.GetChild(1).gameObject.SetActive(false);
        leftSignalActiveBtn.SetActive(false);
        rightSignalActiveBtn.SetActive(false);
        parkingSignalActiveBtn.SetActive(false);
    }
    IEnumerator Signalactivated(GameObject signalLight,GameObject signalbtn)
    {
        // One blink is 0.3 s on and 0.5 s off, and then a new coroutine repeats it, giving an 0.8
        // s cycle until ResetSignalLights stops it. The waits use scaled time, so blinking halts
        // while paused.
        signalLight.SetActive(true);
          signalbtn.SetActive(true);
               sound.signalBlinkSounds();
        yield return new WaitForSeconds(0.3f);
        signalLight.SetActive(false);
        signalbtn.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Signalactivated(signalLight,signalbtn));
    }
    public GameObject busdoorbtn;
    bool doorOpen;
    public void BusDoor()
    {
        // Both static events need a subscriber before this runs, because invoking a null Action
        // throws. The door button hides itself after the press.
        doorOpen=!doorOpen;
        door(doorOpen);
        BusDoorEvent(true);
        busdoorbtn.SetActive(false);
        SpeedUppassengers.SetActive(true);
    }
    public void feedBack(GameObject obj)
    {
        obj.transform.localScale=new Vector3(0.8f,0.8f,0.8f);
        sound.ButtonClickSound();
        AdsManager.instance.RateUs();
    }


    public void FuelDialogeNo()
    {
        sound.ButtonClickSound();
        Time.timeScale=1f;
        fuelDialoge.SetActive(false);
        timersScript.StartTimeAgain();
    }
    public void FuelWatchVideo()
    {
        // The time scale is restored before Invoke because the 0.5 s delay runs on scaled time.
        // The fuel reward comes from this Invoke. If no video is available, the timer simply
        // resumes.
        fuelDialoge.SetActive(false);
        Time.timeScale=1f;
        if (AdsManager.instance.CheckRewardedVideoIsAvailable())
        {
            Invoke("GetFuelReward", 0.5f);
            AdsManager.instance.ShowRewardedVideo();
        }
        else
        {
            timersScript.StartTimeAgain();
        }
    }
    public void GetFuelReward()
    {
        // FuelWatchVideo reaches this through a delayed Invoke, so it repeats the dialog hide and
        // time-scale restore and can work on its own. It then reopens the fuel bar through its
        // Animator flags and refills through ResetTime.
        fuelDialoge.SetActive(false);
        Time.timeScale=1f;
        fuelbar.GetComponent<Animator>().SetBool("close",false);
        fuelbar.GetComponent<Animator>().SetBool("open",true);
        timersScript.ResetTime();
    }
    public void FastForward(float speed)
    {
        // Any value goes straight to Time.timeScale: 2 doubles game speed and 0 freezes it.
        Time.timeScale = speed;
    }

    public void RateUs_IlikeIt()
    {
        sound.ButtonClickSound();
        rateUsDialoge.SetActive(false);
        AdsManager.instance.RateUs();
        // GameCompleteScript treats -1 as "never prompt again".
        PlayerPrefs.SetInt("rateuscounter", -1);
    }
    public void RateUs_NotNow()
    {
        sound.ButtonClickSound();
        rateUsDialoge.SetActive(false);
    }


    public void OpenOtherUrl(string url)
    {
        sound.ButtonClickSound();
        Application.OpenURL(url);
    }
}
