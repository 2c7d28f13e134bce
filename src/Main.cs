/*
 * Entry point: Start detects the platform and caches the celestial and exercise data. It then runs
 * the first-init preference checks, finds the orthographic camera and initialises the AR, sound,
 * main and debug singletons in that order. The static helpers then show or hide that shared
 * camera.
 */
using UnityEngine;

// Script containing the main
public class Main : MonoBehaviour 
{
	// Debug Mode
	static public bool IsDebugMode = false;
	// Main Orthographic Camera 
	static public Camera MainCameraOrthographic = null;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		AppPlayerPrefs.checkFirstInit ();

		//2 Detect platform (Android / .. / Standalone)
		Platform.detectPlatform();

		
		//3 Cache and instantiate (if option is active) CSV file "Celest_data" from Resources folder
		SolarSystemData.CacheDataAndInstantiation("Celest_data");
		ExerciseData.CacheTestExercise ();
		ExerciseData.CacheTrueFalseExercise ();
		
		// Check first init
		SolarSystemPlayerPrefs.checkFirstInit ();
		AppPlayerPrefs.checkFirstInit ();
		
		// Initilize Main orthographic cam
		MainCameraOrthographic = GameObject.Find ("/noARCamera").GetComponent<Camera>();

		// Initialize marker 3d object wrapper
		SolarSystemAR.GetInstance().Init();

		// Initialize sound instance
		SoundManagerActivity.instance.init ();
		
		// Initialize main instance
		MainActivity.instance.init ();
		
		// Initialize debug instance
		DebugActivity.instance.init ();
	}
	
	static public void DisableAllCameras()
	{
		// Only the orthographic camera is affected, and the null check makes this a no-op before
		// Start has assigned it.
		if(MainCameraOrthographic != null)
			MainCameraOrthographic.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// This has no null check, so it must not run before Main.Start has assigned the camera.
	/// </summary>
	static public void EnableOrthograpicCamera( Vector3 pos, Quaternion rot, float sizeCamera )
	{
		MainCameraOrthographic.transform.position = pos;
		MainCameraOrthographic.transform.rotation = rot;
		// The size is held in the range 5 to 20: a request of 30 becomes 20, and 2 becomes 5.
		MainCameraOrthographic.orthographicSize = Mathf.Clamp(sizeCamera, 5, 20);
		if(!MainCameraOrthographic.gameObject.activeInHierarchy)
			MainCameraOrthographic.gameObject.SetActive(true);
	}
	
	
	// Update is called once per frame
	void Update () 
	{
	}
}
