/*
 * Drives the options panel: picking a language, turning sound on or off, and resetting data. Awake
 * stretches the panel over the NGUI root, caches the title labels by child name, then hides the
 * panel. show() calls showOptions, which replays the description panel's scale tween and
 * highlights the current language and sound choice. Those choices are held in
 * MainMenuSolarSystemActivity.instance, which the panel reads and also writes. The panel only
 * updates visuals; clicks do nothing until the owner calls ConfigureButtons, which makes each
 * button send a named message to a parent object.
 */
using UnityEngine;

public class SolarSystemOptionsGUI : Gui
{
	public GameObject descrip_panel;
	public GameObject black_panel;
	
	// Language selector
	public GameObject LanguageMenu;
	private UILabel labelTitleLanguage;
	
	public GameObject SpanishButton;
	public GameObject SpanishButtonSelected;
	private UILabel labelTitleSpanishButton;
	public GameObject EnglishButton;
	public GameObject EnglishButtonSelected;
	private UILabel labelTitleEnglishButton;
	public GameObject ArabianButton;
	public GameObject ArabianButtonSelected;
	private UILabel labelTitleArabianButton;
	// Sound Selector
	public GameObject SoundMenu;
	private UILabel labelTitleSound;
	public GameObject SoundOnButton;
	private UILabel labelTitleSoundOnButton;
	public GameObject SoundOffButton;
	private UILabel labelTitleSoundOffButton;
	
	// show reset data label
	public UILabel LabelResetData;
	// button for reset data
	public ButtonSendMessage ButtonResetData;

	protected override void Awake()
	{
		base.Awake();
		// Zero offsets on every side make the panel fill the root, whatever the screen size.
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);

		// These lookups rely on the exact child names in the prefab hierarchy, so renaming a child
		// breaks the cached label.
		labelTitleLanguage	= LanguageMenu.transform.FindChildByName("LanguageLabel").GetComponent<UILabel>();
		labelTitleSound = SoundMenu.transform.FindChildByName("SoundLabel").GetComponent<UILabel>();
		labelTitleSpanishButton = SpanishButton.transform.FindChildByName("labelTitleSpanishButton").GetComponent<UILabel>();
		labelTitleEnglishButton	= EnglishButton.transform.FindChildByName("labelTitleEnglishButton").GetComponent<UILabel>();
		labelTitleArabianButton	= ArabianButton.transform.FindChildByName("labelTitleArabianButton").GetComponent<UILabel>();

		labelTitleSoundOnButton	= SoundOnButton.transform.FindChildByName("labelTitleSoundOnButton").GetComponent<UILabel>();
		labelTitleSoundOffButton = SoundOffButton.transform.FindChildByName("labelTitleSoundOffButton").GetComponent<UILabel>();

		// Hiding last means the panel stays hidden until show() is called, even though its labels
		// are already cached.
		hide();	
	}

	public override void show()
	{
		base.show();
		showOptions();
	}

	public override void hide()
	{
		base.hide();
	}

	public override void refresh()
	{
		base.refresh();
		// The titles are read from Language again on each refresh, so a language change shows up
		// the next time the panel refreshes.
		setupTitles();
	}

	private void setupTitles()
	{
        string category = "Options";

		labelTitleSound.text = Language.Get("sound", category).ToUpper();
		labelTitleLanguage.text = Language.Get("language", category).ToUpper();

		// The Spanish label is a fixed literal, not a lookup, so it reads the same in every
		// language; English and Arabic come from the "Options" category.
		labelTitleSpanishButton.text = "Español";
		labelTitleEnglishButton.text = Language.Get("EN", category);
		labelTitleArabianButton.text = Language.Get("AR", category);

		LabelResetData.text = Language.Get("reset", category).ToUpper();
	}

	public void showOptions()
	{
		// Rewinding the tween and then enabling it replays the scale-in from its first frame every
		// time the options open.
		descrip_panel.GetComponent<TweenScale>().ResetToBeginning();
		// the tween scale is diabled, whe the info panel is shown the tween his set to false
		descrip_panel.GetComponent<TweenScale>().enabled = true;
		// Configure list of languages
		resetLanguageButtons();
		// If the current language is none of these three, languageSelected keeps its previous
		// value, and that value is what gets highlighted.
		if(Language.CurrentLanguage()==LanguageCode.ES)
			MainMenuSolarSystemActivity.instance.languageSelected = MainMenuSolarSystemActivity.LanguagesOptions.Spanish;
		if(Language.CurrentLanguage()==LanguageCode.EN)
			MainMenuSolarSystemActivity.instance.languageSelected = MainMenuSolarSystemActivity.LanguagesOptions.English;
		if(Language.CurrentLanguage()==LanguageCode.AR)
			MainMenuSolarSystemActivity.instance.languageSelected = MainMenuSolarSystemActivity.LanguagesOptions.Arabian;

		PressLanguageButton(MainMenuSolarSystemActivity.instance.languageSelected);
		
		// Configure sound buttons option
		resetSoundButtons();
		// The sound choice is taken from the saved preference, as the language from the current language.
		MainMenuSolarSystemActivity.instance.soundOption = AppPlayerPrefs.sound ? MainMenuSolarSystemActivity.SoundOptions.On : MainMenuSolarSystemActivity.SoundOptions.Off;
		PressSoundButton (MainMenuSolarSystemActivity.instance.soundOption);
	}
	/// <summary>
	/// Each string is a method name sent to parent when its button is clicked. The description
	/// panel and the black backdrop both send saveButtonMethod, so tapping either one triggers the
	/// same handler.
	/// </summary>
	public void ConfigureButtons(GameObject parent, string spanishButtonMethod, string englishButtonMethod, string arabianButtonMethod, string soundOnButtonMethod, string soundOffButtonMethod, string saveButtonMethod, string resetData)
	{
		setupButtonSendMessage(SpanishButton, parent, spanishButtonMethod);		
		setupButtonSendMessage(EnglishButton, parent, englishButtonMethod);
		setupButtonSendMessage(ArabianButton, parent, arabianButtonMethod);

		setupButtonSendMessage(SoundOnButton, parent, soundOnButtonMethod);
		setupButtonSendMessage(SoundOffButton, parent, soundOffButtonMethod);

		setupButtonSendMessage(descrip_panel, parent, saveButtonMethod);
		setupButtonSendMessage(black_panel, parent, saveButtonMethod);
		
		ButtonResetData.target=parent;
		ButtonResetData.message=resetData;
	}
	/// <summary>
	/// The object must already carry a ButtonSendMessage component; this only sets its target and
	/// message.
	/// </summary>
	private void setupButtonSendMessage(GameObject gameObj, GameObject parent, string nameMethod)
	{
		ButtonSendMessage sendMessageButton = gameObj.GetComponent<ButtonSendMessage>();
		sendMessageButton.target = parent;
		sendMessageButton.message = nameMethod;
	}
	
	/// <summary>
	/// Clears every selection marker and gives every label the unselected tint (115, 228, 255), so
	/// after a press at most one language shows as selected.
	/// </summary>
	private void resetLanguageButtons()
	{
		Color buttonColor = new Color32(115, 228, 255, 255);
		
		SpanishButtonSelected.SetActive(false);
		EnglishButtonSelected.SetActive(false);
		ArabianButtonSelected.SetActive(false);
		
		labelTitleSpanishButton.color = buttonColor;
		labelTitleEnglishButton.color = buttonColor;
		labelTitleArabianButton.color = buttonColor;
	}
	
	/// <summary>
	/// For example, PressLanguageButton(English) first clears all three, then turns on
	/// EnglishButtonSelected and tints its label (0, 202, 147). A value outside the three cases
	/// leaves everything cleared.
	/// </summary>
	public void PressLanguageButton(MainMenuSolarSystemActivity.LanguagesOptions tButton)
	{
		resetLanguageButtons();
		Color32 selected = new Color32(0, 202, 147, 255);
		switch(tButton)
		{
		case MainMenuSolarSystemActivity.LanguagesOptions.Spanish:
			SpanishButtonSelected.SetActive(true);
			labelTitleSpanishButton.color = selected;
			break;
		case MainMenuSolarSystemActivity.LanguagesOptions.English:
			EnglishButtonSelected.SetActive(true);
			labelTitleEnglishButton.color = selected;
			break;
		case MainMenuSolarSystemActivity.LanguagesOptions.Arabian:
			ArabianButtonSelected.SetActive(true);
			labelTitleArabianButton.color = selected;
			break;
		}
	}
	
	/// <summary>
	/// Sound buttons show selection by swapping the sprite name instead of toggling a separate
	/// marker object.
	/// </summary>
	private void resetSoundButtons()
	{
		Color buttonColor = new Color32(115, 228, 255, 255);
		
		SoundOnButton.GetComponent<UISprite>().spriteName = "marco";
		SoundOffButton.GetComponent<UISprite>().spriteName = "marco";
		
		labelTitleSoundOnButton.color = buttonColor;
		labelTitleSoundOffButton.color = buttonColor;
	}
	
	/// <summary>
	/// Works like PressLanguageButton: reset both buttons, then give the chosen one the selected
	/// sprite and tint.
	/// </summary>
	public void PressSoundButton(MainMenuSolarSystemActivity.SoundOptions tButton)
	{
		resetSoundButtons();
		Color32 selected = new Color32(0, 202, 147, 255);
		switch(tButton)
		{
		case MainMenuSolarSystemActivity.SoundOptions.On:
			SoundOnButton.GetComponent<UISprite>().spriteName = "marco-seleccion";
			labelTitleSoundOnButton.color = selected;
			break;
		case MainMenuSolarSystemActivity.SoundOptions.Off:
			SoundOffButton.GetComponent<UISprite>().spriteName = "marco-seleccion";
			labelTitleSoundOffButton.color = selected;
			break;
		}
	}

}
