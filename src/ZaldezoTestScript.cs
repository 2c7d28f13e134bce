/*
 * Startup script that runs the first-launch preference check and caches the "Celest_data" data in
 * Awake. In Start, it turns on both the spin and the orbit of the season system.
 */
using UnityEngine;

public class ZaldezoTestScript : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		AppPlayerPrefs.checkFirstInit();
		SolarSystemData.CacheDataAndInstantiation("Celest_data");
	}

	void Start () 
	{
		// Needs a scene object named "SeasonSystem" with a SeasonController.
		GameObject.Find("SeasonSystem").GetComponent<SeasonController>().enableRotation(true);
		GameObject.Find("SeasonSystem").GetComponent<SeasonController>().enableTraslation(true);
	}
	
	// Update is called once per frame
	void Update () {

	}


}
