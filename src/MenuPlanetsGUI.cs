/*
 * Drives the planets screen: four alternative button bars (only one visible at a time), a selector
 * with eight planet buttons, a planet title, a section title and an info-buttons section that has
 * an AR variant. Awake caches each planet button's "label" child and then hides the panel.
 * ConfigureButtons must be called before use; it points every button at one parent object, reusing
 * the orbits, info, tip and RA method names across bars so the same action fires whichever bar is
 * showing. switchBarRAMode1 picks the active bar, and show always closes the info section.
 */
using UnityEngine;

public class MenuPlanetsGUI : Gui
{	
	/// <summary>
	/// Typed as a GameObject, so ConfigureButtons fetches its ButtonSendMessage component;
	/// visibility is controlled by showBackButton.
	/// </summary>
	public GameObject BackBarButton;
	// Bar RA 1 
	[Header("Bar RA 1: All buttons")]
	public GameObject BarRa1;
	/// <summary>
	/// Bar 1 carries orbits, info, tip and RA buttons.
	/// </summary>
	public ButtonSendMessage orbitsBar1;
	public ButtonSendMessage infoBar1;
	public ButtonSendMessage tipBar1;
	public ButtonSendMessage raBar1;

	// Bar RA 2 
	[Header("Bar RA 2: 2 Buttons")]
	public GameObject BarRa2;
	/// <summary>
	/// Bar 2 has orbits, info and tip but no RA button.
	/// </summary>
	public ButtonSendMessage orbitspBar2;
	public ButtonSendMessage infoBar2;
	public ButtonSendMessage tipBar2;

	// Bar RA 3 
	[Header("Bar RA 3: All buttons RA mode")]
	public GameObject BarRa3;
	/// <summary>
	/// Bar 3 has info, tip and RA but no orbits button.
	/// </summary>
	public ButtonSendMessage infoBar3;
	public ButtonSendMessage tipBar3;
	public ButtonSendMessage raBar3;

	// Bar RA 4 
	[Header("Bar RA 4: All buttons RA mode")]
	public GameObject BarRa4;
	/// <summary>
	/// Bar 4 has only an info button.
	/// </summary>
	public ButtonSendMessage infoBar4;

	// Planets Visor
	[Header("PLANETS VISOR ELEMENTS")]
	public GameObject PlanetsPanel;
	public GameObject MercuryButton;
	/// <summary>
	/// The private label fields are filled in Awake from each button's "label" child and written by
	/// setPlanetsNames.
	/// </summary>
	private UILabel labelMercuryName;
	public GameObject VenusButton;
	private UILabel labelVenusName;
	public GameObject EarthButton;
	private UILabel labelEarthName;
	public GameObject MarsButton;
	private UILabel labelMarsName;
	public GameObject JupiterButton;
	private UILabel labelJupiterName;
	public GameObject SaturnButton;
	private UILabel labelSaturnName;
	public GameObject UranusButton;
	private UILabel labelUranusName;
	public GameObject NeptuneButton;	
	private UILabel labelNeptuneName;
	/// <summary>
	/// This class only writes the flag, through PressRAButton, and never reads it; it is hidden
	/// from the Inspector but stays public.
	/// </summary>
	[HideInInspector]
	public bool RAButtonPressed;

	// Planet title
	[Header("Planet Title")]
	public GameObject PlanetTitle;
	public UILabel LabelPlanetTitle;
	
	// Section title (over planets pictures)
	[Header("SECTION TITLE")]
	public GameObject TitleSection;
	public UILabel LabelTitleSection;
	public UISprite SpriteTitleSection;

	// Buttons in info Section
	[Header("Info Section")]
	public GameObject InfoPlanetsButtons;
	public ButtonSendMessage InfoPlanetsBackButton;
	public UILabel labelInfoButtonsOrbits;
	public UILabel labelInfoButtonsInfo;
	public UILabel labelInfoButtonsCuriosities;
	public UILabel labelInfoButtonsRA;
	public GameObject InfoPlanetsBarAR1;
	public GameObject InfoPlanetsBarAR2;
	
	/// <summary>
	/// Labels are cached before hide runs, so setPlanetsNames works even while the panel is hidden.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();		
		this.GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject), 0, 0, 0, 0);

		// Planets panel names 
		labelMercuryName = MercuryButton.transform.FindChildByName("label").GetComponent<UILabel>();
		labelVenusName = VenusButton.transform.FindChildByName("label").GetComponent<UILabel>();
		labelEarthName = EarthButton.transform.FindChildByName("label").GetComponent<UILabel>();
		labelMarsName = MarsButton.transform.FindChildByName("label").GetComponent<UILabel>();
		labelJupiterName = JupiterButton.transform.FindChildByName("label").GetComponent<UILabel>();
		labelSaturnName = SaturnButton.transform.FindChildByName("label").GetComponent<UILabel>();
		labelUranusName = UranusButton.transform.FindChildByName("label").GetComponent<UILabel>();
		labelNeptuneName = NeptuneButton.transform.FindChildByName("label").GetComponent<UILabel>();

		this.hide();
	}
	/// <summary>
	/// The info section is closed on every show, so showInfoPlanetsButtons must be called after
	/// show for it to appear.
	/// </summary>
	public override void show()
	{
		base.show();
		this.hideInfoPlanetsButtons();
	}
	public override void hide()
	{
		base.hide();		
	}
	public override void refresh()
	{
		base.refresh();
	}

	/// <summary>
	/// Switches off all four bars; used by switchBarRAMode1 before it turns one back on.
	/// </summary>
	public void HideAllRABAR(){
   		BarRa1.SetActive(false);
   		BarRa2.SetActive(false);
   		BarRa3.SetActive(false);
   		BarRa4.SetActive(false);
   	}

	/// <summary>
	/// Hides every bar, then enables the one matching mode. For example, mode 3 with showTip false
	/// shows BarRa3 with the tip button off and the info button on, and showOrbitsButton is ignored
	/// because bar 3 has no orbits button. Mode 4 ignores all three flags. A value outside 1–4
	/// leaves every bar hidden. RA buttons are never toggled here.
	/// </summary>
	public void switchBarRAMode1(int mode, bool showTip = true, bool showDesc = true, bool showOrbitsButton = true){
		this.HideAllRABAR();
   		if (mode == 1){
   			BarRa1.SetActive(true);
   			orbitsBar1.gameObject.SetActive(showOrbitsButton);
   			tipBar1.gameObject.SetActive(showTip);
   			infoBar1.gameObject.SetActive(showDesc);
   		} else if (mode == 2){
   			BarRa2.SetActive(true);
   			orbitspBar2.gameObject.SetActive(showOrbitsButton);
   			tipBar2.gameObject.SetActive(showTip);
   			infoBar2.gameObject.SetActive(showDesc);
   		} else if (mode == 3){
   			BarRa3.SetActive(true);
   			tipBar3.gameObject.SetActive(showTip);
   			infoBar3.gameObject.SetActive(showDesc);
   		} else if (mode == 4){
   			BarRa4.SetActive(true);
   		}
   	}

	/// <summary>
	/// Reads the ButtonSendMessage from a GameObject-typed field; the object must carry that
	/// component.
	/// </summary>
	private void setupButtonSendMessage(GameObject gameObj, GameObject parent, string nameMethod){
		ButtonSendMessage button = gameObj.GetComponent<ButtonSendMessage>();
		button.target = parent;
		button.message = nameMethod;
	}

	/// <summary>
	/// Every button, across all bars, gets the same parent as its target. The back bar button and
	/// the info section's back button take separate method names (backButtonMethod and
	/// backInfoButton).
	/// </summary>
	public void ConfigureButtons(GameObject parent, 
				 string orbitsButtonMethod, 
				 string infoButtonMethod,
				 string tipButtonMethod,
				 string backButtonMethod,
				 string mercuryButtonMethod, 
				 string venusButtonMethod, 
				 string earthButtonMethod,
				 string marsButtonMethod,
				 string jupiterButtonMethod,
				 string saturnButtonMethod,
				 string uranusButtonMethod,
				 string neptuneButtonMethod,
				 string raButtonMethod,
				 string backInfoButton){
		
		this.setupButtonSendMessage(this.BackBarButton, parent, backButtonMethod);
		this.setupButtonSendMessage(MercuryButton, parent, mercuryButtonMethod);
		this.setupButtonSendMessage(VenusButton, parent, venusButtonMethod);
		this.setupButtonSendMessage(EarthButton, parent, earthButtonMethod);
		this.setupButtonSendMessage(MarsButton, parent, marsButtonMethod);
		this.setupButtonSendMessage(JupiterButton, parent, jupiterButtonMethod);
		this.setupButtonSendMessage(SaturnButton, parent, saturnButtonMethod);
		this.setupButtonSendMessage(UranusButton, parent, uranusButtonMethod);
		this.setupButtonSendMessage(NeptuneButton, parent, neptuneButtonMethod);


		// Bar buttons are already typed as ButtonSendMessage, so they are set directly rather than
		// through setupButtonSendMessage.
		this.orbitsBar1.target 	 = parent;
		this.orbitsBar1.message  = orbitsButtonMethod;
		this.infoBar1.target 	 = parent;
		this.infoBar1.message    = infoButtonMethod;
		this.tipBar1.target 	 = parent;
		this.tipBar1.message 	 = tipButtonMethod;
		this.raBar1.target       = parent;
		this.raBar1.message      = raButtonMethod;
	
		this.orbitspBar2.target     = parent;  
		this.orbitspBar2.message    = orbitsButtonMethod; 
		this.infoBar2.target    = parent;    
		this.infoBar2.message   = infoButtonMethod;   
		this.tipBar2.target     = parent;    
		this.tipBar2.message    = tipButtonMethod;   

		this.infoBar3.target     	   = parent;   
		this.infoBar3.message          = infoButtonMethod;  
		this.tipBar3.target     	   = parent;   
		this.tipBar3.message           = tipButtonMethod;   
		this.raBar3.target          	   = parent;  
		this.raBar3.message          = raButtonMethod;   
	
		this.infoBar4.target     		  = parent;   
		this.infoBar4.message           = infoButtonMethod;   
		

		this.InfoPlanetsBackButton.target = parent;
		this.InfoPlanetsBackButton.message = backInfoButton;
	 	
	 }


	 private void switchSpriteBarButton(GameObject button, string spriteName){
		UISprite sprite = button.GetComponent<UISprite>();
		sprite.spriteName = spriteName;
	}


	public void showBackButton(bool show){
		this.BackBarButton.SetActive(show);
	}

	public void PressRAButton(bool pressed){
		RAButtonPressed = pressed;
	}

	public void ShowPlanetsPanel(bool show){
		PlanetsPanel.SetActive(show);
	}

	/// <summary>
	/// Names come from SolarSystemData using lowercase ids, so the text follows that data rather
	/// than the Language tables; this requires Awake to have cached the labels.
	/// </summary>
	public void setPlanetsNames(){
		this.labelMercuryName.text = SolarSystemData.GetCelestByID("mercury").NameCelestBody;
		this.labelVenusName.text = SolarSystemData.GetCelestByID("venus").NameCelestBody;
		this.labelEarthName.text = SolarSystemData.GetCelestByID("earth").NameCelestBody;
		this.labelMarsName.text = SolarSystemData.GetCelestByID("mars").NameCelestBody;
		this.labelJupiterName.text = SolarSystemData.GetCelestByID("jupiter").NameCelestBody;
		this.labelSaturnName.text = SolarSystemData.GetCelestByID("saturn").NameCelestBody;
		this.labelUranusName.text = SolarSystemData.GetCelestByID("uranus").NameCelestBody;
		this.labelNeptuneName.text = SolarSystemData.GetCelestByID("neptune").NameCelestBody;
	}

	// Function used to show the images over the panels, when the menu is over a panel
	public void showOverSprite(UISprite sp ){		
		sp.gameObject.SetActive(true);
	}

	// Function used to hide the images over the panels, when the menu is away a panel
	public void hideOverSprite(UISprite sp ){		
		sp.gameObject.SetActive(false);
	}

	// NavBar section title
	public void SetTitleSection(string title, string nameSprite){
		// Setting the text also shows the title, so ShowTitleSection is only needed to re-show it
		// without changing its content.
		LabelTitleSection.text = title;
		this.SpriteTitleSection.spriteName = nameSprite;
		TitleSection.SetActive(true);				
	}
	public void ShowTitleSection(){
		TitleSection.SetActive(true);				
	}	
	public void HideTitleSection(){
		TitleSection.SetActive(false);
	}

	// Planet title 	
	public void SetTitlePlanet(string title){
		// Like SetTitleSection, this writes the text and shows the title in one call.
		LabelPlanetTitle.text = title;
		PlanetTitle.SetActive(true);				
	}
	public void ShowTitlePlanet(){
		PlanetTitle.SetActive(true);				
	}	
	public void HideTitlePlanet(){
		PlanetTitle.SetActive(false);
	}


	/// <summary>
	/// Labels are re-read from Language on every call and are not upper-cased. When Platform.AR()
	/// is true, the RA label's parent object is shown, bar AR1 is on and AR2 is off; otherwise the
	/// RA parent is hidden and AR2 is shown instead. The container is activated last.
	/// </summary>
	public void showInfoPlanetsButtons(){
		this.labelInfoButtonsOrbits.text = Language.Get("orbitname", "Names");
		this.labelInfoButtonsInfo.text = Language.Get("definitionsTitle", "SolarySystemGeneral");
		this.labelInfoButtonsCuriosities.text = Language.Get("tips", "Options");
		
		if (Platform.AR() ){
			this.labelInfoButtonsRA.text = Language.Get("ar", "Options");
			this.labelInfoButtonsRA.transform.parent.gameObject.SetActive(true);
			this.InfoPlanetsBarAR1.SetActive(true);
			this.InfoPlanetsBarAR2.SetActive(false);
		} else {
			this.labelInfoButtonsRA.transform.parent.gameObject.SetActive(false);
			this.InfoPlanetsBarAR1.SetActive(false);
			this.InfoPlanetsBarAR2.SetActive(true);
		}
		this.InfoPlanetsButtons.SetActive(true);
		
	}


	/// <summary>
	/// Called from show, so the info section starts closed each time the panel opens.
	/// </summary>
	public void hideInfoPlanetsButtons(){
		this.InfoPlanetsButtons.SetActive(false);		
	}
}
