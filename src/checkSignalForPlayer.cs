/*
 * Casts two forward rays of lengths distance and distance1 each frame and reads the state of a
 * signal tagged "sigstop". The state comes from which child of the hit collider's parent is
 * active. The first ray only logs the light state. The second ray logs whether reaching the signal
 * counts as game over. Each ray has a flag that reports a signal once, not every frame, until that
 * ray stops hitting.
 */
using DG.Tweening;
using EVP;
using UnityEngine;

public class checkSignalForPlayer : MonoBehaviour
{
    RaycastHit hit;
    public float distance;
    public float distance1;
    bool detectSignal;
    bool detectSignal1;
    void Start()
    {
        
    }

    void Update()
    {
        if(Physics.Raycast(transform.position,transform.forward,out hit,distance))
        {
            
            // detectSignal limits this to one report per approach; it is cleared only when the ray
            // hits nothing.
            if(hit.collider.tag == "sigstop" && !detectSignal)
            {
                detectSignal = true;
                Debug.Log("stop now");
                // Child 0 active is taken as the stop state, child 1 as ready, and neither as go.
                if (hit.collider.gameObject.transform.parent.transform.GetChild(0).gameObject.activeSelf)
                {
                   Debug.Log("ruk jao");
                }
                else if (hit.collider.gameObject.transform.parent.transform.GetChild(1).gameObject.activeSelf)
                {
                     Debug.Log("ready to go");
                }
                else
                {
                     Debug.Log("gooooooooo");
                }

            }
        }
        else
        {
            Debug.Log("chalta reh");
            detectSignal = false;
        }

        if(Physics.Raycast(transform.position,transform.forward,out hit,distance1))
        {
            if(hit.collider.tag == "sigstop" && !detectSignal1)
            {
                detectSignal1 = true;
                // On this ray, only the stop state (child 0 active) is logged as game over.
                if (hit.collider.gameObject.transform.parent.transform.GetChild(0).gameObject.activeSelf)
                {
                   Debug.Log("gameover");
                }
                else if (hit.collider.gameObject.transform.parent.transform.GetChild(1).gameObject.activeSelf)
                {
                   Debug.Log("gameover not");
                }
                else
                {
                   Debug.Log("gameover not");
                }

            }
        }
        else if (detectSignal==false)
        {
            Debug.Log("chalta reh");
            detectSignal1 = false;
        }
       
    }
}
