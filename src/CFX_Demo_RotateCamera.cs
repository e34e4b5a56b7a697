using UnityEngine;

//Simple demo script for rotating the scene camera.

public class CFX_Demo_RotateCamera : MonoBehaviour {

	void Update()
	{
		if(rotating)
			transform.RotateAround(rotationCenter.position, Vector3.up, speed*Time.deltaTime);
	}
	public Transform rotationCenter;
	public float speed = 30.0f;
	/// <summary>
	/// Static, so toggling it pauses or resumes every rotating camera together.
	/// </summary>
	public static bool rotating = true;
}
