/*
 * Each LateUpdate, turns this object to face ObjectToLookAt, skipping frames where none is
 * assigned.
 */
using UnityEngine;

public class LookAtObjectBlockRoom : MonoBehaviour {

	public Transform ObjectToLookAt;
	
	void Start () {
	
	}
	
	
	
	void LateUpdate () {
		
		if(ObjectToLookAt != null) {
			transform.LookAt(ObjectToLookAt);
		}
		

	}
}
