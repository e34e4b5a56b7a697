/*
 * Pauses the parent Animation's "Car15" clip while a collider whose name contains "Car" stays in
 * this trigger, then resumes it fifteen seconds later. CarInFront stays false during the wait, so
 * repeated stay calls don't restart the timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarControl : MonoBehaviour {
	bool CarInFront = true;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerStay (Collider obj)
	{

        if ((obj.name.Contains("Car")) && (CarInFront))
        {
            gameObject.GetComponentInParent<Animation>()["Car15"].speed = 0f;
            CarInFront = false;
            StartCoroutine(VehicleBackOnTrack());
        }
			

	}

		IEnumerator VehicleBackOnTrack()
	{
		yield return new WaitForSeconds(15);
		gameObject.GetComponentInParent<Animation>()["Car15"].speed = 1f;			
		CarInFront = true;

	}


}
