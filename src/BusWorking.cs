using UnityEngine;

/// <summary>
/// On each bus: the chase camera's distance and height, and the driver's body and cab-view hands.
/// </summary>
public class BusWorking : MonoBehaviour
{
    public float camDistance;
    public float camHeight;
    public GameObject Character;
    public GameObject Hands;
}
