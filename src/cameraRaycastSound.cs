/*
 * Plays a tapped object's sound: a press raycasts from this camera and keeps the hit SoundTrigger
 * and the press position, and the release plays it only if the pointer barely moved.
 */
using UnityEngine;

public class cameraRaycastSound : MonoBehaviour {


    private SoundTrigger soundCom;
    private Camera camRay;

    private float minDist = 2.5f;
    private Vector3 hitDown = new Vector3(0,0,0);
    
	// Use this for initialization
	void Start () {
        camRay = camera;
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.GetMouseButtonDown(0))
        {
            soundCom = null;
            Ray ray = camRay.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;


            if (Physics.Raycast(ray, out hit))
            {
                soundCom = hit.collider.gameObject.GetComponent<SoundTrigger>();

                hitDown = Input.mousePosition;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (soundCom)
            {
                // Example: a press at (100,100) and a release at (102,101) are about 2.24 pixels
                // apart, within minDist 2.5, so the sound plays.
                if (Mathf.Abs((hitDown - Input.mousePosition).magnitude) <= minDist)
                {
                    soundCom.playSound();
                }

            }
        }
	}
}
