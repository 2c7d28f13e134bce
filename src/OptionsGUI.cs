/*
 * Runs the options panel: language buttons, a language popup list, sound, tips and instructions
 * toggles, and a loading indicator. Awake looks up every child by scene name and hides the panel.
 * Each show reports the screen to analytics and reloads language and sound from AppPlayerPrefs.
 * refresh relabels headings and buttons in the current language and marks the selected language
 * with one of three background sprites. SetColors paints the children with colors that
 * OptionsActivity stores beforehand. The language buttons call back into a parent object through
 * SetButtonsLanguage.
 */
using System;
using UnityEngine;

public class OptionsGUI : Gui {

	#region Colors 

	/// <summary>
	/// Written by OptionsActivity.FillColors and read only by SetColors and HideArabicLanguage.
	/// </summary>
	[HideInInspector] public Color colorBackground = new Color();
	[HideInInspector] public Color colorHeaderBox = new Color();
	[HideInInspector] public Color colorHeaderLabel = new Color();
	[HideInInspector] public Color colorSections = new Color();
	[HideInInspector] public Color colorToggle = new Color();
	[HideInInspector] public Color colorToggleText = new Color();
	[HideInInspector] public Color colorIcons = new Color();

	[HideInInspector] public Color colorPopupBackground = new Color();
	[HideInInspector] public Color colorPopupSelection = new Color();
	[HideInInspector] public Color colorPopupText = new Color();
	[HideInInspector] public Color colorBlockedOption = new Color();

	#endregion

    /// <summary>
    /// Inspector flags; when set, Awake disables the matching toggle component.
    /// </summary>
    public bool blockInstructions = false;
    public bool blockTips = false;
	
	private GameObject languageBox;
	private GameObject instructionsBox;
	private GameObject soundBox;
	private GameObject tipsBox;

	private GameObject englishButton;
	private GameObject spanishButton;
	private GameObject arabicButton;

	/// <summary>
	/// Each is the "Background" child of a language button; exactly one is active and marks the
	/// selected language.
	/// </summary>
	[HideInInspector] public UISprite englishSprite;
	[HideInInspector] public UISprite spanishSprite;
	[HideInInspector] public UISprite arabicBackground;
    
    /// <summary>
    /// Localized name of the current language, looked up in loadSavedStates.
    /// </summary>
    [HideInInspector] public string languageCheck;
    
	[HideInInspector] public UIPopupList popuplistLanguage;
	[HideInInspector] public UILabel labelCurrentLanguage;
	
    [HideInInspector] public UIToggle toggleLang1;
    [HideInInspector] public UIToggle toggleLang2;
    [HideInInspector] public UIToggle toggleLang3;
    [HideInInspector] public UIToggle toggleSound;
    [HideInInspector] public UIToggle toggleTips;
    [HideInInspector] public UIToggle toggleInstructions;

	private UILabel headerLabel;
	private UILabel languageLabel;
	private UILabel languageLabel2;
	private UILabel soundLabel;
    
	public UILabel arabicText;
    
	public UISprite loadingSprite;
	public UILabel loadingText;

	[HideInInspector] public string languageSheet = "Options";
	
	/// <summary>
	/// Reads and writes the first UIToggle found under instructionsBox.
	/// </summary>
	[HideInInspector] public bool instructionsCheck
	{
		get { return instructionsBox.GetComponentInChildren<UIToggle>().value; }
		set { instructionsBox.GetComponentInChildren<UIToggle>().value = value; }
	}

	/// <summary>
	/// Unlike its siblings, this returns false when there is no toggle, and the setter does nothing
	/// in that case.
	/// </summary>
	[HideInInspector] public bool soundCheck
	{
		get {
			UIToggle toggle;
			
			toggle = soundBox.GetComponentInChildren<UIToggle>();
			
			if(toggle != null)
			return toggle.value;
			
			return false;
		}
		set {
			UIToggle toggle;
			
			toggle = soundBox.GetComponentInChildren<UIToggle>();
			
			if(toggle != null)
			toggle.value = value;
		}
	}

	[HideInInspector] public bool tipsCheck
	{
		get { return tipsBox.GetComponentInChildren<UIToggle>().value; }
		set { tipsBox.GetComponentInChildren<UIToggle>().value = value; }
	}

	protected override void Awake() {
		
		base.Awake();

        // Anchors the panel to the NGUI root with a 65-unit left inset and no inset on the other
        // sides.
        GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(this.gameObject), 65, 0, 0, 0);

        headerLabel = this.getComponentInChildren<UILabel>("HeaderLabel");

        // All of these lookups go by scene object name, so renaming a child in the scene breaks
        // them.
        languageBox = getChild ("LanguageBox2");
        soundBox = getChild ("SoundBox");
        tipsBox = getChild ("TipsBox");
        instructionsBox = getChild ("InstructionsBox");

		languageLabel = languageBox.transform.FindChildByName ("BoxTitle2").GetComponent<UILabel>();
		
		soundLabel = soundBox.transform.FindChildByName("BoxTitle").GetComponent<UILabel>();

		labelCurrentLanguage = this.getComponentInChildren<UILabel>("CurrentSelection");
        
		popuplistLanguage = this.getComponentInChildren<UIPopupList>("LanguagePopupList");
        
        toggleInstructions = this.getComponentInChildren<UIToggle>("InstructionsToggle");
        toggleTips = this.getComponentInChildren<UIToggle>("TipsToggle");
        toggleSound = this.getComponentInChildren<UIToggle>("SoundToggle");

        // All three toggles are enabled first; the block flags below may then disable instructions
        // and tips.
        toggleSound.enabled = true;
        toggleInstructions.enabled = true;
        toggleTips.enabled = true;


		englishButton = getChild ("English");
		
		spanishButton = getChild ("Spanish");

		arabicButton = getChild ("Arabic");
        
		englishSprite = englishButton.transform.FindChildByName ("Background").GetComponent<UISprite>();
		
		spanishSprite = spanishButton.transform.FindChildByName ("Background").GetComponent<UISprite>();

		arabicBackground = arabicButton.transform.FindChildByName ("Background").GetComponent<UISprite>();    
        
        // A reference assigned in the Inspector is kept; the name lookup runs only when the field
        // is null.
        arabicText = arabicText ?? this.getComponentInChildren<UILabel>("ArabicText");
        
        loadingSprite = loadingSprite ?? this.getComponentInChildren<UISprite>("LoadingSprite");
        loadingText = loadingText ?? this.getComponentInChildren<UILabel>("LoadingText");

        if (blockInstructions)
        {
            toggleInstructions.enabled = false;
        }

        if (blockTips)
        {
            toggleTips.enabled = false;
        }
		
		// The panel starts hidden until OptionsActivity.init calls show.
		hide();
	}

	public override void show () {

		base.show();

		// Sends a "Options" screen event each time the panel is shown.
		Analytics.GetInstance().SendScreen("Options");

		loadSavedStates();
		
	}
    
    public override void refresh()
    {   
		headerLabel.text = Language.Get("title", languageSheet).ToUpper();
        languageLabel.text = Language.Get("language", languageSheet).ToUpper();
		soundLabel.text = Language.Get("sound", languageSheet).ToUpper();
		
		englishButton.GetComponent<UILabel>().text = Language.Get("english", "Options");
		spanishButton.GetComponent<UILabel>().text = Language.Get("spanish", "Options");
		
		// With left alignment the Spanish and Arabic labels pass through ArabicFixer; otherwise
		// only the English label does.
		if (AppPlayerPrefs.textAlignment == TextAlignment.Left) {
			englishButton.GetComponent<UILabel>().text = Language.Get("english", "Options");
			spanishButton.GetComponent<UILabel>().text = ArabicSupport.ArabicFixer.Fix(Language.Get("spanish", "Options"));
			arabicButton.GetComponent<UILabel>().text = ArabicSupport.ArabicFixer.Fix(Language.Get("arabic", "Options"));
		} else {
			englishButton.GetComponent<UILabel>().text = ArabicSupport.ArabicFixer.Fix(Language.Get("english", "Options"));
			spanishButton.GetComponent<UILabel>().text = Language.Get("spanish", "Options");
			arabicButton.GetComponent<UILabel>().text = Language.Get("arabic", "Options");
		}

		// Any code other than ES, EN or AR highlights English.
		if (AppPlayerPrefs.language == "ES") {
			englishSprite.gameObject.SetActive (false);
			spanishSprite.gameObject.SetActive (true);
			arabicBackground.gameObject.SetActive (false);
		} else if (AppPlayerPrefs.language == "EN") {
			englishSprite.gameObject.SetActive (true);
			spanishSprite.gameObject.SetActive (false);
			arabicBackground.gameObject.SetActive (false);
		} else if (AppPlayerPrefs.language == "AR") {
			englishSprite.gameObject.SetActive (false);
			spanishSprite.gameObject.SetActive (false);
			arabicBackground.gameObject.SetActive (true);
		} else{
			englishSprite.gameObject.SetActive (true);
			spanishSprite.gameObject.SetActive (false);
			arabicBackground.gameObject.SetActive (false);
		}

    }

	public void loadSavedStates () {

		// The language code is itself the lookup key in the Options sheet, so "AR" yields the
		// localized name of Arabic.
		languageCheck = Language.Get(AppPlayerPrefs.language, languageSheet);
		
		// Writes through the soundCheck setter to the toggle, then reads it back for the label and
		// toggleSound.
		soundCheck = AppPlayerPrefs.sound;
		
		labelCurrentLanguage.text = languageCheck;

		toggleSound.value = soundCheck;
		
		// When sound is off, the "bgOn" widget is made fully transparent.
		if(!soundCheck){toggleSound.transform.FindChild("bgOn").GetComponent<UIWidget>().alpha = 0;}
	}

	/// <summary>
	/// Relies on the boxes and buttons that Awake looked up, so it must run after Awake.
	/// </summary>
	public void SetColors () {

		this.getComponentInChildren<UISprite>("Background").color = colorBackground;
        this.getComponentInChildren<UISprite>("BackgroundLeft").color = colorBackground;
        this.getComponentInChildren<UISprite>("HeaderBox").color = colorHeaderBox;
        this.getComponentInChildren<UISprite>("HeaderLeft").color = colorHeaderBox;
		this.getComponentInChildren<UILabel>("HeaderLabel").color = colorHeaderLabel;

		languageBox.transform.FindChildByName ("BoxTitle2").GetComponent<UILabel> ().color = colorSections;
        popuplistLanguage.GetComponent<UISprite>().color = colorToggle;
			
		// Popup highlight, background and text colors come from the separate popup palette.
		UIPopupList popuplist = popuplistLanguage.GetComponent<UIPopupList>();
		popuplist.highlightColor = colorPopupSelection;
		popuplist.backgroundColor = colorPopupBackground;
		popuplist.textColor = colorPopupText;

        this.getComponentInChildren<UILabel>("CurrentSelection").color = colorToggleText;
		languageBox.transform.FindChildByName ("LanguageIcon").GetComponent<UISprite>().color = colorToggle;
		
		englishSprite.color = colorToggle;
		englishButton.transform.FindChildByName ("Background").GetComponent<UISprite> ().color = colorToggle;
		englishButton.transform.FindChildByName ("Sprite").GetComponent<UISprite> ().color = colorToggle;

		spanishButton.transform.FindChildByName ("Background").GetComponent<UISprite> ().color = colorToggle;
		spanishButton.transform.FindChildByName ("Sprite").GetComponent<UISprite> ().color = colorToggle;

		arabicButton.transform.FindChildByName ("Background").GetComponent<UISprite> ().color = colorToggle;
		arabicButton.transform.FindChildByName ("Sprite").GetComponent<UISprite> ().color = colorToggle;

		soundBox.transform.FindChildByName("BoxTitle").GetComponent<UILabel>().color = colorSections;
		soundBox.transform.FindChildByName("Button").GetComponent<UISprite>().color = colorToggle;
		soundBox.transform.FindChildByName("bgOn").GetComponent<UISprite>().color = colorToggle;
		soundBox.transform.FindChildByName ("SoundIcon").GetComponent<UISprite> ().color = colorIcons;
		soundBox.transform.FindChildByName ("off").GetComponent<UILabel> ().color = colorSections;
	}

	/// <summary>
	/// Each button sends the named method to parentGO when pressed; OptionsActivity passes its
	/// private handler names.
	/// </summary>
	public void SetButtonsLanguage(GameObject parentGO, string spanishMethod, string englishMethod, string arabicMethod)
	{
        englishButton.GetComponent<ButtonSendMessage>().Set(parentGO, englishMethod);
        spanishButton.GetComponent<ButtonSendMessage>().Set(parentGO, spanishMethod);
        arabicButton.GetComponent<ButtonSendMessage>().Set(parentGO, arabicMethod);
	}

	/// <summary>
	/// Builds the text key as "loading_" plus the code; "AR" text is shaped with ArabicFixer. When
	/// hiding, the default "EN" still sets the text.
	/// </summary>
	public void SetLoadingText(bool show, string language="EN")
	{
        if (language == "AR") {
            loadingText.text = ArabicSupport.ArabicFixer.Fix(Language.Get("loading_" + language, "Options"));
        } else {
            loadingText.text = Language.Get("loading_" + language, "Options");
        }

		// The sprite and the label are shown or hidden together.
		loadingSprite.gameObject.SetActive(show);
		loadingText.gameObject.SetActive (show);
	}

	/// <summary>
	/// Leaves the Arabic button in place but paints its sprite in the blocked color, makes its
	/// label fully transparent and disables its collider so it cannot be clicked.
	/// </summary>
	public void HideArabicLanguage()
	{
        arabicButton.transform.FindChildByName("Sprite").GetComponent<UISprite>().color = colorBlockedOption;
        arabicButton.GetComponent<UILabel>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
        arabicButton.GetComponent<BoxCollider>().enabled = false;
	}
}
