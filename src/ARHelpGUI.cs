/*
 * Drives an in-scene help panel with a main menu and two detail pages, option0 and option1. It
 * fills every label from the Feedback language sheet and wires its buttons to send messages to an
 * object the caller supplies. GetObjects must run first, because it resolves the child widgets
 * that refresh, the Show methods and BlockSaveARCardButton dereference, and it caches marker2.
 * show returns to the menu, and ShowOption0 and ShowOption1 switch pages. SetOption0 and
 * SetOption1 turn detection of marker2 on or off and then ask ClickPlayActivity to recheck its AR
 * state.
 */
using System;
using UnityEngine;
using Vuforia;

public class ARHelpGUI : Gui {

	/// <summary>
	/// Signature of the callback that SetOption0 invokes after enabling marker2.
	/// </summary>
	public delegate void OnSelectMarker2();
	
	private const string languageSheetFeedback = "Feedback";

	/// <summary>
	/// Page state kept in _currentOption: show and hide set Default, ShowMainFeedback sets Menu,
	/// ShowOption0 sets AR and ShowOption1 sets Card; MaxFeedbackOptions counts the members before
	/// it.
	/// </summary>
	public enum FeedbackOption {
		Default = 0,
		Menu,
		AR,
		Card,

		MaxFeedbackOptions
	}
	private FeedbackOption _currentOption;

	/// <summary>
	/// The widget references below are assigned by GetObjects, which looks each one up by child
	/// name.
	/// </summary>
	[HideInInspector]
	public UnityEngine.GameObject main;
	[HideInInspector]
	public UILabel mainTitle;
	[HideInInspector]
	public UILabel mainSubtitle;
	[HideInInspector]
	public UILabel mainCardTitle;
	[HideInInspector]
	public UILabel mainCardSubtitle;
	[HideInInspector]
	public UILabel mainCPTitle;
	[HideInInspector]
	public UILabel mainCPSubtitle;
	[HideInInspector]
	public UnityEngine.GameObject mainOption0Button;
	[HideInInspector]
	public UnityEngine.GameObject mainOption1Button;

	[HideInInspector]
	public UILabel mainCardTip;

	[HideInInspector]
	public UnityEngine.GameObject option0;
	[HideInInspector]
	public UILabel option0Title;
	[HideInInspector]
	public UILabel option0Subtitle;
	[HideInInspector]
	public UILabel option0Text1;
	[HideInInspector]
	public UILabel option0Text2;
	[HideInInspector]
	public UILabel option0Text3;
	[HideInInspector]
	public UILabel option0ButtonLabel;
	[HideInInspector]
	public UnityEngine.GameObject option0Button;
	[HideInInspector]
	public UnityEngine.GameObject option1;
	[HideInInspector]
	public UILabel option1Text1Title;
	[HideInInspector]
	public UILabel option1Text1_1;
	[HideInInspector]
	public UILabel option1Text1_2;
	[HideInInspector]
	public UILabel option1Text1_3;
	[HideInInspector]
	public UILabel option1Text2Title;
	[HideInInspector]
	public UILabel option1Text2_1;
	[HideInInspector]
	public UILabel option1Text2_2;
	[HideInInspector]
	public UILabel option1Text2_3;
	[HideInInspector]
	public UILabel option1ButtonLabel;
	[HideInInspector]
	public UnityEngine.GameObject option1Button;

	/// <summary>
	/// Found under option0 by GetObjects; BlockSaveARCardButton toggles its sprite tint and
	/// collider.
	/// </summary>
	private GameObject saveCarButton;
	private UILabel saveCarButtonLabel;

	/// <summary>
	/// One label per detail page; refresh gives both the same title_enjoy_experience text.
	/// </summary>
	private UILabel enjoyExperienceOption0Label;
	private UILabel enjoyExperienceOption1Label;

	/// <summary>
	/// Optional; SetOption0 checks it for null before calling it.
	/// </summary>
	public OnSelectMarker2 onSelectMarker2Trigger;
	/// <summary>
	/// Set to true by show and exposed read-only through is_show_option.
	/// </summary>
	private bool _is_show_option = true;

	public bool is_show_option 
	{
		get{ return _is_show_option;}
	}

	/// <summary>
	/// Cached by GetObjects through GameObject.Find, which only finds active objects, so marker2
	/// must be active when GetObjects runs.
	/// </summary>
	private GameObject _marker2;

	protected override void Awake()
	{
		base.Awake ();
	}
	
	// Use this for initialization
	void Start () {
		// refresh writes to labels that only GetObjects assigns, so GetObjects must have been
		// called before Start, or these writes fail on null.
		refresh();
	}
	
	/// <summary>
	/// Overrides Gui.show without calling it: instead of fading the panel in and enabling
	/// colliders, it activates this GameObject itself, returns to the menu page and reloads all
	/// texts.
	/// </summary>
	public override void show() 
	{
		_currentOption = FeedbackOption.Default;
		_is_show_option = true;

		this.transform.gameObject.SetActive(true);

		ShowMainFeedback();
		refresh();
		Debug.Log("ARHelp -> Show");
	}
	
	/// <summary>
	/// Reloads every text from the Feedback sheet, so a language change takes effect here; titles
	/// and button labels are upper-cased, and the two begin buttons share one key.
	/// </summary>
	public override void refresh() {
		mainTitle.text				= Language.Get("main_title", languageSheetFeedback).ToUpper();
		mainSubtitle.text			= Language.Get("main_subtitle", languageSheetFeedback);
		mainCardTitle.text			= Language.Get("main_card_title", languageSheetFeedback).ToUpper();
		mainCardSubtitle.text		= Language.Get("main_card_subtitle", languageSheetFeedback);
		mainCPTitle.text			= Language.Get("main_cp_title", languageSheetFeedback);
		mainCPSubtitle.text			= Language.Get("main_cp_subtitle", languageSheetFeedback);
		mainCardTip.text			= Language.Get("main_card_recommend", languageSheetFeedback);
		
		option0Title.text			= Language.Get("card_title", languageSheetFeedback).ToUpper();
		string card_subtitle 		= Language.Get("card_subtitle", languageSheetFeedback);
		// Only the card subtitle goes through Extensions.ImportantCharactersFormat2 before
		// display.
		card_subtitle = Extensions.ImportantCharactersFormat2(card_subtitle, "719aff", "ffffff");
		option0Subtitle.text		= card_subtitle;
		option0Text1.text			= Language.Get("card_text1", languageSheetFeedback);
		option0Text2.text			= Language.Get("card_text2", languageSheetFeedback);
		option0Text3.text			= Language.Get("card_text3", languageSheetFeedback);
		
		option1Text1_1.text			= Language.Get("cp_click_text_1", languageSheetFeedback);
		option1Text1_2.text			= Language.Get("cp_click_text_2", languageSheetFeedback);
		option1Text1_3.text			= Language.Get("cp_click_text_3", languageSheetFeedback);
		option1Text2_1.text			= Language.Get("cp_play_text_1", languageSheetFeedback);
		option1Text2_2.text			= Language.Get("cp_play_text_2", languageSheetFeedback);
		option1Text2_3.text			= Language.Get("cp_play_text_3", languageSheetFeedback);
		
		option0ButtonLabel.text		= Language.Get("button_begin", languageSheetFeedback).ToUpper();
		option1ButtonLabel.text		= Language.Get("button_begin", languageSheetFeedback).ToUpper();
		
		saveCarButtonLabel.text		= Language.Get("save_card", languageSheetFeedback).ToUpper();
		
		enjoyExperienceOption0Label.text = Language.Get("title_enjoy_experience", languageSheetFeedback);
		enjoyExperienceOption1Label.text = Language.Get("title_enjoy_experience", languageSheetFeedback);
	}
	
	/// <summary>
	/// Deactivates the whole object rather than using Gui.hide; _is_show_option is left unchanged.
	/// </summary>
	public override void hide() 
	{
		_currentOption = FeedbackOption.Default;

		this.transform.gameObject.SetActive(false);
		
	}
	
	/// <summary>
	/// getChild throws when a name is missing, while getComponentInChildren returns null. A missing
	/// object name therefore fails here, but a missing label only surfaces later in refresh.
	/// </summary>
	public void GetObjects(){
		_marker2 = GameObject.Find("marker2");
		main							= getChild("main");
		mainTitle						= getComponentInChildren<UILabel>("mainTitle");
		mainSubtitle					= getComponentInChildren<UILabel>("mainSubtitle");
		mainCardTitle					= getComponentInChildren<UILabel>("mainCardTitle");
		mainCardSubtitle				= getComponentInChildren<UILabel>("mainCardSubtitle");
		mainCPTitle						= getComponentInChildren<UILabel>("mainCPTitle");
		mainCPSubtitle					= getComponentInChildren<UILabel>("mainCPSubtitle");
		mainOption0Button				= getChild("mainCardButton");
		mainOption1Button				= getChild("mainCPButton");
		mainCardTip						= getComponentInChildren<UILabel>("mainCardTip");
		
		option0							= getChild("option0");
		option0Title					= getComponentInChildren<UILabel>("option0Title");
		option0Subtitle					= getComponentInChildren<UILabel>("option0Subtitle");
		option0Text1					= getComponentInChildren<UILabel>("option0Text1");
		option0Text2					= getComponentInChildren<UILabel>("option0Text2");
		option0Text3					= getComponentInChildren<UILabel>("option0Text3");
		option0ButtonLabel				= getComponentInChildren<UILabel>("option0ButtonLabel");
		option0Button					= getChild("option0Button");
		option1							= getChild("option1");
		option1Text1Title				= getComponentInChildren<UILabel>("option1Text1Title");
		option1Text1_1					= getComponentInChildren<UILabel>("option1Text1_1");
		option1Text1_2					= getComponentInChildren<UILabel>("option1Text1_2");
		option1Text1_3					= getComponentInChildren<UILabel>("option1Text1_3");
		option1Text2Title				= getComponentInChildren<UILabel>("option1Text2Title");
		option1Text2_1					= getComponentInChildren<UILabel>("option1Text2_1");
		option1Text2_2					= getComponentInChildren<UILabel>("option1Text2_2");
		option1Text2_3					= getComponentInChildren<UILabel>("option1Text2_3");
		option1ButtonLabel				= getComponentInChildren<UILabel>("option1ButtonLabel");
		option1Button					= getChild("option1Button");
		
		// These lookups search under option0 and option1, so both must already be assigned above.
		saveCarButton					= option0.transform.FindChildByName("saveCarButton").gameObject;
		saveCarButtonLabel				= saveCarButton.transform.FindChildByName("saveCarButtonLabel").GetComponent<UILabel>();
		
		enjoyExperienceOption0Label		= option0.transform.FindChildByName("enjoyExperienceOption0Label").GetComponent<UILabel>();
		enjoyExperienceOption1Label		= option1.transform.FindChildByName("enjoyExperienceOption1Label").GetComponent<UILabel>();
	}

	/// <summary>
	/// Shows only the menu page and does not activate this object; show activates it before calling
	/// this.
	/// </summary>
	public void ShowMainFeedback()
	{
		_currentOption = FeedbackOption.Menu;
		main.gameObject.SetActive(true);
		option0.gameObject.SetActive(false);
		option1.gameObject.SetActive(false);
	}

	/// <summary>
	/// Also activates this object, so it works while the panel is hidden, and re-enables the save
	/// button every time the card page opens.
	/// </summary>
	public void ShowOption0()
	{
		_currentOption = FeedbackOption.AR;

		base.gameObject.SetActive(true);

		main.gameObject.SetActive(false);
		option0.gameObject.SetActive(true);
		option1.gameObject.SetActive(false);

		this.BlockSaveARCardButton(false);

	}

	/// <summary>
	/// Same page switch for option1; the save button state is left as it was.
	/// </summary>
	public void ShowOption1()
	{
		_currentOption = FeedbackOption.Card;
		
		base.gameObject.SetActive(true);

		main.gameObject.SetActive(false);
		option0.gameObject.SetActive(false);
		option1.gameObject.SetActive(true);


	}

	/// <summary>
	/// Enables marker2 and its ImageTargetBehaviour, and calls ClickPlayActivity.OnTrash when an
	/// active object named marker1 exists. It then fires onSelectMarker2Trigger and calls the
	/// handler's hideChild unless warper_visible is set.
	/// </summary>
	public void SetOption0()
	{
		_marker2.SetActive(true);
		var imageTarget = _marker2.GetComponent<ImageTargetBehaviour>();
		if (imageTarget != null)
			imageTarget.enabled = true;

		// GameObject.Find returns only active objects, so an inactive marker1 skips OnTrash.
		GameObject marker1 = GameObject.Find("marker1");
		if (marker1 != null)
			ClickPlayActivity.instance.OnTrash();

		if (onSelectMarker2Trigger != null)
		{
			onSelectMarker2Trigger();
		}

		var handler = _marker2.GetComponent<MyTrackableEventHandler>();
		if (_marker2 != null && !handler.warper_visible)
			handler.hideChild();

		// Runs last, so the state check already sees marker2 and its target enabled.
		ClickPlayActivity.instance.CheckARState();
	}

	/// <summary>
	/// Disables only the ImageTargetBehaviour; the marker2 object itself stays active before the AR
	/// state is rechecked.
	/// </summary>
	public void SetOption1()
	{
		var imageTarget = _marker2.GetComponent<ImageTargetBehaviour>();
		if (imageTarget != null)
			imageTarget.enabled = false;
		
		ClickPlayActivity.instance.CheckARState();
	}

	/// <summary>
	/// When block is true, the collider is disabled so taps no longer reach the button, and the
	/// sprite takes the lower-valued tint (49,73,131) instead of the enabled tint (112,153,254).
	/// </summary>
	public void BlockSaveARCardButton(bool block){
		UISprite color_sprite				= saveCarButton.GetComponent<UISprite>();
		BoxCollider collider				= saveCarButton.GetComponent<BoxCollider>();
		if(block){
			color_sprite.color				= new Color32(49, 73, 131, 255);
			collider.enabled				= false;			
		}else{
			color_sprite.color				= new Color32(112, 153, 254, 255);
			collider.enabled				= true;
		}
	}

	/// <summary>
	/// Points each button's ButtonSendMessage at parent with a method name. The two menu buttons
	/// get option0Method and option1Method, both page buttons get closeButton, and the save button
	/// gets saveARCardButton; call this after GetObjects.
	/// </summary>
	public void configureButtons(GameObject parent, string option0Method, string option1Method, string toggleNoShow, string backButton, string closeButton, string saveARCardButton) {
		ButtonSendMessage buttonSendMessage = mainOption0Button.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= parent;
		buttonSendMessage.message			= option0Method;
		
		buttonSendMessage					= mainOption1Button.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= parent;
		buttonSendMessage.message			= option1Method;
		
		buttonSendMessage					= option0Button.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= parent;
		buttonSendMessage.message			= closeButton;
		
		buttonSendMessage					= option1Button.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= parent;
		buttonSendMessage.message			= closeButton;
		
		buttonSendMessage					= saveCarButton.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target			= parent;
		buttonSendMessage.message			= saveARCardButton;
	}
}
