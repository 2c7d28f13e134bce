/*
 * Drives the Earth section's on-screen menu: on Awake it stretches its panel to the UI root,
 * caches the two hemisphere labels inside the seasons visor, and starts hidden. A controller
 * object passes itself and method names to ConfigureButtons and ConfigureInfoSeasonButton, which
 * point the bar buttons' target and message at that object. The three alternative bars are swapped
 * by switchBarRAMode1, while the title strip, seasons visor and info-button panel each have their
 * own show and hide methods. Each show resets the menu by closing the info buttons, title and
 * season popup, and the info panel disables the back button's collider until it is hidden again.
 */
using UnityEngine;

public class MenuEarthGUI : Gui 
{
	[Header ("BAR BUTTON ELEMENTS")]
	public GameObject BackBarButton;

	// ==================================================================
	[Header ("Bar RA 1: All buttons")]
	public GameObject BarRa1;
	public ButtonSendMessage infoBar1;
	public ButtonSendMessage tipBar1;
	public ButtonSendMessage raBar1;

	// ==================================================================
	[Header ("Bar RA 2: 2 Buttons")]
	public GameObject BarRa2;
	public ButtonSendMessage infoBar2;
	public ButtonSendMessage tipBar2;

	// ==================================================================
	[Header ("Bar RA 3: All buttons RA mode")]
	public GameObject BarRa3;
	public ButtonSendMessage infoBar3;
	public ButtonSendMessage tipBar3;
	public ButtonSendMessage raBar3;


	[Header ("SECTION TITLE")]
	public GameObject TitleSection;
	public UILabel LabelTitleSection;
	public UISprite SpriteTitleSection;

	[Header("Info Section")]
	public GameObject InfoEarthButtons;
	public ButtonSendMessage InfoEarthButtonButton;
	public UILabel labelInfoButtonsInfo;
	public UILabel labelInfoButtonsCuriosities;
	public UILabel labelInfoButtonsRA;
	public GameObject InfoBarRA1;
	public GameObject InfoBarRA2;

	[Header ("SEASONS BAR BUTTONS")]
	public GameObject VisorEarthSeasons;
	public GameObject infoSeason;
	public GameObject PanelEarthSeasons;
	/// <summary>
	/// Found by name under visorEarthSeasons in Awake rather than assigned in the Inspector, so
	/// SetDescEarthSeason only works after Awake has run.
	/// </summary>
	private UILabel hemisphereNorthlabel;		
	private UILabel hemisphereSouthlabel;
	public UILabel nextLabel;


	[Header ("SEASONS SECTION ELEMENTS")]
	public ButtonSendMessage PopupInfoSeason;
	public UILabel titleInfoSeason;
	public UILabel descInfoSeason;
	public UILabel titleAcceptSeason;
	/// <summary>
	/// Holds whatever PressRAButton last passed; this class only stores it.
	/// </summary>
	public bool RAButtonPressed;

	[Header ("INTERIOR EARTH ELEMENTS")]
	public GameObject InteriorLabel;

	//----------------------------------------------------------------------------------------------
	protected override void Awake ()
	{
		base.Awake ();
		// Anchors the panel to the NGUI root with zero offsets on every side, so it fills the
		// root's area.
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject) ,0,0,0,0);

		// The lookup goes through PanelEarthSeasons, so that object and its visorEarthSeasons
		// child, with both hemisphere labels under it, must exist when Awake runs.
		Transform visorEarthSeasons= PanelEarthSeasons.transform.FindChildByName("visorEarthSeasons");
		hemisphereNorthlabel = visorEarthSeasons.transform.FindChildByName("hemisphereNorthlabel").GetComponent<UILabel>();
		hemisphereSouthlabel = visorEarthSeasons.transform.FindChildByName("hemisphereSouthlabel").GetComponent<UILabel>();

		// The menu begins in its hidden state, and a caller has to call show to display it.
		hide ();
	}
	public override void show ()
	{
		base.show ();
		// Set on every show, so the next-button text follows the current language.
		nextLabel.text = Language.Get ("nextButton", "SolarySystemGeneral");
		// hideInfoEarthButtons also re-enables the back button's collider, so reopening the menu
		// never leaves it blocked by an info panel that was still open.
		hideInfoEarthButtons ();
		HideTitleSection ();
		HideInfoSeason ();
	}

	public void HideAllRABAR()
	{
		BarRa1.SetActive (false);
		BarRa2.SetActive (false);
		BarRa3.SetActive (false);
	}

	public void switchBarRAMode1 (int mode)
	{
		
		// Every bar is hidden first, so at most one is visible; a mode other than 1, 2 or 3, such
		// as 0, leaves all three hidden.
		HideAllRABAR ();
		if (mode == 1) {
			BarRa1.SetActive (true);
		} else if (mode == 2) {
			BarRa2.SetActive (true);
		} else if (mode == 3) {
			BarRa3.SetActive (true);
		}
	}
		
	//----------------------------------------------------------------------------------------------
	public override void hide ()
	{
		base.hide ();
	}	
	//----------------------------------------------------------------------------------------------
	public override void refresh ()
	{
		base.refresh ();		
	}

	//----------------------------------------------------------------------------------------------	
	private void setupButtonSendMessage(GameObject gameObj, GameObject parent,string nameMethod)
	{		
		// gameObj must carry a ButtonSendMessage component; the helper stores parent as its target
		// and nameMethod as its message.
		ButtonSendMessage buttonMessage = gameObj.GetComponent<ButtonSendMessage> ();		
		buttonMessage.target=parent;		
		buttonMessage.message=nameMethod;		
	}	
	//----------------------------------------------------------------------------------------------
	public void ConfigureButtons(GameObject parent, string backButtonMethod,
                                                    string featuresButtonMethod,
                                                    string layersButtonMethod, 
                                                    string daynightButtonMethod, 
                                                    string seasonesButtonMethod, 
                                                    string galaxyButtonMethod, 
                                                    string infoButtonMethod, 
                                                    string tipButtonMethod, 
                                                    string raButtonMethod, 
                                                    string switchRotationMethod, 
                                                    string switchTranslationMethod,
                                                    string infoEarthButtonMethod)
	{
		setupButtonSendMessage (BackBarButton, parent, backButtonMethod);	
	
	   	// Info and tip get the same method on all three bars, and the RA method is set on bars 1
	   	// and 3 only, since bar 2 has no RA button; every button gets parent as its target.
	   	infoBar1.target=parent;		
		infoBar1.message=infoButtonMethod;		

	   	tipBar1.target=parent;		
		tipBar1.message=tipButtonMethod;				

		raBar1.target=parent;		
		raBar1.message=raButtonMethod;		


		infoBar2.target=parent;		
		infoBar2.message=infoButtonMethod;		
		tipBar2.target=parent;		
		tipBar2.message=tipButtonMethod;		

		
		infoBar3.target=parent;		
		infoBar3.message=infoButtonMethod;		
		tipBar3.target=parent;		
		tipBar3.message=tipButtonMethod;	
		raBar3.target=parent;		
		raBar3.message=raButtonMethod;		

		InfoEarthButtonButton.target=parent;		
		InfoEarthButtonButton.message=infoEarthButtonMethod;		

	}

	private void switchSpriteBarButton(GameObject button,string spriteName)
	{
		UISprite sprite=button.GetComponent<UISprite> ();		
		sprite.spriteName=spriteName;
	}


	public void BlockButtons(){

		// Disabling the BoxCollider stops NGUI from delivering clicks to the back button while it
		// stays visible; UnblockButtons turns it back on.
		BackBarButton.GetComponent<BoxCollider> ().enabled = false;

	}
	public void UnblockButtons(){

		BackBarButton.GetComponent<BoxCollider> ().enabled = true;

	}

	public void showBackButton(bool show)
	{
		// Deactivates the whole object, unlike BlockButtons, which leaves it visible.
		BackBarButton.SetActive(show);
	}

	
	public void EnableVisorEarthSeason(bool enable){
		
		PanelEarthSeasons.SetActive (enable);
	}

	public void SetDescEarthSeason(string northHemisferic, string southHemisferic, string nameSprite)
	{
		// Writes to the two labels cached in Awake.
		hemisphereNorthlabel.text = northHemisferic;
		hemisphereSouthlabel.text = southHemisferic;
	}

	public void PressRAButton(bool pressed)
	{
		RAButtonPressed = pressed;
	}

	public void ConfigureInfoSeasonButton(GameObject parent, string seasonAcceptMethod)
	{
		PopupInfoSeason.target=parent;		
		PopupInfoSeason.message=seasonAcceptMethod;	
	}

	/// <summary>
	/// Sets the popup text and opens both the popup and the seasons visor; the parameterless
	/// overload opens them with whatever text was set last.
	/// </summary>
	public void ShowInfoSeason(string title, string desc){
		infoSeason.SetActive(true);
		titleInfoSeason.text = title;
		descInfoSeason.text = desc;

		VisorEarthSeasons.SetActive(true);

	}

	public void ShowInfoSeason(){
		infoSeason.SetActive(true);

		VisorEarthSeasons.SetActive(true);

	}
	/// <summary>
	/// Closes popup and visor together, undoing either ShowInfoSeason overload.
	/// </summary>
	public void HideInfoSeason(){
		infoSeason.SetActive(false);

		VisorEarthSeasons.SetActive(false);

	}

	public void SetTitleSection(string title, string nameSprite)
	{
		// The strip is activated before it is filled; HideTitleSection only deactivates it, so the
		// old text and sprite stay until the next call.
		TitleSection.SetActive (true);
		LabelTitleSection.text = title;
		SpriteTitleSection.spriteName = nameSprite;
	}

	public void HideTitleSection()
	{
		TitleSection.SetActive (false);
	}

	void enableButtons(bool enable)
	{
		// Used by the info-panel methods to switch the back button's clicks off and on.
		BackBarButton.GetComponent<BoxCollider> ().enabled = enable;
	}
	public void showInfoEarthButtons()
	{	
		// The back button stops taking clicks while the info panel is open; hideInfoEarthButtons
		// restores it.
		enableButtons (false);

		labelInfoButtonsInfo.text = Language.Get ("definitionsTitle", "SolarySystemGeneral");
		labelInfoButtonsCuriosities.text = Language.Get ("tips", "Options");

		// On AR platforms the RA option's parent and InfoBarRA1 are shown and InfoBarRA2 hidden;
		// elsewhere the RA option is removed and InfoBarRA2 is used, so exactly one of the two
		// bars is active.
		if (Platform.AR ()) {
			labelInfoButtonsRA.text = Language.Get ("ar", "Options");
			labelInfoButtonsRA.transform.parent.gameObject.SetActive(true);
			InfoBarRA1.SetActive (true);
			InfoBarRA2.SetActive (false);
		}
		else {
			labelInfoButtonsRA.transform.parent.gameObject.SetActive(false);		
			InfoBarRA1.SetActive (false);
			InfoBarRA2.SetActive (true);
		} 

		InfoEarthButtons.SetActive (true);
	}

	public void hideInfoEarthButtons()
	{
		enableButtons (true);
		InfoEarthButtons.SetActive (false);
	}
}
