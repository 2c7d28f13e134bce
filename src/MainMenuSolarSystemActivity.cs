/*
 * Runs the solar-system main menu. Awake finds the menu and options panels under the UI root and
 * wires their buttons to this object's handlers. init and finish show or hide the menu and add or
 * remove the back handler on the exit-request event. Each section button blocks input, finishes
 * this activity and opens another activity. The options buttons only record choices;
 * saveButtonMethod applies them, and reset asks through a popup before wiping saved preferences
 * and quitting.
 */
using UnityEngine;

public class MainMenuSolarSystemActivity : Activity {
	protected static Activity _instance;
	private MainMenuSolarSystemGUI _mainMenuSSGUI;
	private SolarSystemOptionsGUI _optionsGUI;
	/// <summary>
	/// True from optionsButtonMethod until saveButtonMethod; backButtonMethod uses it to choose
	/// between closing options and offering to exit.
	/// </summary>
	private bool _isOptionsShow;

	public enum LanguagesOptions
	{
		None,
		Spanish,
		English,
		Arabian
	}
	/// <summary>
	/// Starts as None, and saveButtonMethod has no None case, so saving before any language button
	/// is pressed keeps the current language.
	/// </summary>
	public LanguagesOptions languageSelected;

	public enum SoundOptions
	{
		On,
		Off
	}
	/// <summary>
	/// Starts as On, the first member, so saving without pressing a sound button unmutes.
	/// </summary>
	public SoundOptions soundOption;

	public static MainMenuSolarSystemActivity instance {
		get{ return (MainMenuSolarSystemActivity)getInstanceFromParent("MainMenuSolarSystemActivity", ref _instance); }
	}

	void Awake()
	{
		_mainMenuSSGUI = GameObject.Find ("/UI Root/Camera/MainMenuSolarSystem").GetComponent<MainMenuSolarSystemGUI> ();
		// Handler names are passed as strings and match methods defined below in this class.
		_mainMenuSSGUI.ConfigureButtons (gameObject,"sunButtonMethod","earthButtonMethod","moonButtonMethod","planetsButtonMethod","achivementsButtonMethod","satellitesButtonMethod","optionsButtonMethod","backButtonMethod");
		_optionsGUI = GameObject.Find ("/UI Root/Camera/SolarSystemOptionsGUI").GetComponent<SolarSystemOptionsGUI> ();
		_optionsGUI.ConfigureButtons (gameObject,"spanishButtonMethod","englishButtonMethod","arabianButtonMethod","soundOnButtonMethod","soundOffButtonMethod","saveButtonMethod","resetDataButtonMethod");
	}

	public override bool init()
	{
		if (!base.init ()) {
			return false;
		}
		// finish removes this same handler, so each successful init and finish pair leaves the
		// event as it was.
		ActivityManager.getInstance ().OnExitRequestTrigger += backButtonMethod;

		_mainMenuSSGUI.show ();
		_mainMenuSSGUI.showLabels (true);
		_isOptionsShow = false;
		// Re-enables the buttons that a section button blocked before leaving this menu.
		_mainMenuSSGUI.BlockButtons (false);
		unfreeze ();

		setState = State.OPENED;

		return true;
	}

	public override bool finish()
	{
		if (!base.finish ()) {
			return false;
		}

		ActivityManager.getInstance ().OnExitRequestTrigger -= backButtonMethod;

		_mainMenuSSGUI.hide ();
		freeze ();

		setState = State.CLOSED;

		return true;
	}

	void Update () {}


	void backButtonMethod()
	{
		// With options open, back acts as save and closes the panel instead of offering to exit.
		if (_isOptionsShow) {
			SoundManagerActivity.instance.PlaySound (SoundManagerActivity.back);
			saveButtonMethod ();
		} else if (Platform.type != Platform.Type.IPHONE) {
			SoundManagerActivity.instance.PlaySound (SoundManagerActivity.back);
			PopupActivity.instance.ShowPopupTwoButtons(Language.Get("exit_message","General"),gameObject , "onAcceptPopup", true, gameObject, "onCancelPopup", null, null);
		}	
	}
	
	public void onAcceptPopup()
	{
		PopupActivity.instance.ClosePopup ();
		Application.Quit();
	}
	
	public void onCancelPopup()
	{	
		PopupActivity.instance.ClosePopup ();
	}

	void earthButtonMethod()
	{
		// Buttons are blocked before finish and are re-enabled only when init runs again.
		_mainMenuSSGUI.BlockButtons (true);
		finish();
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.change_menu);
		MenuEarthActivity.instance.PreloadObjects ();
	}

	void sunButtonMethod()
	{	
		_mainMenuSSGUI.BlockButtons (true);
		finish();
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.change_menu);
		MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.STARS_MENU);
	}
	
	void moonButtonMethod()
	{	
		_mainMenuSSGUI.BlockButtons (true);
		finish();
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.change_menu);
		MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.MOON_MENU);
	}
	
	void planetsButtonMethod()
	{	
		_mainMenuSSGUI.BlockButtons (true);
		finish();
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.change_menu);
		MenuPlanetsActivity.instance.PreloadObjects ();
	}

	void achivementsButtonMethod()
	{
		_mainMenuSSGUI.BlockButtons (true);
		finish();
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.change_menu);
		MenuExercicesActivity.instance.init ();
	}

	void satellitesButtonMethod()
	{	
		_mainMenuSSGUI.BlockButtons (true);
		finish();
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.change_menu);
		MenuSatellitesActivity.instance.init();
	}

	void optionsButtonMethod()
	{
		// The main menu stays shown and active underneath; only _isOptionsShow changes how back
		// behaves.
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.change_menu);
		_isOptionsShow = true;
		_optionsGUI.show ();
	}

	void spanishButtonMethod()
	{
		languageSelected = LanguagesOptions.Spanish;
		_optionsGUI.PressLanguageButton (languageSelected);
	}
	
	void englishButtonMethod()
	{
		languageSelected = LanguagesOptions.English;
		_optionsGUI.PressLanguageButton (languageSelected);
	}
	
	void arabianButtonMethod()
	{
		languageSelected = LanguagesOptions.Arabian;
		_optionsGUI.PressLanguageButton (languageSelected);
	}
	
	void soundOnButtonMethod()
	{
		soundOption = SoundOptions.On;
		_optionsGUI.PressSoundButton (soundOption);
	}
	
	void soundOffButtonMethod()
	{
		soundOption = SoundOptions.Off;
		_optionsGUI.PressSoundButton (soundOption);
	}

	void saveButtonMethod()
	{	
		switch(languageSelected)
		{
			case LanguagesOptions.Spanish:
			Language.SwitchLanguage ("ES");
			break;
			case LanguagesOptions.English:
			Language.SwitchLanguage ("EN");
			break;
			case LanguagesOptions.Arabian:
			Language.SwitchLanguage ("AR");
			break;
		}
		// Off both mutes and stops sounds already playing, while On only unmutes.
		switch(soundOption)
		{
			case SoundOptions.On:
			SoundManagerActivity.instance.Mute (false);
			break;
			case SoundOptions.Off:
			SoundManagerActivity.instance.Mute (true);
			SoundManagerActivity.instance.StopAllSounds();
			break;
		}
		// Refreshes the main menu after the new language and sound settings are applied, then
		// closes the options panel.
		_mainMenuSSGUI.refresh ();
		_optionsGUI.hide ();	
		_isOptionsShow = false;
	}
	
	public void resetDataButtonMethod()
	{	
		SoundManagerActivity.instance.PlaySound (SoundManagerActivity.back);
		// Accepting goes to onAcceptResetPopup; cancelling reuses onCancelPopup, which only closes
		// the popup.
		PopupActivity.instance.ShowPopupTwoButtons (Language.Get("reset_popup","Options"), gameObject, "onAcceptResetPopup", true, gameObject, "onCancelPopup",null, null);	
	}
	
	public void onAcceptResetPopup()
	{	
		PopupActivity.instance.ClosePopup ();
		// Deletes every saved PlayerPrefs key, not only this menu's settings, then quits the
		// application.
		PlayerPrefs.DeleteAll ();
		Application.Quit();
	}
}
