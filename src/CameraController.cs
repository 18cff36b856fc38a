/*
 * Switches a follow camera between view anchors under a vehicle's "campos" child, and swaps to a
 * separate view object at child index 1. SetDefaultCam must run first, because it stores the
 * player, the anchor container and the default distance and height from BusWorking that every
 * later method reuses. CamBtnClick and ResetCamPosition pick the view from camnum. Index 1 turns
 * the follow camera off, enables that child and shows Hands instead of Character. Any other index
 * points the follow camera at that child. RotateCam moves to another object's anchors and starts a
 * coroutine that turns anchor 0 while rotatecam is true.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class CameraController : MonoBehaviour
{
    public SmoothFollow1 smooth;
    /// <summary>
    /// Index of the current view among campositions' children; index 1 is shown by enabling that
    /// child rather than by following it.
    /// </summary>
    private int camnum;
    public GameObject campositions;
    private bool rotatecam;
    /// <summary>
    /// Captured from BusWorking in SetDefaultCam and reapplied whenever the follow camera becomes
    /// active again.
    /// </summary>
    private float defaultDistance, defaultHeight;
    GameObject player;
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened controller.
    /// </summary>
    public static CameraController instance = null;

    void Awake()
    {
        instance = this;
    }
    public void SetDefaultCam(GameObject obj)
    {
        player = obj;
        campositions = obj.transform.Find("campos").gameObject;
        // Child 0 of "campos" is the default follow anchor, and ReverseCam and RotateCamAround
        // also turn it.
        smooth.target = campositions.transform.GetChild(0).transform;
        defaultDistance = obj.GetComponent<BusWorking>().camDistance;
        defaultHeight = obj.GetComponent<BusWorking>().camHeight;
        smooth.distance = defaultDistance;
        smooth.height = defaultHeight;
        obj.GetComponent<BusWorking>().Character.SetActive(true);
        obj.GetComponent<BusWorking>().Hands.SetActive(false);
    }
    public void ReverseCam(bool isReverse)
    {
        // A 180 degree turn about Y makes the follow camera view the vehicle from the opposite
        // side; false puts the rotation back to zero.
        if (isReverse)
        {
            campositions.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 180, 0);
        }
        else
        {
            campositions.transform.GetChild(0).transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }
    IEnumerator RotateCamAround()
    {
        while (rotatecam)
        {
            // Turns 35 degrees per second about the world up axis through the anchor's own
            // position, so it spins in place; at 60 fps that is about 0.58 degrees per frame.
            campositions.transform.GetChild(0).transform.RotateAround(campositions.transform.GetChild(0).transform.position, Vector3.up, 35 * Time.deltaTime);
            yield return null;
        }
    }
    public void CamPosForPassengers(GameObject obj)
    {
        smooth.target = obj.transform;
    }
    public void RotateCam(GameObject obj)
    {
        smooth.gameObject.SetActive(true);
        campositions.transform.GetChild(1).gameObject.SetActive(false);
        campositions = obj.transform.Find("campos").gameObject;
        smooth.target = campositions.transform.GetChild(4).transform;
        smooth.distance = defaultDistance;
        smooth.height = defaultHeight;
        rotatecam = true;
        StartCoroutine("RotateCamAround");
    }
    /// <summary>
    /// Reapplies the view for the current camnum without advancing it, using the same two branches
    /// as CamBtnClick.
    /// </summary>
    public void ResetCamPosition()
    {
        if (camnum == 1)
        {
            smooth.gameObject.SetActive(false);
            campositions.transform.GetChild(camnum).gameObject.SetActive(true);
            player.GetComponent<BusWorking>().Character.SetActive(false);
            player.GetComponent<BusWorking>().Hands.SetActive(true);
        }
        else
        {
            smooth.distance = defaultDistance;
            smooth.height = defaultHeight;
            smooth.gameObject.SetActive(true);
            campositions.transform.GetChild(1).gameObject.SetActive(false);
            smooth.target = campositions.transform.GetChild(camnum).transform;
            player.GetComponent<BusWorking>().Character.SetActive(true);
            player.GetComponent<BusWorking>().Hands.SetActive(false);
        }
    }
    public void SetDoorCam()
    {
        smooth.gameObject.SetActive(true);
        campositions.transform.GetChild(1).gameObject.SetActive(false);
        smooth.target = campositions.transform.GetChild(2).transform;
        smooth.distance = defaultDistance;
        smooth.height = defaultHeight;
        player.GetComponent<BusWorking>().Character.SetActive(true);
        player.GetComponent<BusWorking>().Hands.SetActive(false);
    }
    public void cambtnpressed(GameObject obj)
    {
        // Shrinks the pressed button to 80% as feedback; cambtnUnpressed restores scale 1.
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
    } 
    public void cambtnUnpressed(GameObject obj)
    {
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
    } 
    public void CamBtnClick()
    {
        // Wraps around the container's children: with five children, repeated clicks step camnum
        // 1, 2, 3, 4, then back to 0.
        if(camnum<campositions.transform.childCount-1)
        {
            camnum++;
        }
        else
        {
            camnum = 0;
        }
        Debug.Log("cam num : " + camnum);
        // Index 1 is the view where the follow camera is off and that child object is enabled,
        // with the hands shown and the character body hidden.
        if (camnum == 1)
        {
            smooth.gameObject.SetActive(false);
            campositions.transform.GetChild(camnum).gameObject.SetActive(true);
            player.GetComponent<BusWorking>().Character.SetActive(false);
            player.GetComponent<BusWorking>().Hands.SetActive(true);
        }
        else
        {
            smooth.distance = defaultDistance;
            smooth.height = defaultHeight;
            smooth.gameObject.SetActive(true);
            // Child 1 has to be switched off when leaving index 1, because the other branch
            // enabled it.
            campositions.transform.GetChild(1).gameObject.SetActive(false);
            smooth.target = campositions.transform.GetChild(camnum).transform;
            player.GetComponent<BusWorking>().Character.SetActive(true);
            player.GetComponent<BusWorking>().Hands.SetActive(false);
        }
    }
}
