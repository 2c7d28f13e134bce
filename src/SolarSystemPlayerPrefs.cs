/*
 * Keeps first-run flags and the quiz percentage in PlayerPrefs, storing each bool as 1 or 0 and
 * saving after every write. checkFirstInit seeds the defaults once, guarded by its own stored
 * flag.
 */
using UnityEngine;

public static class SolarSystemPlayerPrefs{

	public static bool firstGalacticMap {

		// A missing key reads as 0, so every flag is false until it is written.
		get { return (PlayerPrefs.GetInt("firstGalacticMap") == 1) ? true : false ; }
		set { PlayerPrefs.SetInt("firstGalacticMap", value ? 1 : 0);
			  PlayerPrefs.Save();}
	}

	public static bool firstShowRobot {
		get { return (PlayerPrefs.GetInt("firstShowRobot") == 1) ? true : false ; }
		set { PlayerPrefs.SetInt("firstShowRobot", value ? 1 : 0);
			PlayerPrefs.Save();}
	}

	public static bool firstShowInfoEarth {
		get { return (PlayerPrefs.GetInt("firstShowInfoEarth") == 1) ? true : false ; }
		set { PlayerPrefs.SetInt("firstShowInfoEarth", value ? 1 : 0);
			PlayerPrefs.Save();}
	}

	public static bool firstShowInfoMoon {
		get { return (PlayerPrefs.GetInt("firstShowInfoMoon") == 1) ? true : false ; }
		set { PlayerPrefs.SetInt("firstShowInfoMoon", value ? 1 : 0);
			PlayerPrefs.Save();}
	}

	public static bool firstShowInfoPlanets {
		get { return (PlayerPrefs.GetInt("firstShowInfoPlanets") == 1) ? true : false ; }
		set { PlayerPrefs.SetInt("firstShowInfoPlanets", value ? 1 : 0);
			PlayerPrefs.Save();}
	}

	public static float PercentQuiz {
		get { return PlayerPrefs.GetFloat("PercentQuiz"); }
		set { PlayerPrefs.SetFloat("PercentQuiz", value);
			PlayerPrefs.Save();}
	}

	public static void checkFirstInit(){
		int first = PlayerPrefs.GetInt ("firstSolarSystemInit");
		// Runs only while firstSolarSystemInit is not 1; setting it at the end keeps later
		// launches from resetting these values.
		if (first != 1) {
			// The galactic map flag starts false while the show-once hints start true.
			firstGalacticMap=false;

			firstShowRobot=true;
			firstShowInfoEarth = true;
			firstShowInfoMoon = true;
			firstShowInfoPlanets = true;
			PercentQuiz = 0;

			AppPlayerPrefs.AR = false;
			PlayerPrefs.SetInt("firstSolarSystemInit",1);
			PlayerPrefs.Save ();
		}
	}

}
