/*
 * Main menu panel stretched over the UI root. Awake caches the header label, the two section
 * labels and the exit button by child name, then hides the panel. refresh writes the uppercased
 * learn and exercise captions from the general language sheet. The owning activity calls SetColors
 * and configureAllButtons to theme and wire the menu.
 */
using UnityEngine;

public class MainMenuGUI : Gui {
	
	[HideInInspector]public UILabel headerLabel;
	UILabel learnLabel, exerciseLabel;
	GameObject exitButton;
	
	protected override void Awake()
	{
		base.Awake();

		GetComponent<UIPanel>().SetAnchor( NGUITools.GetRoot(gameObject), 0, 0, 0, 0 );
		
		headerLabel = this.getComponentInChildren<UILabel>("HeaderLabel");
		learnLabel = this.getComponentInChildren<UILabel>("LearnLabel");
		exerciseLabel = this.getComponentInChildren<UILabel>("ExercisesLabel");
		exitButton = getChild("ExitButton");

		hide();
	}

	public override void show()
	{
		base.show();

		Analytics.GetInstance().SendScreen("Main Menu");
	}

	public override void refresh()
	{
		base.refresh();

		learnLabel.text =    Language.Get("learn",    languageSheetGeneral).ToUpper();
		exerciseLabel.text = Language.Get("exercise", languageSheetGeneral).ToUpper();
	}
	
	/// <summary>
	/// Each button is looked up by child name on every call, except the exit button, which was
	/// cached in Awake. All four send their method name to parent.
	/// </summary>
	public void configureAllButtons(GameObject parent, string learnButtonMethod, string exercisesButtonMethod, string optionsButtonMethod, string exitButtonMethod)
	{
		ButtonSendMessage bSm_learn = transform.FindChildByName("LearnButton").GetComponent<ButtonSendMessage>();
		bSm_learn.target = parent;
		bSm_learn.message = learnButtonMethod;
		
		ButtonSendMessage buttSM_exercises = transform.FindChildByName("ExercisesButton").GetComponent<ButtonSendMessage>();
		buttSM_exercises.target = parent;
		buttSM_exercises.message = exercisesButtonMethod;
		
		ButtonSendMessage buttSM_options = transform.FindChildByName("OptionsButton").GetComponent<ButtonSendMessage>();
		buttSM_options.target = parent;
		buttSM_options.message = optionsButtonMethod;
		
		ButtonSendMessage buttSM_exit = exitButton.GetComponent<ButtonSendMessage>();
		buttSM_exit.target = parent;
		buttSM_exit.message = exitButtonMethod;
	}
	
	/// <summary>
	/// Sprites are found by child name, so these names must match the scene's child objects.
	/// </summary>
	public void SetColors(Color colorHeaderBar, Color colorLearnBar, Color colorExercisesBar, Color colorOptionsBar, Color colorOptionsButton, Color colorText)
	{
		this.getComponentInChildren<UISprite>("Header").color = colorHeaderBar;
		this.getComponentInChildren<UISprite>("LearnButton").color = colorLearnBar;
		this.getComponentInChildren<UISprite>("ExercisesButton").color = colorExercisesBar;
		this.getComponentInChildren<UISprite>("OptionsButton").color = colorOptionsBar;
		this.getComponentInChildren<UISprite>("OptionsSprite").color = colorOptionsButton;
	}
}
