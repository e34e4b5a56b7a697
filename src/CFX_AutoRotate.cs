using UnityEngine;

//Simple automatic rotation for CFX demo

public class CFX_AutoRotate : MonoBehaviour {
	public Vector3 rotation;
	public Space space = Space.Self;
	void Update () {
		// Rotation is in degrees per second; deltaTime keeps it frame-rate independent.
		transform.Rotate(rotation * Time.deltaTime, space);
	}
}
