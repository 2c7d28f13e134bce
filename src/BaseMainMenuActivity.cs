/*
 * Base activity for the main menu. Awake finds the MainMenuGUI object, fills the palette through
 * the overridable FillColors, hands that palette to the GUI and wires the four buttons to this
 * object's methods by name. init and finish show or hide the menu only when the base Activity
 * accepts the call. The exit button opens a two-button popup that names Exit as the method to send
 * back to this object, and Exit quits the application.
 */
using UnityEngine;

public abstract class BaseMainMenuActivity : Activity
{

	public MainMenuGUI MainMenuGUI_Control;

	protected Color colorHeaderBar, colorLearnBar, colorExercisesBar, colorOptionsBar, colorOptionsButton, colorText;

	
	void Awake () {
		MainMenuGUI_Control = GameObject.Find ("MainMenuGUI").GetComponent<MainMenuGUI>();
		FillColors();
		MainMenuGUI_Control.SetColors(colorHeaderBar, colorLearnBar, colorExercisesBar, colorOptionsBar, colorOptionsButton, colorText);
		// These strings must match the method names below exactly, since the buttons reach them by
		// name.
		MainMenuGUI_Control.configureAllButtons(gameObject, "learnButtonMethod", "exercisesButtonMethod", "optionsButtonMethod", "ExitButtonMethod");
	}
	
	public override bool init()
	{
		if(!base.init()) return false;
		setState = State.OPENING;
		
		MainMenuGUI_Control.show();
		unfreeze();
		return true;
	}
	
	public override bool finish()
	{
		if(!base.finish()) return false;
		setState = State.CLOSING;

		MainMenuGUI_Control.hide();
		return true;
	}

	protected virtual void learnButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
	}

	protected virtual void exercisesButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
	}

	protected virtual void optionsButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
	}

	private void ExitButtonMethod()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

		PopupActivity.instance.ShowPopupTwoButtons(Language.Get("exit_message", "General"), gameObject, "Exit");
	}

	protected virtual void FillColors()
	{
		colorHeaderBar= Color.white;
		colorLearnBar= Color.white;
		colorExercisesBar= Color.white;
		colorOptionsBar= Color.white;
		colorOptionsButton= Color.white;
		colorText= Color.white;
	}

	private void Exit()
	{
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

			Debug.Log ("Exit app.");
		Application.Quit();

	}
}
