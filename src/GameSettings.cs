/*
 * Keeps the settings screen and PlayerPrefs in step for sounds, music, shadows, tilt sensitivity
 * and transmission. Start first seeds any missing keys. It then sets each pair of on/off buttons,
 * the SoundManager and the quality level from the stored values. Each toggle handler flips the
 * stored value and the matching UI together. GameControl reads the transmission and shadows values
 * written here.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSettings : MonoBehaviour
{
    public SoundManager                     sound;
    public GameObject                       soundActive;
    public GameObject                       soundInActive;
    public GameObject                       musicActive;
    public GameObject                       musicInActive;
    public Slider                           tiltslider;
    public GameObject                        Manual;
    public GameObject                        Automatic;
    public GameObject                       ShadowOn;
    public GameObject                       ShadowOff;


    // Start is called before the first frame update
    void Start()
    {
        SetDefaultPrefs();
        // A pref of 1 shows soundInActive and calls PauseSound(false); 0 does the opposite.
        // soundNext flips between the two, and music follows the same pattern.
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            soundActive.SetActive(false);
            soundInActive.SetActive(true);
            sound.PauseSound(false);
        }
        else
        {
            soundActive.SetActive(true);
            soundInActive.SetActive(false);
            sound.PauseSound(true);
        }
        if (PlayerPrefs.GetInt("music") == 1)
        {
            musicActive.SetActive(false);
            musicInActive.SetActive(true);
            sound.PauseMusic(false);
        }
        else
        {
            musicActive.SetActive(true);
            musicInActive.SetActive(false);
            sound.PauseMusic(true);
        }
        // A shadows pref of 1 selects quality level 3 and 0 selects level 4.
        if (PlayerPrefs.GetInt("shadows") == 1)
        {
            ShadowOn.SetActive(false);
            ShadowOff.SetActive(true);
            QualitySettings.SetQualityLevel(3);
        }
        else
        {
            ShadowOn.SetActive(true);
            ShadowOff.SetActive(false);
            QualitySettings.SetQualityLevel(4);
        }
        // SetDefaultPrefs makes this 1 on a fresh install; TiltSensitivity writes the slider value
        // back when it changes.
        tiltslider.value = PlayerPrefs.GetFloat("tiltsens");
      
        if (PlayerPrefs.GetInt("transmission") == 1)
        {
            Automatic.SetActive(true);
            Manual.SetActive(false);
        }
        else
        {
            Automatic.SetActive(false);
            Manual.SetActive(true);
        }
    }

    /// <summary>
    /// Runs before Start reads any pref, so a fresh install gets sounds 0, music 0, tilt 1,
    /// transmission 1 (automatic) and shadows 1.
    /// </summary>
    void SetDefaultPrefs()
    {

        if (!PlayerPrefs.HasKey("sounds"))
        {
            PlayerPrefs.SetInt("sounds", 0);
        }
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 0);
        }
        if (!PlayerPrefs.HasKey("tiltsens"))
        {
            PlayerPrefs.SetFloat("tiltsens", 1f);
        }
        if(!PlayerPrefs.HasKey("transmission"))
        {
            PlayerPrefs.SetInt("transmission", 1);
        }
        if (!PlayerPrefs.HasKey("shadows"))
        {
            // This quality level 4 is replaced by level 3 as soon as Start reads the new shadows
            // value of 1.
            QualitySettings.SetQualityLevel(4);
            PlayerPrefs.SetInt("shadows", 1);
        }
    }

    public void soundNext()
    {
       
        Debug.Log("sound pref in fun: " + PlayerPrefs.GetInt("sounds"));
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            soundActive.SetActive(true);
            soundInActive.SetActive(false);
            PlayerPrefs.SetInt("sounds", 0);
            sound.PauseSound(true);
        }
        else
        {
            soundActive.SetActive(false);
            soundInActive.SetActive(true);
            PlayerPrefs.SetInt("sounds", 1);
            sound.PauseSound(false);
        }
    }


    public void MusicNext()
    {
        Debug.Log("music pref in fun: " + PlayerPrefs.GetInt("music"));
        if (PlayerPrefs.GetInt("music") == 1)
        {
            musicActive.SetActive(true);
            musicInActive.SetActive(false);
            PlayerPrefs.SetInt("music", 0);
            sound.PauseMusic(true);
        }
        else
        {
            musicActive.SetActive(false);
            musicInActive.SetActive(true);
            PlayerPrefs.SetInt("music", 1);
            sound.PauseMusic(false);
        }
    }

    public void TiltSensitivity()
    {
        PlayerPrefs.SetFloat("tiltsens",tiltslider.value);
    }
    public void TransmissionControl()
    {
        Debug.Log("trans pref in fun: " + PlayerPrefs.GetInt("transmission"));
        // Flips based on which button is visible rather than on the stored pref, and relies on
        // Start having synced the two. If Manual is visible the pref becomes 1 (automatic);
        // otherwise it becomes 2 (manual).
        if (Manual.activeSelf)
        {
            Automatic.SetActive(true);
            Manual.SetActive(false);
            PlayerPrefs.SetInt("transmission", 1);
        }
        else
        {
            Automatic.SetActive(false);
            Manual.SetActive(true);
            PlayerPrefs.SetInt("transmission", 2);
        }
    }
    public void ShadowNext()
    {
        Debug.Log("shadows pref in fun: " + PlayerPrefs.GetInt("shadows"));
        if (PlayerPrefs.GetInt("shadows") == 1)
        {
            ShadowOn.SetActive(true);
            ShadowOff.SetActive(false);
            QualitySettings.SetQualityLevel(4);
            PlayerPrefs.SetInt("shadows", 0);
        }
        else
        {
            ShadowOn.SetActive(false);
            ShadowOff.SetActive(true);
            QualitySettings.SetQualityLevel(3);
            PlayerPrefs.SetInt("shadows", 1);
        }
    }
}
