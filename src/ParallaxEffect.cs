/*
 * Shifts the object away from its starting position each frame by the device gyroscope attitude,
 * giving a tilt-driven parallax.
 */
using UnityEngine;

public class ParallaxEffect : MonoBehaviour {

	private float xTilt,yTilt;
	public float sensitivity = 10.0f;
	private Vector3 targetPos = Vector3.zero;
	private Vector3 originalPos = Vector3.zero;
	public float smoothSpeed = 1.0f;
	
	// Use this for initialization
	void Start () {
		originalPos = gameObject.transform.position;
	}

	void Update () {
		xTilt = Input.gyro.attitude.x;
		yTilt = -Input.gyro.attitude.y;
		
		// Example: sensitivity 10 and attitude x of 0.1 give a target 1 unit to the right;
		// smoothSpeed, clamped to 0..1 by Lerp, picks how far toward it the object sits.
		targetPos = new Vector3(originalPos.x + (xTilt * sensitivity), originalPos.y + (yTilt * sensitivity), originalPos.z);
		
		gameObject.transform.position = (Vector3.Lerp(originalPos, targetPos, smoothSpeed));
	}
}
