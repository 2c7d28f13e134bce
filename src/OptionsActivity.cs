/*
 * Runs the options screen as a singleton Activity over an OptionsGUI found by name in Awake. Start
 * wires the sound toggle's change event to saveSoundOptions and binds the three language buttons
 * to the private handlers below by method name. init paints and shows the GUI, and finish hides
 * it; freeze and unfreeze are forwarded to the GUI. A language handler returns early for the
 * current language; otherwise it shows a loading message and starts a coroutine. That coroutine
 * waits a few frames, switches the highlight sprite, stores the language code, relabels the GUI
 * and reloads its saved states.
 */
using UnityEngine;
using System.Collections;

public abstract class OptionsActivity : Activity
{

	/// <summary>
	/// Backing field for instance, which getInstanceFromParent resolves under the name
	/// "OptionsActivity".
	/// </summary>
	protected static Activity _instance;

	protected OptionsGUI optionsGUI_Control;

	public delegate void OnBeginLoadingLanguage ();
	public OnBeginLoadingLanguage onBeginLoadingLanguage;

	public delegate void OnFinishLoadingLanguage ();
	public OnFinishLoadingLanguage onFinishLoadingLanguage;


	/// <summary>
	/// Makes saveSoundOptions ignore the first sound-toggle change after Awake, with no sound and
	/// no save.
	/// </summary>
	protected bool firstInitialization = true;

	public static OptionsActivity instance {
		get {
			return (OptionsActivity) OptionsActivity.getInstanceFromParent ("OptionsActivity", ref OptionsActivity._instance);
		}
	}


	private void Start () {
		EventDelegate.Add(optionsGUI_Control.toggleSound.onChange, saveSoundOptions);

        // These strings must match the private handler names below; renaming a handler silently
        // breaks its button.
        optionsGUI_Control.SetButtonsLanguage(this.gameObject, "spanishLanguageButtonMethod", "englishLanguageButtonMethod", "arabicLanguageButtonMethod");
	}


	private void Awake ()
	{
		// GameObject.Find returns only active objects, so an active object named "OptionsGUI" must
		// exist when Awake runs.
		optionsGUI_Control = GameObject.Find ("OptionsGUI").GetComponent<OptionsGUI> ();

		firstInitialization = true;
	}

	public override bool init ()
	{
		if (!base.init())
			return false;

		// Applies the palette stored by FillColors, so FillColors has to run before init for
		// custom colors to show.
		optionsGUI_Control.SetColors();
		optionsGUI_Control.show ();

        optionsGUI_Control.SetLoadingText(false);


		setState = State.OPENED;

		return true;
	}

	public override bool finish ()
	{
		if (!base.finish())
			return false;
		
		optionsGUI_Control.hide ();
		
		setState = State.CLOSED;
		
		return true;
	}

	public override void freeze ()
	{
		// The GUI freezes before the base activity and unfreezes after it, the reverse order.
		optionsGUI_Control.freeze ();
		base.freeze ();
	}
	
	public override void unfreeze ()
	{
		base.unfreeze ();
		optionsGUI_Control.unfreeze();
	}



    private void spanishLanguageButtonMethod()
    {

        // Selecting the current language does nothing: no sound, no loading message, no reload.
        if (AppPlayerPrefs.language == "ES")
        {
            return;
        }
        
        // The enum name, for example "ES", becomes the suffix of the "loading_ES" text key in
        // SetLoadingText.
        optionsGUI_Control.SetLoadingText(true, AppPlayerPrefs.Languages.ES.ToString());
        
        StartCoroutine(saveLanguageCoroutine(AppPlayerPrefs.Languages.ES));
    }

    private void englishLanguageButtonMethod()
    {
        if (AppPlayerPrefs.language == "EN")
        {
            return;
        }
        
        optionsGUI_Control.SetLoadingText(true, AppPlayerPrefs.Languages.EN.ToString());
        
        StartCoroutine(saveLanguageCoroutine(AppPlayerPrefs.Languages.EN));
    }

    private void arabicLanguageButtonMethod()
    {

        if (AppPlayerPrefs.language == "AR")
        {
            return;
        }
        
        optionsGUI_Control.SetLoadingText(true, AppPlayerPrefs.Languages.AR.ToString());
        
        StartCoroutine(saveLanguageCoroutine(AppPlayerPrefs.Languages.AR));
    }
    
    IEnumerator saveLanguageCoroutine(AppPlayerPrefs.Languages lang)
    {
        
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
        
        // The loading indicator set by the handler stays up across these four frames before the
        // switch runs.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        
        switch (lang)
        {
            case AppPlayerPrefs.Languages.ES:
                optionsGUI_Control.spanishSprite.gameObject.SetActive(true);
                optionsGUI_Control.englishSprite.gameObject.SetActive(false);
                optionsGUI_Control.arabicBackground.gameObject.SetActive(false);
                
                // Stores the code that the early-return checks and OptionsGUI.refresh compare
                // against.
                AppPlayerPrefs.language = "ES";

                break;
            case AppPlayerPrefs.Languages.EN:
                optionsGUI_Control.spanishSprite.gameObject.SetActive(false);
                optionsGUI_Control.englishSprite.gameObject.SetActive(true);
                optionsGUI_Control.arabicBackground.gameObject.SetActive(false);
                
                AppPlayerPrefs.language = "EN";
                
                break;
            case AppPlayerPrefs.Languages.AR:

                optionsGUI_Control.spanishSprite.gameObject.SetActive(false);
                optionsGUI_Control.englishSprite.gameObject.SetActive(false);
                optionsGUI_Control.arabicBackground.gameObject.SetActive(true);

                AppPlayerPrefs.language = "AR";

                break;
            // Any other enum value falls back to English.
            default:
                optionsGUI_Control.spanishSprite.gameObject.SetActive(false);
                optionsGUI_Control.englishSprite.gameObject.SetActive(true);
                optionsGUI_Control.arabicBackground.gameObject.SetActive(false);
                
                AppPlayerPrefs.language = "EN";

                break;
        }
        
        // Relabels the GUI for the new language, hides the loading indicator, then updates the
        // current-language label and sound toggle.
        optionsGUI_Control.refresh();

        optionsGUI_Control.SetLoadingText(false);
        
        optionsGUI_Control.loadSavedStates();
    }

    /// <summary>
    /// Does the same steps as saveLanguageCoroutine, but all within the same frame and without the
    /// frame waits.
    /// </summary>
    void saveLanguage(AppPlayerPrefs.Languages lang)
    {

        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

        switch (lang)
        {
            case AppPlayerPrefs.Languages.ES:
                optionsGUI_Control.spanishSprite.gameObject.SetActive(true);
                optionsGUI_Control.englishSprite.gameObject.SetActive(false);
                optionsGUI_Control.arabicBackground.gameObject.SetActive(false);

                AppPlayerPrefs.language = "ES";

                break;
            case AppPlayerPrefs.Languages.EN:
                optionsGUI_Control.spanishSprite.gameObject.SetActive(false);
                optionsGUI_Control.englishSprite.gameObject.SetActive(true);
                optionsGUI_Control.arabicBackground.gameObject.SetActive(false);

                AppPlayerPrefs.language = "EN";

                break;
            case AppPlayerPrefs.Languages.AR:

                optionsGUI_Control.spanishSprite.gameObject.SetActive(false);
                optionsGUI_Control.englishSprite.gameObject.SetActive(false);
                optionsGUI_Control.arabicBackground.gameObject.SetActive(true);

                AppPlayerPrefs.language = "AR";

                break;
            default:
                optionsGUI_Control.spanishSprite.gameObject.SetActive(false);
                optionsGUI_Control.englishSprite.gameObject.SetActive(true);
                optionsGUI_Control.arabicBackground.gameObject.SetActive(false);
                
                AppPlayerPrefs.language = "EN";

                break;
        }

        optionsGUI_Control.refresh();

        optionsGUI_Control.SetLoadingText(false);

        optionsGUI_Control.loadSavedStates();
    }

	/// <summary>
	/// Called on each sound-toggle change. It reads the toggle through soundCheck, stores the
	/// setting and mutes or unmutes to match.
	/// </summary>
	void saveSoundOptions(){
		
		if(firstInitialization){
			firstInitialization = false;
			return;
		}
		
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

		if(optionsGUI_Control.soundCheck){
			AppPlayerPrefs.sound = true;
			SoundManagerActivity.instance.Mute(false);
		}else{
			AppPlayerPrefs.sound = false;
			SoundManagerActivity.instance.Mute(true);
		}
	}

	/// <summary>
	/// Only stores the colors on the GUI; nothing is repainted until OptionsGUI.SetColors runs, for
	/// example in init.
	/// </summary>
	public void FillColors(Color colorBackgroundP, Color colorHeaderBoxP, Color colorHeaderLabelP, Color colorSectionsP, Color colorToggleP, Color colorToggleTextP, Color colorIconsP, Color colorPopupBackgroundP, Color colorPopupSelectionP, Color colorPopupTextP, Color colorBlockedOptionP){

		optionsGUI_Control.colorBackground = colorBackgroundP;
		optionsGUI_Control.colorHeaderBox = colorHeaderBoxP;
		optionsGUI_Control.colorHeaderLabel = colorHeaderLabelP;
		optionsGUI_Control.colorSections = colorSectionsP;
		optionsGUI_Control.colorToggle = colorToggleP;
		optionsGUI_Control.colorToggleText = colorToggleTextP;
		optionsGUI_Control.colorIcons = colorIconsP;
		optionsGUI_Control.colorPopupBackground = colorPopupBackgroundP;
		optionsGUI_Control.colorPopupSelection = colorPopupSelectionP;
		optionsGUI_Control.colorPopupText = colorPopupTextP;
		optionsGUI_Control.colorBlockedOption = colorBlockedOptionP;
	}
}
