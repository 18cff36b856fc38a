/*
 * Tracks the bus parking in a bay marked by four corner triggers. While all four are touched, a
 * progress bar fills by 0.05 per frame, about 20 frames to full. At a pickup bay, a full bar stops
 * the bus, sets the default camera and releases the bay's passengers one per second. Each
 * passenger raises the static passengerloadcount. Once that count reaches LevelManager.passenger,
 * the last bay is shown. Filling the bar there shows the passengers on the bus, spins the camera
 * and completes the level 1.5 seconds later. Collisions tagged "over" fail the level, and traffic
 * in the trigger is halted until it leaves.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class checkparking : MonoBehaviour
{
    /// <summary>
    /// One flag per corner tag park1 to park4: OnTriggerStay sets them and OnTriggerExit clears
    /// them.
    /// </summary>
    bool park1, park2, park3, park4;
    float traficspeed;
    public GameObject parkingbar;
    public GameObject controls;
    bool parkingcomplete;
    /// <summary>
    /// Static, and true while the bus is held at a pickup bay; parksuccessfalse clears it 2 seconds
    /// after the last passenger is released.
    /// </summary>
    public static bool parksucces = false;
    bool parkingenter;
    GameObject parkingobj;
    public GameCompleteScript gamecond;
    GameObject passenger;
    /// <summary>
    /// Static so characterMovement can increment it; Start resets it to zero.
    /// </summary>
    public static int passengerloadcount;
    bool done;
    public CameraController campos;
    bool passengerloaded;
    bool controlsHeld;
    public GameControl controllers;
    /// <summary>
    /// Index of the next passenger child that characterDelay releases.
    /// </summary>
    int count;
    void Start()
    {
        passengerloaded = false;
        passengerloadcount = 0;
        parksucces = false;
    }
    void Update()
    {
        // done keeps this from firing again every frame while the bus stays in the bay; trigger
        // exits and the held-bus branch clear it.
        if (park1 && park2 && park3 && park4 && !done)
        {
            done = true;
            parkingcomplete = true;

        }
        if (parkingcomplete && parkingbar.GetComponent<Image>().fillAmount < 1)
        {
            // Image clamps fillAmount to 0..1, so the 0.05 steps end at exactly 1 and the equality
            // check below is reached.
            parkingbar.GetComponent<Image>().fillAmount += 0.05f;
        }
        else if (parkingcomplete && parkingbar.GetComponent<Image>().fillAmount == 1)
        {
            parkingcomplete = false;
            park1 = false;
            park2 = false;
            park3 = false;
            park4 = false;
            parkingbar.GetComponent<Image>().fillAmount = 0f;
            // passengerloaded separates the final bay from a pickup bay.
            if (passengerloaded)
            {
                for (int a = 0; a < transform.Find("Passenger").transform.childCount; a++)
                {
                    transform.Find("Passenger").transform.GetChild(a).gameObject.SetActive(true);
                }
                controls.SetActive(false);
                GetComponent<RigidbodyPause>().pause = true;
                GetComponent<VehicleAudio>().enabled = false;
                controllers.BreakButtonPressed();
                campos.RotateCam(gameObject);
                StartCoroutine(gamecomplete());
            }
            else
            {
                campos.SetDefaultCam(gameObject);
                parksucces = true;
                controlsHeld = true;
                StartCoroutine(characterDelay());
            }
        }
        // Skipped while parksucces holds, so the last bay appears only after the pickup stop ends.
        if (passengerloadcount >= LevelManager.passenger && !parksucces)
        {
            passengerloaded = true;
            LevelManager.lastparking.SetActive(true);

        }
        if (parksucces)
        {
            // While the bus is held, the bay's first two children stay hidden and the brake is
            // applied every frame.
            parkingobj.transform.GetChild(0).gameObject.SetActive(false);
            parkingobj.transform.GetChild(1).gameObject.SetActive(false);
            controls.SetActive(false);
            GetComponent<RigidbodyPause>().pause = true;
            controllers.BreakButtonPressed();
            done = false;

        }
        else if (controlsHeld)
        {
            controlsHeld = false;
            controls.SetActive(true);
            GetComponent<RigidbodyPause>().pause = true;
            GetComponent<RigidbodyPause>().pause = false;
            controllers.BreakButtonReleased();
        }
    }
    IEnumerator characterDelay()
    {
        passenger = parkingobj.transform.Find("passenger").gameObject;
        // count runs 0, 1, 2, so three passengers start one second apart, and the bus is released
        // 2 seconds after the third starts.
        passenger.transform.GetChild(count).gameObject.GetComponent<characterMovement>().enabled = true;

        yield return new WaitForSeconds(1.0f);
        if(count<2)
        {
             count++;
             StartCoroutine(characterDelay());
        }
        else
        {
            StartCoroutine(parksuccessfalse());
             StopCoroutine("characterDelay");
            count=0;
        }
    }
    IEnumerator parksuccessfalse()
    {
        yield return new WaitForSeconds(2.0f);
        parksucces = false;
    }
    IEnumerator gamecomplete()
    {
        yield return new WaitForSeconds(1.5f);
        gamecond.LevelComplete();
    }
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "over")
        {
            gamecond.LevelFail();
        }

    }
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "trafic")
        {
            traficspeed = coll.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().speed;
            // Halts traffic that enters the bus trigger; OnTriggerExit restores the saved speed,
            // and only the latest entrant's speed is kept.
            coll.gameObject.GetComponent<SWS.navMove>().ChangeSpeed(0f);
        }
    }
    private void OnTriggerStay(Collider coll)
    {
        if (coll.gameObject.tag == "park1")
        {
            park1 = true;
            // The bay root sits two levels above each corner trigger, and characterDelay and the
            // held-bus branch read its children.
            parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;
        }
        if (coll.gameObject.tag == "park2")
        {
            park2 = true;
            parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;
        }
        if (coll.gameObject.tag == "park3")
        {
            park3 = true;
            parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;
        }
        if (coll.gameObject.tag == "park4")
        {
            park4 = true;
            parkingobj = coll.gameObject.transform.parent.gameObject.transform.parent.gameObject;
        }

    }
    private void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == "trafic")
        {
            coll.gameObject.GetComponent<SWS.navMove>().ChangeSpeed(traficspeed);
        }
        // Leaving any corner resets the progress, so the bar restarts from zero when the bus
        // re-enters.
        if (coll.gameObject.tag == "park1")
        {
            park1 = false;
            done = false;
            parkingcomplete = false;
            parkingbar.GetComponent<Image>().fillAmount = 0f;
        }
        if (coll.gameObject.tag == "park2")
        {
            park2 = false;
            done = false;
            parkingcomplete = false;
            parkingbar.GetComponent<Image>().fillAmount = 0f;
        }
        if (coll.gameObject.tag == "park3")
        {
            park3 = false;
            done = false;
            parkingcomplete = false;
            parkingbar.GetComponent<Image>().fillAmount = 0f;
        }
        if (coll.gameObject.tag == "park4")
        {
            park4 = false;
            done = false;
            parkingcomplete = false;
            parkingbar.GetComponent<Image>().fillAmount = 0f;
        }
    }
}
