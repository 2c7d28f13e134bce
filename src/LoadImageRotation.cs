using UnityEngine;

public class LoadImageRotation : MonoBehaviour {

    private float angleToRotate = -175.0f;
    
	void Update () {
        // Turns the object about Z at a steady 175 degrees per second, independent of frame rate.
        transform.Rotate(new Vector3(0, 0, angleToRotate) * Time.deltaTime);
    }
}
