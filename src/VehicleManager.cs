/*
 * Spawns and manages the bus the player drives. Start stores this instance in the static
 * vehicleManager field and enables the child chosen by the vehicle preference. It moves that bus
 * to the current level's spawn point, tags it Player and hands it to the camera, controls and
 * minimap. Other code then uses the static field to freeze the bus through StopVehicle or mute it
 * through PauseVehicleSounds, and NextVehicle cycles through the children.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class VehicleManager : MonoBehaviour {
    

    

    /// <summary>
    /// Static copy of the selected child index, kept equal to vehiclenum.
    /// </summary>
    public static int vNo = 0;
    float rand;
    public GameObject vehiclePos;
    public GameObject levelmanager;
    public CameraController campos;
    public GameObject selectedVehicle;
    public GameControl controls;
    public GameObject buspos;
    int vehiclenum;
    public bl_MiniMap miniMap;
    public GameObject levels;
    GameObject busPosition;
    public static VehicleManager vehicleManager;
    GameObject selectedVehicleAudio;
    private void Start()
    {
        vehicleManager = this;
        vehiclenum = PlayerPrefs.GetInt("vehicle");
        
        // The spawn point is the first child of this level's entry in levels; for LevelNumber 3
        // that is child 0 of levels child 2.
        busPosition = levels.transform.GetChild(LevelManager.LevelNumber - 1).transform.GetChild(0).gameObject;

        selectedVehicle = transform.GetChild(vehiclenum).gameObject;
        vNo = vehiclenum;
        transform.GetChild(vehiclenum).gameObject.transform.position = busPosition.transform.position;
        transform.GetChild(vehiclenum).gameObject.transform.rotation = busPosition.transform.rotation;
        selectedVehicle.SetActive(true);
        selectedVehicle.tag = "Player";
        selectedVehicle.SetActive(true);
        campos.SetDefaultCam(selectedVehicle);
        controls.setDefaultControls(selectedVehicle);
        miniMap.m_Target = selectedVehicle;

        selectedVehicleAudio = selectedVehicle.transform.Find("Audio").gameObject;
        // A sounds preference of 1 hides the Audio child, so the bus starts silent.
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            selectedVehicle.transform.Find("Audio").gameObject.SetActive(false);
        }
    }
    public void NextVehicle()
    {
        // Wraps to 0 after the last child. The previous vehicle is deactivated first.
        selectedVehicle.SetActive(false);
        if (vehiclenum < transform.childCount - 1)
        {
            vehiclenum += 1;
        }
        else
        {
            vehiclenum = 0;
        }

        selectedVehicle = transform.GetChild(vehiclenum).gameObject;
        vNo = vehiclenum;
        selectedVehicle.SetActive(true);
        selectedVehicle.tag = "Player";
        selectedVehicleAudio = selectedVehicle.transform.Find("Audio").gameObject;
        campos.SetDefaultCam(selectedVehicle);
        controls.setDefaultControls(selectedVehicle);
    }

    public void StopVehicle(bool isStop)
    {
        // A kinematic Rigidbody ignores forces, so true holds the bus in place and false lets
        // physics move it again.
        selectedVehicle.GetComponent<Rigidbody>().isKinematic = isStop;

    }

    /// <summary>
    /// Uses the Audio child of the bus driven now, and the vehicle needs an EVP.VehicleAudio component.
    /// </summary>
    public void PauseVehicleSounds(bool isOn)
    {
        selectedVehicleAudio.SetActive(isOn);
        selectedVehicle.GetComponent<EVP.VehicleAudio>().enabled = isOn;

    }

    private void OnDisable()
    {
        // Destroys the component held in the static field when this object is disabled.
        Destroy(vehicleManager);
    }
}
