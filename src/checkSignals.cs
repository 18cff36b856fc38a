/*
 * Holds a static StopAtSignal flag that CheckSig raises when a signal's child 0 is active. It then
 * polls every half second until that child turns off, and clears the flag. Start resets the flag
 * and reads the NavMeshAgent speed.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EVP;
using UnityEngine;

public class checkSignals : MonoBehaviour
{
    public static bool StopAtSignal = false;
    float speed;
    void Start()
    {
        StopAtSignal = false;
        speed = GetComponent<UnityEngine.AI.NavMeshAgent>().speed;
    }

    void Update()
    {

    }
    IEnumerator CheckSignalPosition(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        if (!obj.transform.GetChild(0).gameObject.activeSelf)
        {
            StopAtSignal = false;
            // Ends every coroutine on this component, including any other polling chains.
            StopAllCoroutines();

        }
        else
        {
            // Each check starts a fresh coroutine instead of looping, so polling goes on until
            // child 0 becomes inactive.
            StartCoroutine(CheckSignalPosition(obj));
        }
    }
    public void CheckSig(GameObject obj)
    {
        if (obj.transform.GetChild(0).gameObject.activeSelf)
        {
            StopAtSignal = true;
            StartCoroutine(CheckSignalPosition(obj));
        }
        else
        {
        }
    }
}
