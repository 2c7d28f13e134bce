using UnityEngine;

public class LookAt : MonoBehaviour {

	public GameObject obj;
	private Vector3 lookRot = new Vector3(0,0,0);
	
	void Start () {
	
	}
	
	
	
	void LateUpdate () {
		
		lookRot = new Vector3(obj.transform.position.x, transform.position.y, obj.transform.position.z );
		
		transform.LookAt(lookRot);

	}
}
