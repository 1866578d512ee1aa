/*
 * Tilts the object about its z axis to follow the device's roll, read from the accelerometer,
 * while keeping x and y as they are.
 */
using UnityEngine;

public class gyroCamera : MonoBehaviour {
	void Update ()
	{
		float zeta = Mathf.Atan2(Input.acceleration.z, Input.acceleration.y);
		float yAngle = Mathf.Sqrt(Mathf.Pow(Input.acceleration.y, 2) + Mathf.Pow(Input.acceleration.z,2));
		// Roll is atan2 of x against the length of the y,z components.
		float zAngle = Mathf.Atan2(Input.acceleration.x, yAngle);
		float xVal = zeta * Mathf.Rad2Deg + 180;
		float yVal = -zAngle * Mathf.Rad2Deg;
		// LerpAngle closes deltaTime*2.5 of the gap each frame and takes the short way around 360.
		float zVal = Mathf.LerpAngle(transform.eulerAngles.z, yVal, Time.deltaTime * 2.5f);
		
		Vector3 rot = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, zVal);
		transform.eulerAngles = rot;
	}
}
