/*
 * A MonoBehaviour whose Update has an empty body, so it does nothing each frame.
 */
using UnityEngine;

public class VuforiaPositionAdjust : MonoBehaviour {

	void Update ()
    {
	}
}
