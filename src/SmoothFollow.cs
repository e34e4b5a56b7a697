using UnityEngine;
using UnityEngine.SceneManagement;

public class SmoothFollow : MonoBehaviour {

	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float angle;
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	/// <summary>
	/// With rotationDamping 3 at 60 fps, each frame closes about 5% of the remaining yaw gap.
	/// </summary>
	public float rotationDamping = 3.0f;
	public float viewAngle = 24.0f;
	public float rotateSensitivity  = 1f;
	void Start() {}

	void LateUpdate () {
		// Early out if we don't have a target
		if (!target)
			return;

		// Calculate the current rotation angles
		float targetRotationAngle = target.eulerAngles.y + angle;  
		float targetHeight = target.position.y + height;
		// LerpAngle takes the shorter way round, so crossing 0/360 degrees does not swing the
		// camera the long way.
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (
			currentRotationAngle, 
			targetRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, targetHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (
			0, 
			currentRotationAngle, 
			0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Only the damped yaw sets this offset. Height is replaced below, so distance is measured
		// flat.
		transform.position -= (currentRotation
		* Vector3.forward * distance);

		// Set the height of the camera
		transform.position = new Vector3(
			transform.position.x, 
			currentHeight, 
			transform.position.z);

		transform.LookAt (target);
		// After LookAt, pitch is forced to viewAngle and roll to zero, so only yaw follows the
		// target.
		transform.localEulerAngles = new Vector3(viewAngle, transform.localEulerAngles.y, 0);
	}

   } // class
