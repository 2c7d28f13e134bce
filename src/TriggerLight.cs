/*
 * Hides the mesh of any collider tagged "ObjectContinent" while it is inside this trigger and
 * shows it again when it leaves. It also keeps lContinents as a list of continent types with no
 * duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerLight : MonoBehaviour {


    public List<InteractiveExerciseActivity.TYPECONTINENT> lContinents;

    void Start()
    {
        // Replaces any list set in the inspector with an empty one.
        lContinents = new List<InteractiveExerciseActivity.TYPECONTINENT>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "ObjectContinent")
        {
            // Assumes the tagged collider carries a MeshRenderer on the same object.
            other.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "ObjectContinent")
        {
            other.GetComponent<MeshRenderer>().enabled = true;
        }
    }

    /// <summary>
    /// Adds the type only if no entry matches, so each type appears at most once.
    /// </summary>
    void addContinent(ObjectContinet obj)
    {
        bool found = false;

        for (int i = 0; i < lContinents.Count && !found; i++ )
        {
            if (lContinents[i] == obj.TypeContinent)
            {
                found = true;
            }
        }

        if (!found)
        {
            lContinents.Add(obj.TypeContinent);
        }

    }

    /// <summary>
    /// Removes the first matching entry; since adds keep types unique, this removes the type
    /// completely.
    /// </summary>
    void removeContinent(ObjectContinet obj)
    {
        bool found = false;

        for (int i = 0; i < lContinents.Count && !found; i++)
        {
            if (lContinents[i] == obj.TypeContinent)
            {
                found = true;
            }
        }

        if (found)
        {
            lContinents.Remove(obj.TypeContinent);
        }
    }
}
