/*
 * After other updates each frame, yaws this object toward obj, using its own height so it never
 * tilts.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {

	public GameObject obj;
	private Vector3 lookPoint = new Vector3(0,0,0);
	
	void Start () {
	
	}
	
	
	
	void LateUpdate () {
		
		lookPoint = new Vector3(obj.transform.position.x, transform.position.y, obj.transform.position.z );
		
		transform.LookAt(lookPoint);

	}
}
