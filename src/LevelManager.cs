/*
 * Sets up a level scene. It reads the saved level number, shows the objective dialog, enables the
 * matching child of this object as the level content (skipped in free mode), resets the passenger
 * count, shows the saved cash and places two parking spots. Static fields let other scripts read
 * the level number and the latest parking spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LevelManager : MonoBehaviour
{
    public static int LevelTotalCoin;
    public GameObject               objectivedialoge;
    public GameObject               Civilians;
    int                             rand;
    public GameObject               parkingpos;
    public static int               passenger;
    public Text                     cashtext;
    public Sprite                   redpoint;
    public static int LevelNumber=0;
    public static GameObject        lastparking;
    public static int               TotalsParking;
  
    IEnumerator objectivedisappear()
    {
        yield return new WaitForSeconds(2f);
    }
    public void SetParking(int num)
    {
        TotalsParking=num;
     for(int a=0;a<num;a++)
        {
          // Each chosen spot is detached from parkingpos, which shrinks childCount, so later picks
          // come from the remaining spots. With 5 spots, the first pick is from 5 and the second
          // from 4. lastparking ends up as the last spot placed.
          rand=Random.Range(0,parkingpos.transform.childCount);
            parkingpos.transform.GetChild(rand).gameObject.SetActive(true);
            lastparking=parkingpos.transform.GetChild(rand).gameObject;
            parkingpos.transform.GetChild(rand).parent=null;
        }
    }

    private void Awake() {
        // Read in Awake so LevelNumber is ready before any Start runs. A levelno of 1 enables
        // child 0, so levelno must lie between 1 and the child count.
        LevelNumber=PlayerPrefs.GetInt("levelno");
    }
    void Start()
    {
        lastparking =null;
        // Static fields keep their values across scene loads, so these are cleared on every level
        // start.
        passenger = 0;
       
        cashtext.text = PlayerPrefs.GetInt("cash").ToString();
        if(!ModeSelection.FreeMoode)
        {
        objectivedialoge.SetActive(true);
        StartCoroutine(objectivedisappear());
       
        transform.GetChild(LevelNumber-1).gameObject.SetActive(true);
        }
        else
        {
        objectivedialoge.SetActive(true);
        objectivedialoge.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text="Practice your driving skills and get ready for army challenges.";
        StartCoroutine(objectivedisappear());
        }
        SetParking(2);
    }
}
