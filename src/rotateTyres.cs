using UnityEngine;

/// <summary>
/// On each tyre of a traffic car: turns it about its axle while isRotate is true.
/// </summary>
public class rotateTyres : MonoBehaviour
{
    public bool isRotate = true;

    void Update()
    {
        if (isRotate)
            transform.Rotate(360f * Time.deltaTime, 0, 0);
    }
}
