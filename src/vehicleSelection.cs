/*
 * Drives the bus selection screen and keeps its state in PlayerPrefs: vehicle holds the chosen
 * index, cash holds the balance, and vehicle{i}lock is 1 for each owned bus. NextVehicle and
 * PrevVehicle switch the visible child of vehicle and save the index. They then call SetLock to
 * show the price, buy button and lock overlay, and SetProperties to animate four stat bars. Buying
 * spends cash, while a purchase event or a stored UnLockAll flag unlocks every bus, a rewarded
 * video adds cash, and Play loads the next scene only when the lock overlay is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using AdvancedInAppPurchaseSystem;
public class vehicleSelection : MonoBehaviour
{
    public GameObject vehiclelock, lockedDialoge;
    public GameObject vehicle;
    public Text cashtext;
    public Text vehicleprice;
    public GameObject Buybtn;
    int vehiclenum;
    public int[] vehicleprices;
    public SoundManager sound;
    public string UnlockAllBuses_Product_id;
    public GameObject cashWaringDialoge;
    public GameObject ConratulationDialoge;
    public Text ConratulationDialoge_text;
    public Image SpeedBar,engineBar,SteerBar,Powerbar;
    public float[] SpeedBarValue; 
    public float[] EngineBarValue; 
    public float[] SteerBarValue; 
    public float[] PowerBarValue; 
    public GameObject UnLockAllBtn;
    public GameObject[] rewardedVideoBtn;
    private void OnEnable()
    {
        // Subscribes to the static purchase event only while enabled; OnDisable removes the same
        // handler, so the event holds no link to a disabled screen.
        InAppManager.OnPurchaseSuccess += UnLockAllBuses;
    }
    private void OnDisable()
    {
        InAppManager.OnPurchaseSuccess -= UnLockAllBuses;
    }
    void Start()
    {
        // Every visit resets the selection to vehicle 0 and marks it owned, matching
        // vehiclenum's starting value of 0.
        PlayerPrefs.SetInt("vehicle", 0);
        PlayerPrefs.SetInt("vehicle0lock", 1);
        setcash();
        SetLock();
        SetProperties(0);
        // Creates the UnLockAll key as 0 on first run so later reads have a value.
        if (!PlayerPrefs.HasKey("UnLockAll"))
        {
            PlayerPrefs.SetInt("UnLockAll",0);
        }

        if(PlayerPrefs.GetInt("UnLockAll") == 1)
        {
            UnLockAllBtn.SetActive(false);
            // A past purchase is reapplied on each visit by marking every bus owned again and
            // hiding the buy controls.
            CheckIAP();
        }

        // Ad availability is checked only here, so the video buttons stay hidden for this visit if
        // no video was ready at Start.
        if(!AdsManager.instance.CheckRewardedVideoIsAvailable())
        {
            for (int i = 0; i < rewardedVideoBtn.Length; i++)
            {
                rewardedVideoBtn[i].SetActive(false);
            }
        }
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape returns to the scene one build index earlier, like Back but without the click
            // sound.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
        }
    }
    void setcash()
    {
        cashtext.text = PlayerPrefs.GetInt("cash", 0).ToString();
    }

    void CheckIAP()
    {
        for (int i = 0; i < vehicle.transform.childCount; i++)
        {

            PlayerPrefs.SetInt("vehicle" + i + "lock", 1);
        }
        Buybtn.SetActive(false);
        vehiclelock.SetActive(false);

    }

    /// <summary>
    /// Handler for the purchase success event. Only the product whose id equals
    /// UnlockAllBuses_Product_id unlocks every bus and sets UnLockAll to 1, and that flag makes
    /// Start reapply the unlock on later visits.
    /// </summary>
    void UnLockAllBuses(string name, string id)
    {
        if (id == UnlockAllBuses_Product_id)
        {
            for (int i = 0; i < vehicle.transform.childCount; i++)
            {

                PlayerPrefs.SetInt("vehicle" + i + "lock", 1);
            }
            Buybtn.SetActive(false);
            vehiclelock.SetActive(false);
            cashWaringDialoge.SetActive(false);
            UnLockAllBtn.SetActive(false);
            ConratulationDialoge.SetActive(true);
            PlayerPrefs.SetInt("UnLockAll", 1);
            ConratulationDialoge_text.text = "Congratulation! you unlocked all buses succesfully.";
        }
    }

    void SetLock()
    {
        // A missing vehicle{i}lock key reads as 0, so a bus stays locked until it is bought or
        // unlocked. Only active children are checked, and if several are active the last one
        // decides.
        for (int i = 0; i < vehicle.transform.childCount; i++)
        {
            if (vehicle.transform.GetChild(i).gameObject.activeSelf == true)
            {
                if (PlayerPrefs.GetInt("vehicle" + i + "lock") == 1)
                {
                    Buybtn.SetActive(false);
                    vehiclelock.SetActive(false);
                }
                else
                {
                    Buybtn.SetActive(true);
                    vehiclelock.SetActive(true);
                    vehicleprice.text = vehicleprices[vehiclenum].ToString();

                }
            }
        }
    }

    public void Locked()
    {
        lockedDialoge.SetActive(true);
    }

    public void lockedOKBtn(GameObject obj)
    {
        sound.ButtonClickSound();
        lockedDialoge.SetActive(false);
    }

    public void BuyBtn(GameObject obj)
    {
        sound.ButtonClickSound();
        // Example: with 1200 cash and a price of 1000, cash drops to 200 and the bus is marked
        // owned. With 900 cash, only the warning dialog opens.
        if (PlayerPrefs.GetInt("cash") >= vehicleprices[vehiclenum])
        {
            PlayerPrefs.SetInt("cash", (PlayerPrefs.GetInt("cash") - vehicleprices[vehiclenum]));
            PlayerPrefs.SetInt("vehicle" + vehiclenum + "lock", 1);
            setcash();
            // SetLock runs after the save so the lock overlay and buy button hide at once.
            SetLock();
            ConratulationDialoge.SetActive(true);
            ConratulationDialoge_text.text = "Congratulation! you unlocked bus succesfully." ;
        }
        else
        {
            cashWaringDialoge.SetActive(true);
        }
    }
    public void ButtonReleased(GameObject btn)
    {
        // Restores the full scale that the navigation and Play buttons shrink to 0.8 when pressed.
        btn.transform.localScale = new Vector3(1f,1f,1f);
    }

    IEnumerator SpeedBarfill(int vehicleno)
    {
        // Raises the bar by 0.02 per frame while it is at or below the target, so it stops on the
        // first value above the target, up to 0.02 over. The other three fill coroutines follow
        // the same rule.
        while(SpeedBar.fillAmount <= SpeedBarValue[vehicleno])
        {
            
            yield return new WaitForSeconds(0f);
            SpeedBar.fillAmount += 0.02f;
        }
    }
    IEnumerator EngineBarFill(int vehicleno)
    {
        while (engineBar.fillAmount <= EngineBarValue[vehicleno])
        {

            yield return new WaitForSeconds(0f);
            engineBar.fillAmount += 0.02f;
        }
    }
    IEnumerator SteerBarFill(int vehicleno)
    {

        while (SteerBar.fillAmount <= SteerBarValue[vehicleno])
        {

            yield return new WaitForSeconds(0f);
            SteerBar.fillAmount += 0.02f;
       
        }

    }
    IEnumerator PowerBarFill(int vehicleno)
    {
        while (Powerbar.fillAmount <= PowerBarValue[vehicleno])
        {

            yield return new WaitForSeconds(0f);
            Powerbar.fillAmount += 0.02f;
     
        }
    }
   void resetBars()
    {
        SpeedBar.fillAmount = 0f;
        engineBar.fillAmount = 0f;
        SteerBar.fillAmount = 0f;
        Powerbar.fillAmount = 0;
    }
    void SetProperties(int vehicleno)
    {
        // Stopping the running fills before zeroing keeps the previous bus's animation from
        // raising the bars again.
        StopAllCoroutines();
        resetBars();
        StartCoroutine(SpeedBarfill(vehicleno));
        StartCoroutine(EngineBarFill(vehicleno));
        StartCoroutine(SteerBarFill(vehicleno));
        StartCoroutine(PowerBarFill(vehicleno));
    }

    public void NextVehicle(GameObject obj)
    {

        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        vehicle.transform.GetChild(vehiclenum).gameObject.SetActive(false);
        // Example with five buses: from index 4 this wraps to 0, and PrevVehicle wraps from 0 to
        // 4.
        if (vehiclenum + 1 <= vehicle.transform.childCount - 1)
        {
            vehiclenum += 1;
        }
        else
        {
            vehiclenum = 0;
        }
        vehicle.transform.GetChild(vehiclenum).gameObject.SetActive(true);
        // VehicleManager reads this vehicle preference to choose which child to spawn.
        PlayerPrefs.SetInt("vehicle", vehiclenum);

        SetLock();
        SetProperties(vehiclenum);
        
    }
    public void PrevVehicle(GameObject obj)
    {

        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        vehicle.transform.GetChild(vehiclenum).gameObject.SetActive(false);
        if (vehiclenum - 1 >= 0)
        {
            vehiclenum -= 1;
        }
        else
        {
            vehiclenum = vehicle.transform.childCount - 1;
        }
        vehicle.transform.GetChild(vehiclenum).gameObject.SetActive(true);
        PlayerPrefs.SetInt("vehicle", vehiclenum);

        SetLock();
        SetProperties(vehiclenum);
        
    }
    public void Play(GameObject obj)
    {

        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        Debug.Log("vehicle no : " + PlayerPrefs.GetInt("vehicle"));
        // The lock overlay's visibility, set by SetLock, is the only ownership check before the
        // next scene loads.
        if (vehiclelock.activeSelf == false)
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        else
            Locked();
    }
    public void Back(GameObject obj)
    {
        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }
    bool watchvideorun;
    public void WatchVideo()
    {
        // watchvideorun blocks repeat calls until resetVeriable clears it 12 seconds later. The
        // reward is credited right after ShowRewardedVideo is called, and no ad result is checked
        // here.
        if(AdsManager.instance.CheckRewardedVideoIsAvailable() && watchvideorun == false)
        {
            AdsManager.instance.ShowRewardedVideo();
            watchvideorun = true;
            ReceiveReward();
            Invoke("resetVeriable",12f);
        }
    }

    void ReceiveReward()
    {
        // Adds 500 to the stored cash, starting from 0 when no cash key exists, and refreshes the
        // label.
        PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 500);
        setcash();
    }

    void resetVeriable()
    {
        watchvideorun = false;
    }

    public void CashWarningBack()
    {
        sound.ButtonClickSound();
        cashWaringDialoge.SetActive(false);
    }

    public void Congrats_Ok()
    {
        sound.ButtonClickSound();
        ConratulationDialoge.SetActive(false);
    }
}
