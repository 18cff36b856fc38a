/*
 * Counts down a level's time as a fuel gauge. settime loads the minutes and starts TimeRun, which
 * removes one second and one slider step each second while Constants.starttime is true, and calls
 * gamecond.LevelFail at zero. At 15 percent it warns once and may pause play to offer a rewarded
 * video. ResetTime refills the slider through FuelBarFill, which after the close animation calls
 * StartFuelAgain to unfreeze the vehicle and resume TimeRun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TimeerScript : MonoBehaviour
{
    /// <summary>
    /// min is the level length in minutes; sec is the remaining countdown in seconds, starting at
    /// min * 60.
    /// </summary>
    public float min, sec;
    public GameObject time;
    public GameCompleteScript gamecond;
    public GameObject controls;
    public float[] levelsMin;
    public Slider timebar;
    public Text percentgText;
    int fuelPercentage;
    bool fuelOnceDone;
    public GameObject FuelShortDialoge;
    public Text seconds;
	void Start () {
      
	}
	public void settime()
    {
        
            if (ModeSelection.FreeMoode == false)
                min = levelsMin[LevelManager.LevelNumber - 1];
       
            else
                min = 29f;
        
        // Example: levelsMin[0] = 3 on level 1 gives sec = 180, and the slider gets 180 steps of
        // one second each.
        sec = min * 60;
        timebar.maxValue = sec;
        timebar.value = sec;
        StartCoroutine(TimeRun());
    }
    /// <summary>
    /// Continues from the current sec and slider value by adding a TimeRun coroutine, so any
    /// earlier one should already be stopped.
    /// </summary>
    public void StartTimeAgain()
    {
        StartCoroutine(TimeRun());  
    }
    public void ResetTime()
    {
        // Stops TimeRun first so it cannot lower the slider while FuelBarFill raises it.
        StopAllCoroutines();
        if (ModeSelection.FreeMoode == false)
            min = levelsMin[LevelManager.LevelNumber - 1];
        else
            min = 29f;
        sec = min * 60;
        percentgText.color = Color.green;
        StartCoroutine(FuelBarFill());
    }
    IEnumerator FuelBarFill()
    {
        // A zero wait resumes on the next frame, so the bar rises one step per frame, and each
        // step starts a fresh coroutine.
        yield return new WaitForSeconds(0f);
        if(timebar.value != timebar.maxValue)
        {
            timebar.value += 1;
            fuelPercentage = (int)((timebar.value / (min * 60))*100);
            percentgText.text = fuelPercentage + " %";
            StartCoroutine(FuelBarFill());
        }
        else
        {
            StopAllCoroutines();
            timebar.transform.parent.GetComponent<Animator>().SetBool("open", false);
            timebar.transform.parent.GetComponent<Animator>().SetBool("close", true);
            // The delay is the length of the animator's current layer-0 state at the moment of the
            // call.
            Invoke("StartFuelAgain", timebar.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length);
        }
    }
    void StartFuelAgain()
    {
        VehicleManager.vehicleManager.StopVehicle(false);
        StartCoroutine(TimeRun());
    }
    IEnumerator TimeRun()
    {
        while (true)
        {
            // WaitForSeconds uses scaled time, so while Time.timeScale is 0 the loop does not
            // advance.
            yield return new WaitForSeconds(1f);
            if (sec > 0)
            {
                if (Constants.starttime == true)
                {
                    sec -= 1;
                    seconds.text = sec.ToString();
                    timebar.value -= 1;
                    fuelPercentage = (int)((timebar.value / (min * 60)) * 100);
                    percentgText.text = fuelPercentage + "%";
                    // The percentage is truncated to int, so with sec starting at 180 the warning
                    // fires when the slider reaches 28 (28/180 is 15.5%). fuelOnceDone keeps it
                    // from repeating.
                    if(fuelPercentage == 15 && !fuelOnceDone)
                    {
                        fuelOnceDone = true;
                        percentgText.color = Color.red;
                        if(AdsManager.instance.CheckRewardedVideoIsAvailable())
                        {
                            FuelShortDialoge.SetActive(true);
                            // Freezing time and stopping all coroutines halts the countdown until
                            // another call starts TimeRun.
                            Time.timeScale = 0;
                            StopAllCoroutines();
                        }
                        
                    }
                }
               
            }
            else
            {
                // The fuel is out: the level fails once and the countdown ends.
                gamecond.LevelFail();
                yield break;
            }
        }

    }


}
