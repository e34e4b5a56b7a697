/*
 * Switches the player between walking and driving a vehicle. A collider on layer 8 entering the
 * trigger shows the ride button and stores this trigger's parent as the game manager's current
 * car. RideCarAmb and ToHumanBeing each show the loading tween and wait one second behind it. They
 * then swap cameras, UI panels, minimap target and zoom, character parenting and car physics, fire
 * the matching event, and toggle the tween again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using EVP;

public class RidingVehicle : MonoBehaviour {

	[SerializeField]
	public TriggerEvent InCar;

	[SerializeField]
	public TriggerEvent HumanBeing;

	public Button RideCar;

	public GameObject PlayerUI, CarUI;

	public GameObject MiniMap;

	public GameObject CarCam;

	public GameObject Car;

	public EasyTween Loading;

	public GameManager gm;


	private bool InCarBool;

	void Start () {
		
	}

	void Update () {
		
	}

	void OnTriggerEnter(Collider obj){
		if (obj.gameObject.layer == 8) {
			RideCar.gameObject.SetActive (true);

			// The trigger sits on a child of the vehicle, so its parent is the car being boarded.
			Car = this.gameObject.transform.parent.gameObject;

			gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
			gm.CurrentActiveCar = Car;
		}
	}

	void OnTriggerExit(Collider obj){
		if (obj.gameObject.layer == 8 && Car) {
			
			RideCar.gameObject.SetActive (false);
			// While riding, leaving the trigger keeps Car and CurrentActiveCar set, so
			// ToHumanBeingWait can still reach the car.
			if (!InCarBool) {
				Car = null;
				gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
				gm.CurrentActiveCar = Car;
			}
		}
	}

	public void RideCarAmb(){
		Loading.gameObject.SetActive (true);
		Loading.OpenCloseObjectAnimation ();
		StartCoroutine (RideCarAmbWait ());
	}

	/// <summary>
	/// The one-second wait lets the loading tween cover the screen before cameras and UI swap
	/// underneath it.
	/// </summary>
	IEnumerator RideCarAmbWait(){
		yield return new WaitForSeconds (1f);

		gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		CarCam.SetActive(true);
		gm.ThirdPersonCam.SetActive(false);
		gm.Character.gameObject.SetActive (false);
		CarUI.SetActive (true);
		PlayerUI.SetActive (false);

		gm.CurrentActiveCar.GetComponent<VehicleStandardInput> ().enabled = true;

		// Parenting the hidden character and third-person camera to the car makes them travel with
		// it, so they reappear near where the car stops.
		gm.Character.transform.parent = Car.transform;
		this.gameObject.transform.GetChild (0).gameObject.SetActive (false);
		this.gameObject.transform.GetChild (1).gameObject.SetActive (false);

		gm.ThirdPersonCam.transform.parent = Car.transform;

		// Physics drives the car only while ridden; ToHumanBeingWait sets it kinematic again so
		// the parked car stays put.
		gm.CurrentActiveCar.GetComponent<Rigidbody> ().isKinematic = false;

		MiniMap.GetComponent<bl_MiniMap> ().m_Target = Car;
		MiniMap.GetComponent<bl_MiniMap> ().PlayerCamera = CarCam;
		// The minimap zooms out to 20 for driving and back to 8 on foot.
		MiniMap.transform.GetChild (0).GetComponent<Camera> ().orthographicSize = 20f;

		CarCam.GetComponent<VehicleCameraController> ().target = Car.GetComponent<VehicleController> ().centerOfMass;

		InCar.Invoke ();
		InCarBool = true;

		Loading.OpenCloseObjectAnimation ();



	}

	public void ToHumanBeing(){
		Loading.gameObject.SetActive (true);
		Loading.OpenCloseObjectAnimation ();

		StartCoroutine(ToHumanBeingWait());
	}
	IEnumerator ToHumanBeingWait(){
		yield return new WaitForSeconds (1f);
		CarCam.SetActive(false);
		CarUI.SetActive (false);
		PlayerUI.SetActive (true);

		gm.ThirdPersonCam.SetActive(true);
		gm.Character.gameObject.SetActive (true);
	
		gm.Character.transform.parent = null;

		gm.ThirdPersonCam.transform.parent = null;
		this.gameObject.transform.GetChild (0).gameObject.SetActive (true);
		this.gameObject.transform.GetChild (1).gameObject.SetActive (true);
		gm.CurrentActiveCar.GetComponent<VehicleStandardInput> ().enabled = false;
		gm.CurrentActiveCar.GetComponent<Rigidbody> ().isKinematic = true;

		MiniMap.GetComponent<bl_MiniMap> ().m_Target = gm.Character;
		MiniMap.GetComponent<bl_MiniMap> ().PlayerCamera = gm.ThirdPersonCam;
		MiniMap.transform.GetChild (0).GetComponent<Camera> ().orthographicSize = 8f;

		HumanBeing.Invoke ();

		Loading.OpenCloseObjectAnimation ();

		InCarBool = false;

		// Disabling this object stops its coroutines, so it is the last step after everything else
		// is restored.
		this.gameObject.SetActive (false);
	}
	[Serializable]
	public class TriggerEvent : UnityEvent{};
		
}
