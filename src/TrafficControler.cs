/*
 * Keeps an AI traffic car frozen until the player is near. Two seconds after Start it makes the
 * car kinematic and disables its driving, AI, audio, waypoint and self-righting components. A
 * Player-tagged trigger enter or exit then switches all of them on or off through SetValues, and a
 * sounds preference of 1 keeps CarAudio off.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class TrafficControler : MonoBehaviour {
    AudioSource[] audioSource;
	void Start () {
        audioSource = GetComponents<AudioSource>();

        // Any activation by a trigger in the first two seconds is undone when ActiveNow runs.
        Invoke("ActiveNow", 2f);

        if (PlayerPrefs.GetInt("sounds") == 1)
        {
           GetComponent<CarAudio>().enabled = false;
        }
	}
    void ActiveNow()
    {
        SetValues(false);
    }

    void SetValues(bool isActive)
    {
        if (isActive)
        {
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<CarController>().enabled = true;
            GetComponent<CarAIControl>().enabled = true;
            // CarAudio stays disabled when the sounds preference is 1, although the AudioSources
            // below are still enabled.
            if (PlayerPrefs.GetInt("sounds") != 1)
            {
                GetComponent<CarAudio>().enabled = true;
            }
            GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().enabled = true;
            GetComponent<CarSelfRighting>().enabled = true;

            for (int i = 0; i < audioSource.Length; i++)
            {
                audioSource[i].enabled = true;
            }
        }
        else
        {
            GetComponent<Rigidbody>().isKinematic = true;
            GetComponent<CarController>().enabled = false;
            GetComponent<CarAIControl>().enabled = false;
            GetComponent<CarAudio>().enabled = false;
            GetComponent<UnityStandardAssets.Utility.WaypointProgressTracker>().enabled = false;
            GetComponent<CarSelfRighting>().enabled = false;

            for (int i = 0; i < audioSource.Length; i++)
            {
                audioSource[i].enabled = false;
            }
        }
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag ==  "Player")
        {
            SetValues(true);
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            SetValues(false);
        }
    }
}
