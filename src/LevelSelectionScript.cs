/*
 * Runs the level selection screen. Each child of levelsLock is a lock overlay for level index+1,
 * shown unless PlayerPrefs holds 1 under "unlocklevelno" plus that number, the key LevelComplete
 * writes. Choosing a level saves levelno and loads the next scene in the build list, while back
 * and Escape load the previous one. A rewarded video can also unlock a level.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour
{
    public GameObject levelsLock;
    public SoundManager sound;
    public GameObject lockDialog;
    public GameObject loading;
    public Image loadingbar;
    public GameObject videoWarningText;
    // Start is called before the first frame update
    void Start()
    {
        SetLock();
        AdsManager.instance.ShowChartBoost();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex -1);
        }
    }

    void SetLock()
    {
        if (!PlayerPrefs.HasKey("unlocklevelno"))
        {
        
        // Marks level 1 unlocked, so there is always at least one playable level.
        PlayerPrefs.SetInt("unlocklevelno1",1);
        
        }

        // a runs from 1 to the child count, and child a-1 covers level a, so unlocklevelno3
        // decides child 2.
        for(int a=1;a<=levelsLock.transform.childCount;a++)
        {
            if(PlayerPrefs.GetInt("unlocklevelno"+a)!=1)
            {
                levelsLock.transform.GetChild(a-1).gameObject.SetActive(true);
            }
            else
            {
                levelsLock.transform.GetChild(a-1).gameObject.SetActive(false);
            }
        }
    }
    public void LevelSelect(int levelnum)
    {
        sound.ButtonClickSound();
        // LevelManager reads this value in Awake of the next scene.
        PlayerPrefs.SetInt("levelno", levelnum);
        loading.SetActive(true);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void LockClicked()
    {
        sound.ButtonClickSound();
        lockDialog.SetActive(true);
    }
    public void LockDialogeOkBtn(GameObject obj)
    {
        sound.ButtonClickSound();
       obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
        lockDialog.SetActive(false);
    }
    public void Start(GameObject obj)
    {
        sound.ButtonClickSound(); obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
    }

    IEnumerator loadlevel()
    {
        // Adds 0.01 to the fill every 0.02 s, about 100 steps or 2 s from empty, and each step
        // starts a new coroutine. A full bar loads the next scene.
        yield return new WaitForSeconds(0.02f);
        if (loadingbar.fillAmount != 1)
        {
            loadingbar.fillAmount += 0.01f;
            StartCoroutine(loadlevel());
        }
        else
        {
            StopAllCoroutines();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
        }
    }

    public void WatchVideoToUnlock(int levelnum)
    {
        if (AdsManager.instance.CheckRewardedVideoIsAvailable())
        {
            AdsManager.instance.ShowRewardedVideo();
            // VideoShown writes the unlock after 0.1 s of scaled time and then refreshes the
            // overlays through SetLock.
            StartCoroutine(VideoShown(levelnum));
        }
        else
        {
            videoWarningText.SetActive(true);
            // The warning stays visible for 2 s until DisableText hides it.
            Invoke("DisableText", 2f);
        }
    }

    void DisableText()
    {
        videoWarningText.SetActive(false);
    }

    IEnumerator VideoShown(int num)
    {
        yield return new WaitForSeconds(0.1f);
        PlayerPrefs.SetInt("unlocklevelno" + num, 1);
        SetLock();
    }

    public void BackClicked(GameObject obj)
    {
        sound.ButtonClickSound();
        obj.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void ButtonReleased(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
    }



    public void OpenOtherUrl(string url)
    {
        sound.ButtonClickSound();
        Application.OpenURL(url);
}
}
