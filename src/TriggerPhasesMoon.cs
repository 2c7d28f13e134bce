/*
 * Reports Moon phase positions when a collider tagged CelestBody enters this trigger. The open
 * moon menu and exercise receive keyMoonPhase.
 */
using UnityEngine;

public class TriggerPhasesMoon : MonoBehaviour {

    [Header("Moon Properties")]
    public int IdMoonPhase = 0;
    public bool AvoidFirstTrigger = false;
    public string keyMoonPhase = string.Empty;
    
    
    void OnTriggerEnter(Collider other) {
        // With AvoidFirstTrigger set, the first entry of any collider is ignored and clears the
        // flag, so only later entries report.
        if(!AvoidFirstTrigger)
        {
            if(other.tag == "CelestBody")
            {
                if (MenuMoonActivity.instance.state == Activity.State.OPENED)
                    MenuMoonActivity.instance.OnMoonPhaseEnterTrigger(IdMoonPhase, keyMoonPhase, other.gameObject);


                if (InteractiveExerciseActivity.instance.state == Activity.State.OPENED)
                    InteractiveExerciseActivity.instance.SetPhaseKey(keyMoonPhase);
            }
        }else
        {
            AvoidFirstTrigger = false;
        }
    }

}
