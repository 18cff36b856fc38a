/*
 * Component whose only method, Start, is empty; it keeps no state.
 */
using UnityEngine;
using SWS;
using UnityStandardAssets.Vehicles.Car;

public class TraficCarManager : MonoBehaviour {


	void Start () {
		
	}
}
