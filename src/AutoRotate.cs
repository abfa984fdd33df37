/*
 * Spins the object about its enabled local axes, one full turn every speed seconds, by rebuilding
 * localRotation from elapsed time each frame.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour {
	float sumTime = 0.0f;
	public float speed = 0.5f;
	public bool xAxis = true;
	public bool yAxis = true;
	public bool zAxis = true;
		
	void Update()
	{
		if (sumTime < speed) {
			sumTime += Time.deltaTime;
		} else {
			sumTime = 0;
		}
		
		transform.localRotation = Quaternion.identity;
		
		// sumTime wraps from speed back to 0, so angle sweeps from 0 to 360; e.g., speed 0.5 and
		// sumTime 0.25 give 180 degrees.
		float angle = 360*sumTime/speed;
		if(xAxis && yAxis && zAxis)
			transform.localRotation = Quaternion.Euler (angle, angle, angle);
		else if(xAxis && yAxis)
			transform.localRotation = Quaternion.Euler (angle, angle, 0);
		else if(xAxis && zAxis)
			transform.localRotation = Quaternion.Euler (angle, 0, angle);
		else if(yAxis && zAxis)
			transform.localRotation = Quaternion.Euler (0, angle, angle);
		else if(xAxis)
			transform.localRotation = Quaternion.Euler (angle, 0, 0);
		else if(yAxis)
			transform.localRotation = Quaternion.Euler (0, angle, 0);
		else if(zAxis)
			transform.localRotation = Quaternion.Euler (0, 0, angle);

	}
}
