using UnityEngine;

/// <summary>
/// Chase camera: each frame it stands behind target at distance and height, looking at it.
/// </summary>
public class SmoothFollow1 : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;

    void LateUpdate()
    {
        if (target == null)
            return;
        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.LookAt(target);
    }
}
