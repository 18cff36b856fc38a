/*
 * Ends a level in one of three ways: completion, failure or time-up. Whichever is called first
 * wins, because all three check and then set the shared done flag, so later calls do nothing. Each
 * one shows its dialog, sets Constants.LevelOver, silences audio, asks AdsManager for an ad and
 * freezes the game with Time.timeScale = 0. GameControl's buttons later restore time and volume.
 * Completion also pays 3000 cash and moves the saved level forward.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameCompleteScript : MonoBehaviour
{
    public GameObject                   LevelCompDialog;
    public GameObject                   LevelFailDialog;
    public GameObject                   TimeUpDialog;
    public GameObject                   RateUsDialoge;
    bool                                done;
    public SoundManager                 sound;
    float                               starscale       =70;

    // Start is called before the first frame update
    void Start()
    {
        done        =false;
        // The counter is seeded only when the key is missing, so the -1 that
        // GameControl.RateUs_IlikeIt writes to stop the prompt survives later loads.
        if (!PlayerPrefs.HasKey("rateuscounter"))
        {
            PlayerPrefs.SetInt("rateuscounter", 0);
        }
    }


      //cool down to see the result
    public IEnumerator gameFail()
    {
        // WaitForSeconds runs on scaled time, so this 1.2 s delay only passes while Time.timeScale
        // is above zero.
        yield return new WaitForSeconds(1.2f);
        LevelFail();
    }

    // game complete setup
    public void LevelComplete()
    {
        if (done==false)
        {
            done=true;
            Debug.Log("level complete");
            Constants.LevelOver=true;
            PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")+3000);
            LevelCompDialog.SetActive(true);
            // Levels run from 1 to 15. From level 4 the saved level becomes 5 and unlocklevelno5
            // is set to 1 for the selection screen; level 15 wraps to 1 and unlocks nothing.
            if (PlayerPrefs.GetInt("levelno") != 15)
            {
                //for unlcok level  
                PlayerPrefs.SetInt("levelno",PlayerPrefs.GetInt("levelno")+1);
                PlayerPrefs.SetInt("unlocklevelno"+PlayerPrefs.GetInt("levelno"),1);
            }
            else
            {
                PlayerPrefs.SetInt("levelno",1);
            }
            sound.pauseSounds(false);
            AudioListener.volume = 0f;
            // A counter of -1 turns the prompt off. Otherwise it counts completions and shows the
            // dialog on every second one: 0 becomes 1 with no prompt, then 1 becomes 2, which
            // shows the prompt and resets the counter to 0.
            if (PlayerPrefs.GetInt("rateuscounter") !=-1)
            {
                PlayerPrefs.SetInt("rateuscounter", PlayerPrefs.GetInt("rateuscounter")+1);
                if (PlayerPrefs.GetInt("rateuscounter") ==2)
                {
                    PlayerPrefs.SetInt("rateuscounter", 0);
                    RateUsDialoge.SetActive(true);
                }
            }
            //show ad here 
            AdsManager.instance.ShowUnityAd();

            VehicleManager.vehicleManager.PauseVehicleSounds(false);
            Time.timeScale=0f;
        }
    }

    //game not complete setup
    public void LevelFail()
    { 
        if (done==false)
        {
            Debug.Log("level Fail");
            LevelFailDialog.SetActive(true);
            Constants.LevelOver = true;
            Time.timeScale=0f;
            AudioListener.volume = 0f;
            done = true;
            sound.pauseSounds(false);

            //show ad here
            AdsManager.instance.ShowUnityAd();
            //unity ad


            VehicleManager.vehicleManager.PauseVehicleSounds(false);
        }
    }
    public void TimeUp()
    {
          if (done==false)
        {
            Debug.Log("Time up");
            TimeUpDialog.SetActive(true);
            Constants.LevelOver = true;
            Time.timeScale=0f;
            AudioListener.volume = 0f;
            done = true;
            sound.pauseSounds(false);
            //show ad here
            AdsManager.instance.ShowUnityAd();
            //unity ad
            VehicleManager.vehicleManager.PauseVehicleSounds(false);
        }

    }
}
