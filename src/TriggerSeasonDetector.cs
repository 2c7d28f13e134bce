/*
 * Reports which season period the dragged planet is in: a collider tagged "ColliderDrag" entering
 * this trigger sets DragPlanet.CurrentPeriodTime to keyPeriodSeason, and leaving clears it to
 * empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerSeasonDetector : MonoBehaviour {

    public DragRoundPlanet DragPlanet;

    public string keyPeriodSeason;

    public bool ignoreFirstEnter;

    public Vector3 PositionToAttach;

    public List<string> list;

	void Start () {
	
	}
	

	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ColliderDrag")
        {
            if (DragPlanet != null)
            {
                DragPlanet.CurrentPeriodTime = keyPeriodSeason;
             
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "ColliderDrag")
        {
            // While ignoreFirstEnter is set, the next exit is skipped and the flag cleared, so
            // only later exits clear the period.
            if (ignoreFirstEnter)
            {
                ignoreFirstEnter = false;
            }
            else
            {
                Debug.Log(" OnTriggerExit "+keyPeriodSeason);

                if (DragPlanet != null)
                {
                    DragPlanet.CurrentPeriodTime = string.Empty;
                }
            }

        }
    }
}
