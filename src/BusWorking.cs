using UnityEngine;

/// <summary>
/// On each bus: the chase camera's distance and height, the driver's body and cab-view hands, and
/// the door, which GameControl's door button opens and closes while this bus is active.
/// </summary>
public class BusWorking : MonoBehaviour
{
    public float camDistance;
    public float camHeight;
    public GameObject Character;
    public GameObject Hands;
    public Animator Door;

    private void OnEnable()
    {
        GameControl.door += OpenDoor;
        GameControl.BusDoorEvent += DoorView;
    }
    private void OnDisable()
    {
        GameControl.door -= OpenDoor;
        GameControl.BusDoorEvent -= DoorView;
    }
    void OpenDoor(bool open)
    {
        Door.SetBool("open", open);
    }
    void DoorView(bool show)
    {
        CameraController.instance.SetDoorCam();
    }
}
