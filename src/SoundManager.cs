/*
 * Holds the audio sources one scene uses and plays, stops or mutes them on request; Start applies
 * the saved mute prefs and then starts the music. Muting and stopping are separate: PauseSound and
 * PauseMusic only mute, while pauseSounds(false) stops the horn, radio and blink sounds and leaves
 * the music alone.
 */
using UnityEngine;

/// <summary>
/// Plays the button click, horn, radio, indicator blink and music. The "sounds" and "music" prefs
/// (1 means off) mute them in every scene.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource buttonClick;
    public AudioSource horn;
    public AudioSource radio;
    public AudioSource signalBlink;
    public AudioSource music;
    public AudioClip[] radioClips;
    int radioNo;

    void Start()
    {
        // An unset pref reads 0, so sound and music stay on until their pref is 1.
        PauseSound(PlayerPrefs.GetInt("sounds") != 1);
        PauseMusic(PlayerPrefs.GetInt("music") != 1);
        music.Play();
    }

    public void ButtonClickSound()
    {
        buttonClick.Play();
    }
    public void HornSound()
    {
        horn.Play();
    }
    public void HornSoundoff()
    {
        horn.Stop();
    }
    public void RadioSounds()
    {
        radio.clip = radioClips[radioNo];
        // With three clips radioNo goes 0, 1, 2, 0, so each call plays the next station.
        radioNo = (radioNo + 1) % radioClips.Length;
        radio.Play();
    }
    public void signalBlinkSounds()
    {
        signalBlink.Play();
    }
    public void PauseSound(bool on)
    {
        buttonClick.mute = !on;
        horn.mute = !on;
        radio.mute = !on;
        signalBlink.mute = !on;
    }
    public void PauseMusic(bool on)
    {
        music.mute = !on;
    }
    public void pauseSounds(bool on)
    {
        if (!on)
        {
            horn.Stop();
            radio.Stop();
            signalBlink.Stop();
        }
    }
}
