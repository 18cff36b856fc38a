using UnityEngine;

/// <summary>
/// Career or free mode; free mode gives a practice level with 29 minutes of fuel.
/// </summary>
public class ModeSelection : MonoBehaviour
{
    public static bool FreeMoode;
}
