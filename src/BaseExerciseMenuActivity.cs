/*
 * Base for exercise-menu activities: on Awake it finds the ExerciseMenuGUI object by name and
 * resets its colours to white, and subclasses recolour it through SetColors.
 */
using UnityEngine;

public class BaseExerciseMenuActivity : Activity {

    protected ExerciseMenuGUI ExerciseMenuGUI_Control;

	// Use this for initialization
	void Awake () {
        ExerciseMenuGUI_Control = GameObject.Find("ExerciseMenuGUI").GetComponent<ExerciseMenuGUI>();
		SetColors(Color.white, Color.white, Color.white, Color.white);
	}
	
	public override bool init() {
        return base.init();
	}
	
	public override bool finish() {
        return base.finish();
	}
	
	/// <summary>
	/// Does nothing when Awake found no ExerciseMenuGUI component.
	/// </summary>
	protected void SetColors(Color32 colorBackground, Color32 colorHeaderBar, Color32 colorHeaderText, Color32 colorStuff){
		if(ExerciseMenuGUI_Control != null)
			ExerciseMenuGUI_Control.SetColors(colorBackground, colorHeaderBar, colorHeaderText, colorStuff);
	}
}
