/*
 * Spins the object about the world axis axisRot at rotateSpeed degrees per second, independent of
 * frame rate.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SmoothRotation : MonoBehaviour {

	public float rotateSpeed=5.0f;
	public Vector3 axisRot=new Vector3( 0,1,0);
	
	void Start () {
	
	}

	void Update () {
		transform.Rotate( axisRot , rotateSpeed * Time.deltaTime, Space.World);
	}
}
