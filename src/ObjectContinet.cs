/*
 * Holds a TYPECONTINENT value, which TriggerLight's continent list methods read from it.
 */
using UnityEngine;

public class ObjectContinet : MonoBehaviour {

    public InteractiveExerciseActivity.TYPECONTINENT TypeContinent;

	void Start () {
	
	}
	
	void Update () {
	
	}


}
