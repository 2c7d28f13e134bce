/*
 * Spins the object about its own up axis, scaled by RotationFactor and frame time.
 */
using UnityEngine;

public class RotateSS : MonoBehaviour {

    public float RotationFactor;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.RotateAround(this.transform.up, RotationFactor * Time.deltaTime);
	}
}
