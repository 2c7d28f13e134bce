/*
 * Keeps the current season for each hemisphere and drives the Earth's orbit in the seasons scene.
 * seasonChanged is handed a month label, sets both seasons from it, raises OnSeasonChange and
 * stops the Earth's translation. In augmented reality mode the translation restarts on its own
 * after 2.5 seconds, while elsewhere it waits for Play. Both restarts happen only while
 * activeTranslation is true. Start must run before any enable call, because it is what finds the
 * Earth child.
 */
using UnityEngine;
using System.Collections;

public class SeasonController : MonoBehaviour {

    private GameObject earth;
    public delegate void onSeasonChange(Seasons hemisphereNorth, Seasons hemisphereSouth, string KeyPeriodSeason);
    public onSeasonChange OnSeasonChange;
    public enum Seasons {
        SPRING,
        SUMMER,
        AUTUM,
        WINTER
    }
    public Seasons northSeason;
    public Seasons southSeason;
    private bool _isInRAMode;

    public bool IsInRAMode {
        get {
            return _isInRAMode;
        }

        set {
            _isInRAMode = value;
        }
    }

    public bool activeTranslation = true;

    /// <summary>
    /// Matching is by substring, so a label such as "21 June" selects summer in the north. A label
    /// with no known month keeps the previous seasons, but the event still fires with it.
    /// </summary>
    public void seasonChanged(string month) {
        if (month.Contains ("March")) {
            northSeason = Seasons.SPRING;
            southSeason = Seasons.AUTUM;
        } else if (month.Contains ("June")) {
            northSeason = Seasons.SUMMER;
            southSeason = Seasons.WINTER;
        } else if (month.Contains ("September")) {
            northSeason = Seasons.AUTUM;
            southSeason = Seasons.SPRING;
        } else if (month.Contains ("December")) {
            northSeason = Seasons.WINTER;
            southSeason = Seasons.SUMMER;
        }
        if (OnSeasonChange != null) {
            OnSeasonChange (northSeason, southSeason, month);
        }

        enableTraslation (false);
        if (_isInRAMode) {
            // The coroutine is started by name, so the string must match the relaunch method.
            StartCoroutine ("relaunch");
        }
    }


    // Use this for initialization
    void Start () {

        earth = transform.FindChildByName ("Earth").gameObject;
        enableRotation (true);
        activeTranslation = true;
        // Start clears this flag, so PrepareForRA only leaves it set when called after Start.
        _isInRAMode = false;
	}

    public void enableRotation(bool b) {
        earth.GetComponent<planetSeasonsMovements> ().enableRotation (b);
    }

    public void enableTraslation(bool b) {
        earth.GetComponent<planetSeasonsMovements> ().enableTranslation (b);
    }

    IEnumerator relaunch() {
        yield return new WaitForSeconds (2.5f);
        if(activeTranslation)
            enableTraslation (true);
    }

    public void Play() {
      if(activeTranslation)
            enableTraslation (true);
    }

    /// <summary>
    /// Turns off the Sun's halo, point light and mini camera and the scene's main camera, then
    /// marks the controller as in augmented reality mode.
    /// </summary>
    public void PrepareForRA() {
        Transform sun = transform.FindChild ("Sun");
        sun.FindChild ("Halo").gameObject.SetActive (false);
        sun.FindChild ("Point light").gameObject.SetActive (false);
        sun.FindChild ("sunRay").FindChild ("SeasoMiniCamera").gameObject.SetActive (false);
        transform.FindChild ("SeasonMainCamera").gameObject.SetActive (false);
        _isInRAMode = true;
    }
}
