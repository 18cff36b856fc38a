/*
 * Pauses a path-following traffic car while an object tagged Player is inside its trigger.
 * Entering stops the SWS navMove and the rotateTyres spin on every child of Tyres, and leaving
 * resumes both. Collisions are only logged.
 */
using UnityEngine;

public class TrafficCars : MonoBehaviour {
	public GameObject Tyres;
	void OnTriggerEnter(Collider coll) {
		Debug.Log("traffic car : trigger with : " + coll.gameObject.tag);
        if (coll.gameObject.tag == "Player")
        {
            // Each direct child of Tyres must carry a rotateTyres component.
            GetComponent<SWS.navMove>().Stop();
            for (int i = 0; i < Tyres.transform.childCount; i++)
            {
                Tyres.transform.GetChild(i).GetComponent<rotateTyres>().isRotate = false;
            }
        }
	}

    void OnTriggerExit(Collider coll)
    {
        Debug.Log("traffic car : trigger with : " + coll.gameObject.tag);
        if (coll.gameObject.tag == "Player")
        {
            GetComponent<SWS.navMove>().Resume();
            for (int i = 0; i < Tyres.transform.childCount; i++)
            {
                Tyres.transform.GetChild(i).GetComponent<rotateTyres>().isRotate = true;
            }
        }
    }
	
	void OnCollisionEnter(Collision coll)
	{
		Debug.Log ("traffic car : Collide with : " + coll.gameObject.tag);
	}
}
