/*
 * Tells the SeasonController when this object's trigger enters a collider named after March, June,
 * September or December, passing that collider's full name.
 */
using UnityEngine;

public class seasonDetector : MonoBehaviour {

    public SeasonController seasonController;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Other names are ignored, and because the checks run in order, a name holding two months
    /// reports only once.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.name.Contains("March"))
        {
            seasonController.seasonChanged(col.name);
        }

        else if (col.name.Contains("June"))
        {
            seasonController.seasonChanged(col.name);
        }

        else if (col.name.Contains("September"))
        {
            seasonController.seasonChanged(col.name);
        }

        else if (col.name.Contains("December"))
        {
            seasonController.seasonChanged(col.name);
        }
    }
}
