/*
 * Walks a passenger toward the object tagged "door" each frame, and hides it once a forward ray
 * hits the player. It then counts the passenger as loaded in checkparking's static counter, plays
 * the dollar animation and adds cash. checkparking's characterDelay enables these passengers one
 * at a time.
 */
using DG.Tweening;
using EVP;
using UnityEngine;
using UnityEngine.UI;

public class characterMovement : MonoBehaviour
{
    GameObject door;
    bool done;
    public GameObject dollar;
    public Text cashtext;
    RaycastHit hit;
    void Start()
    {

    }

    void Update()
    {
        door = GameObject.FindGameObjectWithTag("door");
        gameObject.GetComponent<Animation>().Play("Move_Walk225");
        // Moves at most 0.06 units per frame, so speed follows frame rate: about 3.6 units per
        // second at 60 fps.
        transform.position = Vector3.MoveTowards(transform.position, door.transform.position, 0.06f);
        Debug.DrawRay(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.forward);
        // The ray starts 1.5 units above the pivot and reaches 1 unit forward.
        if (Physics.Raycast(new Vector3(transform.position.x, transform.position.y + 1.5f, transform.position.z), transform.forward, out hit, 1f))
        {
            if (hit.transform.tag == "Player")
            {
                gameObject.SetActive(false);
                checkparking.passengerloadcount++;
                if (!dollar.GetComponent<Animation>().isPlaying)
                    dollar.GetComponent<Animation>().Play();
                // Adds 1000 to the stored "cash" value; GetInt returns 0 when the key is absent,
                // so the first reward gives 1000.
                PlayerPrefs.SetInt("cash", PlayerPrefs.GetInt("cash") + 1000);
                cashtext.text = PlayerPrefs.GetInt("cash").ToString();
            }
        }
    }
}
