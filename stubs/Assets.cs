// Stand-ins for the bought assets, which are not here: EVP (vehicle input, audio, pause), SWS
// (waypoint mover), Standard Assets cars, bl_MiniMap and DG.Tweening (the namespace only).
using UnityEngine;
using UnityEngine.AI;

namespace EVP
{
    public class VehicleStandardInput : MonoBehaviour
    {
        public float steerInput, forwardInput, reverseInput, handbrakeInput;
    }

    public class VehicleAudio : MonoBehaviour { }

    public class RigidbodyPause : MonoBehaviour
    {
        /// <summary>Pausing makes the Rigidbody kinematic.</summary>
        public bool pause { set => GetComponent<Rigidbody>().isKinematic = value; }
    }
}

namespace SWS
{
    /// <summary>Moves the car forward at its NavMeshAgent's speed while not stopped.</summary>
    public class navMove : MonoBehaviour
    {
        bool stopped;
        public void ChangeSpeed(float value) => GetComponent<NavMeshAgent>().speed = value;
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;
        void Update()
        {
            if (!stopped) transform.position += transform.forward * (GetComponent<NavMeshAgent>().speed * Time.deltaTime);
        }
    }
}

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour { }
    public class CarAIControl : MonoBehaviour { }
    public class CarAudio : MonoBehaviour { }
    public class CarSelfRighting : MonoBehaviour { }
}

namespace UnityStandardAssets.Utility
{
    public class WaypointProgressTracker : MonoBehaviour { }
}

namespace DG.Tweening
{
    public static class DOTween { }
}

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}
