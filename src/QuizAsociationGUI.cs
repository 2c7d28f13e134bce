/*
 * Runs one screen that hosts six drag-and-drop association quizzes: earth layers, moon phases,
 * planet names, planet order, planet composition and celestial bodies. Each quiz sits on its own
 * panel, which a caller opens with the matching show...Panel(true) call. Awake caches child
 * widgets by name, fills the fixed id arrays and hides every panel, so it must run before anything
 * else. Opening a panel shuffles ids, writes localized text and a key onto each draggable item,
 * and stores the expected key on each drop target. The matching check method reads the targets
 * back, colours each slot green or red and returns a combined result. The fields randomPlanets,
 * planetIndex and celestBodyIndex are shared by the configure, navigation and check methods, so
 * navigation and checking only make sense after the matching configure call.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuizAsociationGUI : Gui {

	//Sentence

	public UILabel LabelSentence;
	
	//*EARTH LAYERS QUESTION*//

	[Header("EARTH LAYERS ASOCIATION")]
	public GameObject EarthLayersPanel;

	//Options text
	public UILabel LabelEarthLayersOption0;
	/// <summary>
	/// These five labels, with LabelEarthLayersOption0 above, are the draggable layer names.
	/// setEarthLayersNames gives label i the text and drag key of shuffled id i.
	/// </summary>
	public UILabel LabelEarthLayersOption1;
	public UILabel LabelEarthLayersOption2;
	public UILabel LabelEarthLayersOption3;
	public UILabel LabelEarthLayersOption4;

	//Asociation Containers 
	public GameObject EarthLayerGroup0;					
	/// <summary>
	/// EarthLayerGroup0 above and these two are the three drop slots. Each carries an
	/// AsociationContainer whose IsCorrect flag is cleared on open and read by checkEarthLayers.
	/// </summary>
	public GameObject EarthLayerGroup1;
	public GameObject EarthLayerGroup2;

	//Answers
	public UISprite EarthLayer0;
	/// <summary>
	/// The text and background of each slot that checkEarthLayers tints. showEarthLayersPanel
	/// empties the texts but leaves them active.
	/// </summary>
	public UILabel _labelEarthLayer0;
	public UISprite EarthLayer1;
	public UILabel _labelEarthLayer1;
	public UISprite EarthLayer2;
	public UILabel _labelEarthLayer2;

	//Answers aux
	string[] _earthLayersOptionsID = new string[5];
	/// <summary>
	/// Holds the five ids of the five-slot array above in shuffled order. Its index i drives option
	/// label i.
	/// </summary>
	public List<string> RandomEarthLayersOptions;


	//*MOON PHASES ASOCIATION*//

	[Header("MOON PHASES ASOCIATION")]
	public GameObject MoonPhasesPanel;

	//Options text
	public UILabel labelMoonPhaseOption0;													
	/// <summary>
	/// labelMoonPhaseOption0 above through option 4 are the five draggable phase names: the four
	/// phases drawn as icons plus one distractor.
	/// </summary>
	public UILabel labelMoonPhaseOption1;
	public UILabel labelMoonPhaseOption2;
	public UILabel labelMoonPhaseOption3;
	public UILabel labelMoonPhaseOption4;

	/// <summary>
	/// Each PhaseN sprite is an icon to be named. Its PhaseNContainer is the drop target holding an
	/// AsociationContainer. The private label, bar and solution sprite of each container are found
	/// by child name in Awake.
	/// </summary>
	public UISprite Phase0;				//Icon to asociation
	public GameObject Phase0Container;	//Asociation container
	UILabel LabelPhase0;				//Label from asociation container
	UISprite Phase0Solution;			//Solution icon to asociation
	UISprite horizontalBar0;			//BG

	public UISprite Phase1;
	public GameObject Phase1Container;
	UILabel LabelPhase1;
	UISprite horizontalBar1;
	UISprite Phase1Solution;

	public UISprite Phase2;
	public GameObject Phase2Container;
	UILabel LabelPhase2;
	UISprite horizontalBar2;
	UISprite Phase2Solution;

	public UISprite Phase3;
	public GameObject Phase3Container;
	UILabel LabelPhase3;
	UISprite horizontalBar3;
	UISprite Phase3Solution;

	//Answers aux
	string[] moonPhasesOptionsID = new string[5];
	/// <summary>
	/// Only the four phases drawn as icons. The five-slot options array adds a distractor that is
	/// never one of these four, so every icon has exactly one matching option and one option is
	/// always left over.
	/// </summary>
	string[] moonPhasesID = new string[4];
	/// <summary>
	/// Two separate shuffles, so the order of the options and the order of the icons are
	/// independent.
	/// </summary>
	public List<string>	randomMoonPhasesOptions;
	public List<string>	randomMoonPhases;


	//*PLANETS NAMES ASOCIATION*//

	[Header("PLANETS NAMES ASOCIATION")]
	public GameObject PlanetsNamesPanel;

	//Options text
	public UILabel VenusLabel;
	/// <summary>
	/// Draggable name labels. setPlanetsNames gives each a fixed key from planetsID, so the labels
	/// never move between rounds; only the group icons are shuffled.
	/// </summary>
	public UILabel MercuryLabel;
	public UILabel MarsLabel;
	public UILabel EarthLabel;
	public UILabel JupiterLabel;
	public UILabel SaturnLabel;
	public UILabel UranusLabel;
	public UILabel NeptuneLabel;

	//Planet group
	public GameObject PlanetGroup0;
	/// <summary>
	/// Each group's icon comes from the child iconPlanet. Its label and background sit two levels
	/// down under labelPlanet. All are looked up in Awake.
	/// </summary>
	UISprite iconP0;
	UISprite bgP0;
	UILabel labelP0;

	public GameObject PlanetGroup1;
	UISprite iconP1;
	UISprite bgP1;
	UILabel labelP1;

	public GameObject PlanetGroup2;
	UISprite iconP2;
	UISprite bgP2;
	UILabel labelP2;

	public GameObject PlanetGroup3;
	UISprite iconP3;
	UISprite bgP3;
	UILabel labelP3;

	public GameObject PlanetGroup4;
	UISprite iconP4;
	UISprite bgP4;
	UILabel labelP4;

	public GameObject PlanetGroup5;
	UISprite iconP5;
	UISprite bgP5;
	UILabel labelP5;

	public GameObject PlanetGroup6;
	UISprite iconP6;
	UISprite bgP6;
	UILabel labelP6;

	public GameObject PlanetGroup7;
	UISprite iconP7;
	UISprite bgP7;
	UILabel labelP7;

	//Answers aux
	string[] planetsID = new string[8];
	/// <summary>
	/// Feedback palette shared by every check method, with the base colours restored by the reset
	/// methods. The background colours are translucent: an alpha of 51/255 gives 20 percent for
	/// green, 102/255 gives 40 percent for red and 89/255 about 35 percent for the base.
	/// </summary>
	Color greenText = new Color32 (93, 246, 22, 255);
	Color redText = new Color32 (255, 39, 39, 255);
	Color greenBackground = new Color32 (0, 244, 0, 51);
	Color redBackground = new Color32 (244, 0, 0, 102);
	Color baseColorText = new Color32 (115, 228, 255, 255);
	Color baseColorBackground = new Color32 (115, 228, 255, 89);
	/// <summary>
	/// Shared by the planet names, planet order and planet composition questions. Each configure
	/// call replaces it, so nextPlanet, previousPlanet and setPlanet read whatever list was
	/// configured last.
	/// </summary>
	public List<string> randomPlanets;


	//*PLANETS ORDER ASOCIATION*//

	[Header("PLANETS ORDER ASOCIATION")]
	public GameObject PlanetsOrderPanel;

	//Next and Previus buttoms
	public GameObject NextButton;
	/// <summary>
	/// ConfigureButtons points both buttons at a caller-chosen object with caller-chosen method
	/// names.
	/// </summary>
	public GameObject PreviusButton;

	//Planets order asociation items
	public UISprite PlanetsSelector;
	/// <summary>
	/// Shows the localized name of the planet currently on PlanetsSelector. PlanetsSelector is the
	/// single draggable item that nextPlanet and previousPlanet cycle through.
	/// </summary>
	UILabel planetsSelectorLabel;
	/// <summary>
	/// Sun and the eight planet sprites are fixed slots. Each planet slot's AsociationContainer
	/// expects that slot's own lowercase key, and its child label shows its position number.
	/// </summary>
	public UISprite Sun;
	UILabel LabelSun;
	public UISprite Venus;
	UILabel LabelVenus;
	public UISprite Mercury;
	UILabel LabelMercury;
	public UISprite Earth;
	UILabel LabelEarth;
	public UISprite Mars;
	UILabel LabelMars;
	public UISprite Jupiter;
	UILabel LabelJupiter;
	public UISprite Saturn;
	UILabel LabelSaturn;
	public UISprite Uranus;
	UILabel LabelUranus;
	public UISprite Neptune;
	UILabel LabelNeptune;

	//Planet order solution images
	public UISprite venusSolution;
	/// <summary>
	/// Tick or cross icon for each planet slot. These stay at alpha 0 until checkPlanetsOrder
	/// reveals them.
	/// </summary>
	public UISprite mercurySolution;
	public UISprite earthSolution;
	public UISprite marsSolution;
	public UISprite jupiterSolution;
	public UISprite saturnSolution;
	public UISprite uranusSolution;
	public UISprite neptuneSolution;

	//Answers aux
	int planetIndex = 0;
	string planetName;


	//*PLANETS COMPOSITION ASOCIATION*// 

	[Header("PLANETS COMPOSITION ASOCIATION")]
	public GameObject PlanetsCompositionPanel;
	/// <summary>
	/// The two surface zones each hold an AsociationContainerList with a list of expected keys and
	/// a list of currently dropped keys. Each of the eight groups below presents one shuffled
	/// planet.
	/// </summary>
	public GameObject PlanetsSurfaceComposition0;
	public GameObject PlanetsSurfaceComposition1;
	public GameObject PlanetCompositionGroup0;
	public GameObject PlanetCompositionGroup1;
	public GameObject PlanetCompositionGroup2;
	public GameObject PlanetCompositionGroup3;
	public GameObject PlanetCompositionGroup4;
	public GameObject PlanetCompositionGroup5;
	public GameObject PlanetCompositionGroup6;
	public GameObject PlanetCompositionGroup7;
	/// <summary>
	/// Zone headers, localized and upper-cased in configurePlanetsCompositionQuestion.
	/// </summary>
	public UILabel RockSurfaceLabel;
	public UILabel GasSurfaceLabel;


	//*CELEST BODY ASOCIATION*//

	[Header("CELEST BODY ASOCIATION")]
	public GameObject CelestBodyPanel;

	//Next and Previus buttoms
	public GameObject NextCelestBodyButton;
	public GameObject NextCelestBodyPreviusButton;

	//Celest body asociation items
	public UISprite CelestBodySelector;
	/// <summary>
	/// Shows the localized name of the body currently on CelestBodySelector, the one draggable item
	/// in this question.
	/// </summary>
	UILabel CelestBodySelectorLabel;
	/// <summary>
	/// Three definition slots. Each has a background tinted by checkCelestBody, a sprite whose
	/// GameObject carries the AsociationContainer, a definition text and a title. The title stays a
	/// blank line until checking.
	/// </summary>
	public UISprite backgroundCelestBodyOption0;
	public UISprite spriteCelestBodyOption0;
	public UILabel labelCelestBodyOption0;
	public UILabel labelTitleCelestBodyOption0;
	public UISprite spriteCelestBodyOption1;
	public UILabel labelCelestBodyOption1;
	public UISprite backgroundCelestBodyOption1;
	public UILabel labelTitleCelestBodyOption1;
	public UILabel labelCelestBodyOption2;
	public UISprite spriteCelestBodyOption2;
	public UISprite backgroundCelestBodyOption2;
	public UILabel labelTitleCelestBodyOption2;

	//Answers aux
	int celestBodyIndex = 0;
	string celestBodyName;
	/// <summary>
	/// randomCelestBody sets the order the selector cycles through, and randomCelestBodyOption sets
	/// which bodies fill the three definition slots. Both are shuffles of the same four ids.
	/// </summary>
	[HideInInspector]
	public List<string> randomCelestBody;
	[HideInInspector]
	public List<string> randomCelestBodyOption;
	/// <summary>
	/// Four ids but only three definition slots, so in each round one body has no slot that expects
	/// it.
	/// </summary>
	string[] celestBodyID = new string[4];


	//Awake.
	protected override void Awake(){
	
		// Base setup runs before the child lookups, and the UIPanel is then anchored to the UI
		// root with zero offsets.
		base.Awake ();

		//* SET ANCHORS *//
		GetComponent<UIPanel>().SetAnchor(NGUITools.GetRoot(gameObject),0,0,0,0);

		//* MOON PHASES ASOCIATION *//

		//Moon phases icons labels 
		LabelPhase0 = Phase0Container.transform.FindChildByName ("label").GetComponent<UILabel> ();
		// Each phase container must have children named label, horizontalBar and iconSolution. The
		// result of each lookup is passed straight to GetComponent.
		horizontalBar0 = Phase0Container.transform.FindChildByName ("horizontalBar").GetComponent<UISprite> ();
		Phase0Solution = Phase0Container.transform.FindChildByName ("iconSolution").GetComponent<UISprite> ();

		LabelPhase1 = Phase1Container.transform.FindChildByName ("label").GetComponent<UILabel> ();
		horizontalBar1 = Phase1Container.transform.FindChildByName ("horizontalBar").GetComponent<UISprite> ();
		Phase1Solution = Phase1Container.transform.FindChildByName ("iconSolution").GetComponent<UISprite> ();

		LabelPhase2 = Phase2Container.transform.FindChildByName ("label").GetComponent<UILabel> ();
		horizontalBar2 = Phase2Container.transform.FindChildByName ("horizontalBar").GetComponent<UISprite> ();
		Phase2Solution = Phase2Container.transform.FindChildByName ("iconSolution").GetComponent<UISprite> ();

		LabelPhase3 = Phase3Container.transform.FindChildByName ("label").GetComponent<UILabel> ();
		horizontalBar3 = Phase3Container.transform.FindChildByName ("horizontalBar").GetComponent<UISprite> ();
		Phase3Solution = Phase3Container.transform.FindChildByName ("iconSolution").GetComponent<UISprite> ();


		//* PLANETS NAMES ASOCIATION *//

		//Planet group components
		iconP0 = PlanetGroup0.transform.FindChildByName ("iconPlanet").GetComponent<UISprite> ();
		// Both the label and the background sit under the child labelPlanet, one level below the
		// group.
		labelP0 = PlanetGroup0.transform.FindChildByName ("labelPlanet").FindChildByName ("label").GetComponent<UILabel> ();
		bgP0 = PlanetGroup0.transform.FindChildByName ("labelPlanet").FindChildByName ("background").GetComponent<UISprite> ();

		iconP1 = PlanetGroup1.transform.FindChildByName ("iconPlanet").GetComponent<UISprite> ();
		labelP1 = PlanetGroup1.transform.FindChildByName ("labelPlanet").FindChildByName ("label").GetComponent<UILabel> ();
		bgP1 = PlanetGroup1.transform.FindChildByName ("labelPlanet").FindChildByName ("background").GetComponent<UISprite> ();

		iconP2 = PlanetGroup2.transform.FindChildByName ("iconPlanet").GetComponent<UISprite> ();
		labelP2 = PlanetGroup2.transform.FindChildByName ("labelPlanet").FindChildByName ("label").GetComponent<UILabel> ();
		bgP2 = PlanetGroup2.transform.FindChildByName ("labelPlanet").FindChildByName ("background").GetComponent<UISprite> ();

		iconP3 = PlanetGroup3.transform.FindChildByName ("iconPlanet").GetComponent<UISprite> ();
		labelP3 = PlanetGroup3.transform.FindChildByName ("labelPlanet").FindChildByName ("label").GetComponent<UILabel> ();
		bgP3 = PlanetGroup3.transform.FindChildByName ("labelPlanet").FindChildByName ("background").GetComponent<UISprite> ();

		iconP4 = PlanetGroup4.transform.FindChildByName ("iconPlanet").GetComponent<UISprite> ();
		labelP4 = PlanetGroup4.transform.FindChildByName ("labelPlanet").FindChildByName ("label").GetComponent<UILabel> ();
		bgP4 = PlanetGroup4.transform.FindChildByName ("labelPlanet").FindChildByName ("background").GetComponent<UISprite> ();

		iconP5 = PlanetGroup5.transform.FindChildByName ("iconPlanet").GetComponent<UISprite> ();
		labelP5 = PlanetGroup5.transform.FindChildByName ("labelPlanet").FindChildByName ("label").GetComponent<UILabel> ();
		bgP5 = PlanetGroup5.transform.FindChildByName ("labelPlanet").FindChildByName ("background").GetComponent<UISprite> ();

		iconP6 = PlanetGroup6.transform.FindChildByName ("iconPlanet").GetComponent<UISprite> ();
		labelP6 = PlanetGroup6.transform.FindChildByName ("labelPlanet").FindChildByName ("label").GetComponent<UILabel> ();
		bgP6 = PlanetGroup6.transform.FindChildByName ("labelPlanet").FindChildByName ("background").GetComponent<UISprite> ();

		iconP7 = PlanetGroup7.transform.FindChildByName ("iconPlanet").GetComponent<UISprite> ();
		labelP7 = PlanetGroup7.transform.FindChildByName ("labelPlanet").FindChildByName ("label").GetComponent<UILabel> ();
		bgP7 = PlanetGroup7.transform.FindChildByName ("labelPlanet").FindChildByName ("background").GetComponent<UISprite> ();


		//* PLANETS ORDER ASOCIATION *//

		//Celest bodies quantity labels 
		planetsSelectorLabel = PlanetsSelector.transform.FindChildByName ("LabelPlanetSelector").GetComponent<UILabel> ();
		// The selector's label is LabelPlanetSelector, and each slot's number label is named Label
		// plus the planet, for example LabelMars under Mars.
		LabelSun = Sun.transform.FindChildByName ("LabelSun").GetComponent<UILabel> ();
		LabelVenus = Venus.transform.FindChildByName ("LabelVenus").GetComponent<UILabel> ();
		LabelMercury = Mercury.transform.FindChildByName ("LabelMercury").GetComponent<UILabel> ();
		LabelEarth = Earth.transform.FindChildByName ("LabelEarth").GetComponent<UILabel> ();
		LabelMars = Mars.transform.FindChildByName ("LabelMars").GetComponent<UILabel> ();
		LabelJupiter = Jupiter.transform.FindChildByName ("LabelJupiter").GetComponent<UILabel> ();
		LabelSaturn = Saturn.transform.FindChildByName ("LabelSaturn").GetComponent<UILabel> ();
		LabelUranus = Uranus.transform.FindChildByName ("LabelUranus").GetComponent<UILabel> ();
		LabelNeptune = Neptune.transform.FindChildByName ("LabelNeptune").GetComponent<UILabel> ();


		//* CELEST BODY ASOCIATION *//

		CelestBodySelectorLabel = CelestBodySelector.transform.FindChildByName ("LabelCelestBodySelector").GetComponent<UILabel> ();

		

		//Setup ids
		setMoonPhasesID ();
		// The id arrays are filled once here and reused by every later shuffle, so this must
		// happen before any panel is shown. The hide call that follows starts the screen with
		// every panel closed.
		setPlanetsID ();
		setCelestBodyID();


		//Hide panels
		this.hide();
	}

	//Show
	public override void show(){
		// Opens the screen with every quiz panel closed; a caller then opens one. Each call with
		// false still resets that panel's widgets and, except for the celestial body panel,
		// rewrites the shared LabelSentence. Because the earth layers call comes last,
		// LabelSentence ends up holding the earth layers sentence.
		base.show ();

		showPlanetsNamePanel (false);
		showMoonPhasesPanel (false);
		showPlanetsOrderPanel (false);
		showPlanetsCompositionPanel (false);
		showCelestBodyPanel (false);
		showEarthLayersPanel (false);
	}

	//Hide
	public override void hide(){
		// Closes all six panels as well; Awake calls this so the screen starts hidden.
		base.hide ();

		showPlanetsNamePanel (false);
		showMoonPhasesPanel (false);
		showPlanetsOrderPanel (false);
		showPlanetsCompositionPanel (false);
		showCelestBodyPanel (false);
		showEarthLayersPanel (false);
	}

	//Refresh
	public override void refresh(){
		base.refresh();
	}

	//Setup buttons
	void setupButtonSendMessage(GameObject gameObj, GameObject parent, string nameMethod) {

		// The button object must carry a ButtonSendMessage. Its target and message are overwritten
		// with the given values.
		ButtonSendMessage buttonSendMessage = gameObj.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target = parent;
		buttonSendMessage.message = nameMethod;
	}

	//Config buttons next and pervius
	public void ConfigureButtons (GameObject parent, string nextButtonMehtod, string previousButtonMethod) {

		//Config next and previus buttons
		setupButtonSendMessage(NextButton, parent, nextButtonMehtod);
		// Only the planets order buttons are wired here: the first method name goes to NextButton
		// and the second to PreviusButton.
		setupButtonSendMessage(PreviusButton, parent, previousButtonMethod);
	}

	/// <summary>
	/// Stores the key a draggable item carries. Nothing happens when the object is null or has no
	/// AsociationQuizDragDropItem.
	/// </summary>
	void setKeyDragDropItem(GameObject go, string key) {
		if(go != null){
			AsociationQuizDragDropItem dragDropItem = go.GetComponent<AsociationQuizDragDropItem> ();
			if(dragDropItem != null){
				dragDropItem.KeyDragItem = key;
			}
		}
	}

	/// <summary>
	/// Sets the key a drop target expects. A null object, or one without an AsociationContainer, is
	/// skipped.
	/// </summary>
	void setAnswerAsociationContainer(GameObject go, string answer){
		if(go != null){
			AsociationContainer containerItem = go.GetComponent<AsociationContainer> ();
			if(containerItem != null){
				containerItem.CorrectOption = answer;
			}	
		}
	}

	/// <summary>
	/// Returns false for a null object. Otherwise it reads IsCorrect from the object's
	/// AsociationContainer, which the object is expected to carry.
	/// </summary>
	bool getAnswerAsociationContainer(GameObject go){

		if(go != null){
			AsociationContainer containerItem = go.GetComponent<AsociationContainer> ();
			return containerItem.IsCorrect;
		}
		return false;
	}

	/// <summary>
	/// Clears IsCorrect so a reopened question starts unanswered. CorrectOption keeps its previous
	/// value until a configure method sets it again.
	/// </summary>
	void resetAnswerAsociationContainer(GameObject go){
		if(go != null){
			AsociationContainer containerItem = go.GetComponent<AsociationContainer> ();
			containerItem.IsCorrect = false;
		}
	}

	/// <summary>
	/// Defers to the list's own CheckCorrect; a null object gives false.
	/// </summary>
	bool getAnswerAsociationContainerList(GameObject go){
		if(go != null){
			AsociationContainerList containerItem = go.GetComponent<AsociationContainerList> ();
			return containerItem.CheckCorrect();
		}

		return false;
	}

	/// <summary>
	/// Scans ListCorrectOption for an exact string match. It returns false for a null object or one
	/// without an AsociationContainerList.
	/// </summary>
	bool isAnswerInCorrectList(GameObject go, string nameAnswer){
		if(go != null){
			AsociationContainerList containerItem = go.GetComponent<AsociationContainerList> ();
			if(containerItem != null){
				for(int i = 0; i < containerItem.ListCorrectOption.Length; i++){
					if(containerItem.ListCorrectOption[i] == nameAnswer){
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The same scan over currentListOptions, the keys currently dropped into the zone.
	/// </summary>
	bool isAnswerInCunrrentList(GameObject go, string nameAnswer){
		if(go != null){
			AsociationContainerList containerItem = go.GetComponent<AsociationContainerList> ();
			if(containerItem != null){
				for(int i = 0; i < containerItem.currentListOptions.Length; i++){
					if(containerItem.currentListOptions[i] == nameAnswer){
						return true;
					}
				}
			}
		}
		return false;
	}

	//Setup Earth layers names
	public void setEarthLayersNames () {
		
		// Each id is used both as the key into the Names table for the shown text and as the drag
		// key. The drop slots therefore compare ids, never the displayed words.
		string keyLanguage = "Names";
		RandomEarthLayersOptions = new List<string>();
		// The five id slots must be filled before the shuffle reads them.
		getEarthLayersOptionsID ();
		RandomEarthLayersOptions = ListUtils.Shuffle (_earthLayersOptionsID) as List<string>;

		// For example, if the shuffle puts layerMantle first, option 0 shows the localized mantle
		// name and carries the key layerMantle.
		LabelEarthLayersOption0.text = Language.Get (RandomEarthLayersOptions [0],keyLanguage);
		setKeyDragDropItem (LabelEarthLayersOption0.gameObject, RandomEarthLayersOptions [0]);
		LabelEarthLayersOption1.text = Language.Get (RandomEarthLayersOptions[1], keyLanguage);
		setKeyDragDropItem (LabelEarthLayersOption1.gameObject, RandomEarthLayersOptions [1]);
		LabelEarthLayersOption2.text = Language.Get (RandomEarthLayersOptions[2], keyLanguage);
		setKeyDragDropItem (LabelEarthLayersOption2.gameObject, RandomEarthLayersOptions [2]);
		LabelEarthLayersOption3.text = Language.Get (RandomEarthLayersOptions[3], keyLanguage);
		setKeyDragDropItem (LabelEarthLayersOption3.gameObject, RandomEarthLayersOptions [3]);
		LabelEarthLayersOption4.text = Language.Get (RandomEarthLayersOptions[4], keyLanguage);
		setKeyDragDropItem (LabelEarthLayersOption4.gameObject, RandomEarthLayersOptions [4]);
	}

	//set random layer question
	void getEarthLayersOptionsID(){
		int rand;
		// Unity's integer Random.Range excludes its upper bound, so rand is 1, 2 or 3 and exactly
		// one branch below runs. Slots 0 to 2 always hold the same three layers.
		rand = Random.Range(1,4);
		_earthLayersOptionsID[0] = "layerCore";
		_earthLayersOptionsID[1] = "layerCrust";
		_earthLayersOptionsID[2] = "layerMantle";

		// Each case fills slots 3 and 4 with a different pair of extra layers, giving five options
		// for three drop slots.
		if(rand == 1){
			_earthLayersOptionsID[3] = "layerHydrosphere";
			_earthLayersOptionsID[4] = "layerLithosphere";
		}
		if(rand == 2){
			_earthLayersOptionsID[3] = "layerHydrosphere";
			_earthLayersOptionsID[4] = "layerAtmosphere";
		}
		if(rand == 3){
			_earthLayersOptionsID[3] = "layerLytosphere";
			_earthLayersOptionsID[4] = "layerAtmosphere";
		}
	}

	//Show Earth layers panel
	public void showEarthLayersPanel(bool show){
		
		// Colours and slot flags are reset even when hiding, so the next show starts from the base
		// palette.
		EarthLayersPanel.SetActive(show);
		resetEarthLayersQuestion ();
		LabelSentence.text = Language.Get ("earthLayers","Ex_Asociation");
		// The three slot labels are emptied but kept active.
		showLabel(_labelEarthLayer0,string.Empty, true);
		showLabel(_labelEarthLayer1,string.Empty, true);
		showLabel(_labelEarthLayer2,string.Empty, true);

		// A new set of shuffled options is drawn only when showing.
		if(show){
			setEarthLayersNames ();
		}
	}

	//Reset earth layer question
	public void resetEarthLayersQuestion() {
		
		// Restores the base text colour on the slot and option labels and the base background on
		// the slot sprites, then clears each slot's IsCorrect flag.
		_labelEarthLayer0.color = baseColorText;
		_labelEarthLayer1.color = baseColorText;
		_labelEarthLayer2.color = baseColorText;

		LabelEarthLayersOption0.color = baseColorText;
		LabelEarthLayersOption1.color = baseColorText;
		LabelEarthLayersOption2.color = baseColorText;
		LabelEarthLayersOption3.color = baseColorText;
		LabelEarthLayersOption4.color = baseColorText;

		EarthLayer0.color = baseColorBackground;
		EarthLayer1.color = baseColorBackground;
		EarthLayer2.color = baseColorBackground;

		resetAnswerAsociationContainer(EarthLayerGroup0);
		resetAnswerAsociationContainer(EarthLayerGroup1);
		resetAnswerAsociationContainer(EarthLayerGroup2);
	}

	//Setup moon phases names
	public void setMoonPhasesNames () {
		
		// Same pattern as the earth layers: each id is both the Names-table key and the drag key
		// of its option label.
		string keyLanguage = "Names";
		randomMoonPhasesOptions = new List<string>();
		// This fills all five ids, including the random distractor, and also resets the option
		// colours before the shuffle.
		getMoonPhasesOptionsID ();
		randomMoonPhasesOptions = ListUtils.Shuffle (moonPhasesOptionsID) as List<string>;

		labelMoonPhaseOption0.text = Language.Get (randomMoonPhasesOptions [0], keyLanguage);
		setKeyDragDropItem (labelMoonPhaseOption0.gameObject, randomMoonPhasesOptions [0]);
		labelMoonPhaseOption1.text = Language.Get (randomMoonPhasesOptions [1], keyLanguage);
		setKeyDragDropItem (labelMoonPhaseOption1.gameObject, randomMoonPhasesOptions [1]);
		labelMoonPhaseOption2.text = Language.Get (randomMoonPhasesOptions [2], keyLanguage);
		setKeyDragDropItem (labelMoonPhaseOption2.gameObject, randomMoonPhasesOptions [2]);
		labelMoonPhaseOption3.text = Language.Get (randomMoonPhasesOptions [3], keyLanguage);
		setKeyDragDropItem (labelMoonPhaseOption3.gameObject, randomMoonPhasesOptions [3]);
		labelMoonPhaseOption4.text = Language.Get (randomMoonPhasesOptions [4], keyLanguage);
		setKeyDragDropItem (labelMoonPhaseOption4.gameObject, randomMoonPhasesOptions [4]);
	}

	void setMoonPhasesID(){
		// The four phases shown as icons. Their order here does not matter because
		// configureMoonPhasesQuestion shuffles them.
		moonPhasesID [0] = "fullMoonKey";
		moonPhasesID [1] = "waningCrescentKey";
		moonPhasesID [2] = "waxingCrescentKey";
		moonPhasesID [3] = "newMoonKey";
	}

	//Show moon phases asociation panel
	public void showMoonPhasesPanel(bool show){
		
		// The active state, sentence, slot numbers 1. to 4. and hidden solution icons are applied
		// whether showing or hiding.
		MoonPhasesPanel.SetActive(show);
		LabelSentence.text = Language.Get ("moonPhases","Ex_Asociation");

		showLabel (LabelPhase0,"1.", true);
		showLabel (LabelPhase1,"2.", true);
		showLabel (LabelPhase2,"3.", true);
		showLabel (LabelPhase3,"4.", true);

		showMoonPhasesSolutions(false);

		if(show){
			configureMoonPhasesQuestion ();
		}
	}

	public void configureMoonPhasesQuestion () {
		
		// The options are drawn first, then the slot colours and flags are reset, then the icons
		// are shuffled and assigned.
		setMoonPhasesNames ();
		resetMoonPhasesQuestion();

		//Get random index
		randomMoonPhases = new List<string>();
		randomMoonPhases = ListUtils.Shuffle (moonPhasesID) as List<string>;

		// The icon sprite is the id with Key removed, so waxingCrescentKey shows the sprite
		// waxingCrescent. The GameObject name and the container's expected answer keep the full
		// id, which equals the drag key of the matching option.
		Phase0.spriteName = randomMoonPhases [0].Replace("Key","");
		Phase0.name = randomMoonPhases [0];
		setAnswerAsociationContainer(Phase0Container.gameObject, randomMoonPhases [0]);

		Phase1.spriteName = randomMoonPhases [1].Replace ("Key","");
		Phase1.name = randomMoonPhases [1];
		setAnswerAsociationContainer(Phase1Container.gameObject, randomMoonPhases[1]);

		Phase2.spriteName = randomMoonPhases [2].Replace ("Key","");
		Phase2.name = randomMoonPhases [2];
		setAnswerAsociationContainer(Phase2Container.gameObject, randomMoonPhases[2]);

		Phase3.spriteName = randomMoonPhases [3].Replace ("Key","");
		Phase3.name = randomMoonPhases [3];
		setAnswerAsociationContainer(Phase3Container.gameObject, randomMoonPhases[3]);
	}

	void getMoonPhasesOptionsID(){
		int rand;
		// rand is 1 to 4, because the upper bound is excluded. Each value picks, as the fifth
		// option, one phase that is not among the four icons.
		rand = Random.Range(1,5);

		moonPhasesOptionsID [0] = "fullMoonKey";
		moonPhasesOptionsID [1] = "waningCrescentKey";
		moonPhasesOptionsID [2] = "waxingCrescentKey";
		moonPhasesOptionsID [3] = "newMoonKey";
		if (rand == 1) {
			moonPhasesOptionsID [4] = "waningGibbousKey";
		}

		if (rand == 2) {
			moonPhasesOptionsID [4] = "thirdQuarterKey";
		}

		if (rand == 3) {
			moonPhasesOptionsID [4] = "firstQuarterKey";
		}

		if (rand == 4) {
			moonPhasesOptionsID [4] = "waxingGibbousKey";
		}

		// The option colours are reset here, so every redraw of the options also clears their
		// feedback colour.
		labelMoonPhaseOption0.color = baseColorText;
		labelMoonPhaseOption1.color = baseColorText;
		labelMoonPhaseOption2.color = baseColorText;
		labelMoonPhaseOption3.color = baseColorText;
		labelMoonPhaseOption4.color = baseColorText;
		
	}

	/// <summary>
	/// Visibility changes through alpha only; the solution icons stay active.
	/// </summary>
	void showMoonPhasesSolutions(bool show){
		if (show) {
			
			Phase0Solution.alpha = 1f;
			Phase1Solution.alpha = 1f;
			Phase2Solution.alpha = 1f;
			Phase3Solution.alpha = 1f;
		} else {
			
			Phase0Solution.alpha = 0f;
			Phase1Solution.alpha = 0f;
			Phase2Solution.alpha = 0f;
			Phase3Solution.alpha = 0f;
		}
	}

	/// <summary>
	/// Returns the slot labels and bars to the base colour and clears each container's flag.
	/// checkPhashes later recolours them and sets the solution sprites.
	/// </summary>
	public void resetMoonPhasesQuestion() {
		
		LabelPhase0.color = baseColorText;
		LabelPhase1.color = baseColorText;
		LabelPhase2.color = baseColorText;
		LabelPhase3.color = baseColorText;
		horizontalBar0.color = baseColorText;
		horizontalBar1.color = baseColorText;
		horizontalBar2.color = baseColorText;
		horizontalBar3.color = baseColorText;
		resetAnswerAsociationContainer(Phase0Container.gameObject);
		resetAnswerAsociationContainer(Phase1Container.gameObject);
		resetAnswerAsociationContainer(Phase2Container.gameObject);
		resetAnswerAsociationContainer(Phase3Container.gameObject);
	}

	//Setup planets names
	public void setPlanetsNames () {
		
		// The shown names come from the Ex_Asociation table using keys with name appended. The
		// drag keys are the bare lowercase ids that planetsID and the slot answers use.
		string keyLanguage = "Ex_Asociation";
		MercuryLabel.text = Language.Get ("mercuryname",keyLanguage);
		setKeyDragDropItem (MercuryLabel.gameObject,"mercury");
		VenusLabel.text = Language.Get ("venusname",keyLanguage);
		setKeyDragDropItem (VenusLabel.gameObject,"venus");
		EarthLabel.text = Language.Get ("earthname",keyLanguage);
		setKeyDragDropItem (EarthLabel.gameObject,"earth");
		MarsLabel.text = Language.Get ("marsname",keyLanguage);
		setKeyDragDropItem (MarsLabel.gameObject,"mars");
		JupiterLabel.text = Language.Get ("jupitername",keyLanguage);
		setKeyDragDropItem (JupiterLabel.gameObject,"jupiter");
		SaturnLabel.text = Language.Get ("saturnname",keyLanguage);
		setKeyDragDropItem (SaturnLabel.gameObject,"saturn");
		UranusLabel.text = Language.Get ("uranusname",keyLanguage);
		setKeyDragDropItem (UranusLabel.gameObject,"uranus");
		NeptuneLabel.text = Language.Get ("neptunename",keyLanguage);
		setKeyDragDropItem (NeptuneLabel.gameObject,"neptune");
	}

	//Show planets names panel
	public void showPlanetsNamePanel(bool show){
		
		// As with the other panels, the sentence and the emptied, hidden group labels are applied
		// even when closing.
		PlanetsNamesPanel.SetActive(show);
		LabelSentence.text = Language.Get ("planetNames","Ex_Asociation");

		// Group labels start empty and inactive; showLabelPlanetName can later fill and show one.
		showLabel (labelP0,string.Empty, false);
		showLabel (labelP1,string.Empty, false);
		showLabel (labelP2,string.Empty, false);
		showLabel (labelP3,string.Empty, false);
		showLabel (labelP4,string.Empty, false);
		showLabel (labelP5,string.Empty, false);
		showLabel (labelP6,string.Empty, false);
		showLabel (labelP7,string.Empty, false);

		if(show){

			//Configure question
			configurePlanetsNameQuestion ();

		}

	}

	/// <summary>
	/// The name labels keep fixed keys, and only the eight icons are shuffled. Each group's
	/// container expects the key of the icon drawn in it. For example, if randomPlanets[3] is mars,
	/// group 3 shows the mars sprite and accepts the label keyed mars.
	/// </summary>
	public void configurePlanetsNameQuestion () {
		
		//Setup labels
		setPlanetsNames ();
		//Clear question answers
		resetPlanetsNamesQuestions ();

		//Get random index
		randomPlanets = new List<string>();
		randomPlanets = ListUtils.Shuffle (planetsID) as List<string>;

		//Assigned random planets
		iconP0.spriteName = randomPlanets[0];
		// The icon's GameObject is renamed to the key as well.
		iconP0.name = randomPlanets [0];

		iconP1.spriteName = randomPlanets[1];
		iconP1.name = randomPlanets [1];

		iconP2.spriteName = randomPlanets[2];
		iconP2.name = randomPlanets [2];

		iconP3.spriteName = randomPlanets[3];
		iconP3.name = randomPlanets [3];

		iconP4.spriteName = randomPlanets[4];
		iconP4.name = randomPlanets [4];

		iconP5.spriteName = randomPlanets[5];
		iconP5.name = randomPlanets [5];

		iconP6.spriteName = randomPlanets[6];
		iconP6.name = randomPlanets [6];

		iconP7.spriteName = randomPlanets[7];
		iconP7.name = randomPlanets [7];

		//Assigned answers
		setAnswerAsociationContainer(PlanetGroup0, randomPlanets[0]);
		setAnswerAsociationContainer(PlanetGroup1, randomPlanets[1]);
		setAnswerAsociationContainer(PlanetGroup2, randomPlanets[2]);
		setAnswerAsociationContainer(PlanetGroup3, randomPlanets[3]);
		setAnswerAsociationContainer(PlanetGroup4, randomPlanets[4]);
		setAnswerAsociationContainer(PlanetGroup5, randomPlanets[5]);
		setAnswerAsociationContainer(PlanetGroup6, randomPlanets[6]);
		setAnswerAsociationContainer(PlanetGroup7, randomPlanets[7]);
	}

	void setPlanetsID(){
		// The eight planet keys used by the names, order and composition questions. They match the
		// drag keys from setPlanetsNames and the fixed slot answers in
		// configurePlanetsOrderQuestion.
		planetsID [0] = "venus";
		planetsID [1] = "mercury";
		planetsID [2] = "earth";
		planetsID [3] = "mars";
		planetsID [4] = "jupiter";
		planetsID [5] = "saturn";
		planetsID [6] = "uranus";
		planetsID [7] = "neptune";
	}

	//Reset planets names question
	public void resetPlanetsNamesQuestions() {
		
		//Background reset
		bgP0.color = baseColorBackground;
		bgP1.color = baseColorBackground;
		bgP2.color = baseColorBackground;
		bgP3.color = baseColorBackground;
		bgP4.color = baseColorBackground;
		bgP5.color = baseColorBackground;
		bgP6.color = baseColorBackground;
		bgP7.color = baseColorBackground;

		//Label Container reset
		labelP0.color = baseColorText;
		labelP1.color = baseColorText;
		labelP2.color = baseColorText;
		labelP3.color = baseColorText;
		labelP4.color = baseColorText;
		labelP5.color = baseColorText;
		labelP6.color = baseColorText;
		labelP7.color = baseColorText;

		VenusLabel.color = baseColorText;
		MercuryLabel.color = baseColorText;
		MarsLabel.color = baseColorText;
		EarthLabel.color = baseColorText;
		JupiterLabel.color = baseColorText;
		SaturnLabel.color = baseColorText;
		UranusLabel.color = baseColorText;
		NeptuneLabel.color = baseColorText;

		//Set default answers
		resetAnswerAsociationContainer(PlanetGroup0);
		resetAnswerAsociationContainer(PlanetGroup1);
		resetAnswerAsociationContainer(PlanetGroup2);
		resetAnswerAsociationContainer(PlanetGroup3);
		resetAnswerAsociationContainer(PlanetGroup4);
		resetAnswerAsociationContainer(PlanetGroup5);
		resetAnswerAsociationContainer(PlanetGroup6);
		resetAnswerAsociationContainer(PlanetGroup7);
	}

	//Show labels planets
	public void showLabelPlanetName(GameObject parent, bool show, string keyPlanet){
		// Looks up labelPlanet/label on demand, toggles it, and fills it from the Names table with
		// keyPlanet plus name; for example, mars gives the key marsname.
		Transform labelContainer = parent.transform.FindChildByName ("labelPlanet").FindChildByName("label");
		labelContainer.gameObject.SetActive (show);
		labelContainer.GetComponent<UILabel> ().text = Language.Get (keyPlanet + "name","Names");
	}

	//Show planets order panel
	public void showPlanetsOrderPanel(bool show){
		
		// The panel state and hidden solution icons come first, then the numbered slot labels,
		// then a random start index, and only then the question itself.
		PlanetsOrderPanel.SetActive(show);
		showPlanetsOrderSolutions (false);
		LabelSentence.text = Language.Get ("planetsOrder","Ex_Asociation");

		// The Sun label gets its name but stays hidden. The planet slots show 1 to 8 in the order
		// Mercury, Venus, Earth, Mars, Jupiter, Saturn, Uranus, Neptune.
		showLabel (LabelSun,Language.Get ("sunname","Ex_Asociation"), false);
		showLabel (LabelMercury,"1", true);
		showLabel (LabelVenus,"2", true);
		showLabel (LabelEarth,"3", true);
		showLabel (LabelMars,"4", true);
		showLabel (LabelJupiter,"5", true);
		showLabel (LabelSaturn,"6", true);
		showLabel (LabelUranus,"7", true);
		showLabel (LabelNeptune,"8", true);

		// Integer Random.Range excludes 7, so the selector starts on one of shuffled positions 0
		// to 6. The index is redrawn even when hiding.
		planetIndex = Random.Range (0, 7);

		if(show){

			//Configure question
			configurePlanetsOrderQuestion ();
		}
	}

	public void configurePlanetsOrderQuestion () {
		
		// Clears the eight slot flags and reshuffles randomPlanets, replacing whatever the names
		// or composition question stored there.
		resetPlanetsOrderQuestion ();
		randomPlanets = new List<string> ();
		randomPlanets = ListUtils.Shuffle (planetsID) as List<string>;
		PlanetsSelector.spriteName = randomPlanets [planetIndex];
		PlanetsSelector.name = randomPlanets [planetIndex];
		// The selector's drag key and GameObject name are the planet key, which a slot compares
		// with its own fixed expected answer.
		setKeyDragDropItem (PlanetsSelector.gameObject,randomPlanets [planetIndex]);
		planetsSelectorLabel.text = Language.Get (randomPlanets [planetIndex] + "name", "Ex_Asociation");
		// Slot answers are fixed by position and never shuffled: the Venus slot always expects
		// venus, and so on.
		setAnswerAsociationContainer (Venus.gameObject, "venus");
		setAnswerAsociationContainer (Mercury.gameObject, "mercury");
		setAnswerAsociationContainer (Earth.gameObject, "earth");
		setAnswerAsociationContainer (Mars.gameObject, "mars");
		setAnswerAsociationContainer (Jupiter.gameObject, "jupiter");
		setAnswerAsociationContainer (Saturn.gameObject, "saturn");
		setAnswerAsociationContainer (Uranus.gameObject, "uranus");
		setAnswerAsociationContainer (Neptune.gameObject, "neptune");
	}


	public void finishPlanetsOrderQuestion(){
		// Sets every slot sprite to circulo-planetas. configurePlanetsOrderQuestion does not touch
		// these sprites.
		Venus.spriteName = "circulo-planetas";
		Mercury.spriteName = "circulo-planetas";
		Earth.spriteName = "circulo-planetas";
		Mars.spriteName = "circulo-planetas";
		Jupiter.spriteName = "circulo-planetas";
		Saturn.spriteName = "circulo-planetas";
		Uranus.spriteName = "circulo-planetas";
		Neptune.spriteName = "circulo-planetas";
	}

	//Next planet
	public void nextPlanet() {
		// Moves forward with wraparound. With eight planets, index 7 returns to 0; otherwise the
		// index is pre-incremented inside the subscript. randomPlanets must already hold the list
		// from configurePlanetsOrderQuestion.
		if(planetIndex < randomPlanets.Count -1){
			PlanetsSelector.spriteName = randomPlanets [planetIndex += 1];
		} else {
			planetIndex = 0;
			PlanetsSelector.spriteName = randomPlanets [planetIndex];
		}
		// The label and drag key follow the new index, so a drop is checked against the planet now
		// shown.
		planetsSelectorLabel.text = Language.Get (randomPlanets [planetIndex] + "name", "Ex_Asociation");
		setKeyDragDropItem (PlanetsSelector.gameObject,randomPlanets [planetIndex]);
	}

	//Previus planet
	public void previousPlanet() {
		// Moves backward. At 0 the index is set to 8 and then decremented to 7, the last of the
		// eight planets, so this branch depends on the list having exactly eight entries.
		if(planetIndex > 0){
			PlanetsSelector.spriteName = randomPlanets [planetIndex -= 1];
		} else {
			planetIndex = 8;
			PlanetsSelector.spriteName = randomPlanets [planetIndex -= 1];
		}
		planetsSelectorLabel.text = Language.Get (randomPlanets [planetIndex] + "name", "Ex_Asociation");
		setKeyDragDropItem (PlanetsSelector.gameObject,randomPlanets [planetIndex]);

	}

	//Set planet sprite
	public void setPlanet(UISprite planet, UILabel label, string text, bool show){
		// Copies the selector's current planet, taken from planetIndex rather than the parameters,
		// onto a slot sprite and sets that slot's label.
		planet.spriteName = randomPlanets [planetIndex];
		showLabel (label, text, show);
	}

	//Show solutions
	void showPlanetsOrderSolutions(bool show){
		// Uses alpha, so the hidden icons stay active.
		if (show) {
			venusSolution.alpha = 1f;
			mercurySolution.alpha = 1f;
			earthSolution.alpha = 1f;
			marsSolution.alpha = 1f;
			jupiterSolution.alpha = 1f;
			saturnSolution.alpha = 1f;
			uranusSolution.alpha = 1f;
			neptuneSolution.alpha = 1f;
		} else {
			venusSolution.alpha = 0f;
			mercurySolution.alpha = 0f;
			earthSolution.alpha = 0f;
			marsSolution.alpha = 0f;
			jupiterSolution.alpha = 0f;
			saturnSolution.alpha = 0f;
			uranusSolution.alpha = 0f;
			neptuneSolution.alpha = 0f;
		}
	}

	//Reset planets order question
	void resetPlanetsOrderQuestion () {
		
		// Clears only the IsCorrect flags of the eight slots. Slot sprites are handled by
		// finishPlanetsOrderQuestion and solution icons by showPlanetsOrderSolutions.
		resetAnswerAsociationContainer(Venus.gameObject);
		resetAnswerAsociationContainer(Mercury.gameObject);
		resetAnswerAsociationContainer(Earth.gameObject);
		resetAnswerAsociationContainer(Mars.gameObject);
		resetAnswerAsociationContainer(Jupiter.gameObject);
		resetAnswerAsociationContainer(Saturn.gameObject);
		resetAnswerAsociationContainer(Uranus.gameObject);
		resetAnswerAsociationContainer(Neptune.gameObject);
	}

	void setCelestBodyID(){
		// Four body keys. The Language lookups append name or def to them to form the display
		// keys.
		celestBodyID [0] = "meteoroid";
		celestBodyID [1] = "satart";
		celestBodyID [2] = "comet";
		celestBodyID [3] = "asteroid";
	}

	//Show celest body panel 
	public void showCelestBodyPanel (bool show) {
		// configureCelestBodyQuestion runs for both show and hide, so closing the panel also
		// empties the slots and redraws the index.
		CelestBodyPanel.SetActive(show);
		configureCelestBodyQuestion (show);
	}

	public void configureCelestBodyQuestion (bool show) {
		// Range (0, 3) gives 0, 1 or 2, so the selector never starts on the fourth shuffled body.
		celestBodyIndex = Random.Range (0, 3);
		// The reset comes first so the slot sprites, backgrounds and flags are clean even when
		// only hiding.
		resetCelestBodyQuestion ();
		if (show) {
			LabelSentence.text = Language.Get ("celestBodies","Ex_Asociation");
			randomCelestBody = new List<string> ();
			randomCelestBodyOption = new List<string> ();
			// Two independent shuffles of the same four keys. The first fixes the selector's cycle
			// order; the second picks which three bodies get definition slots and in what order.
			// For example, if the option shuffle puts comet last, no slot expects comet this
			// round.
			randomCelestBody = ListUtils.Shuffle (celestBodyID) as List<string>;
			randomCelestBodyOption = ListUtils.Shuffle (celestBodyID) as List<string>;

			//Set celest body selector
			CelestBodySelector.spriteName = randomCelestBody [celestBodyIndex];
			setKeyDragDropItem (CelestBodySelector.gameObject, randomCelestBody [celestBodyIndex]);
			CelestBodySelectorLabel.text = Language.Get (randomCelestBody [celestBodyIndex] + "name", "Ex_Asociation");

			//Set celest body options
			labelCelestBodyOption0.text = Language.Get(randomCelestBodyOption[0] + "def","Ex_Asociation");
			// The title stays a blank line until checkCelestBody replaces it with the real body
			// name.
			showLabel (labelTitleCelestBodyOption0, "______", true);
			// The expected answer is stored on the slot's sprite object, which is the object the
			// check reads.
			setAnswerAsociationContainer(spriteCelestBodyOption0.gameObject, randomCelestBodyOption[0]);

			labelCelestBodyOption1.text = Language.Get(randomCelestBodyOption[1] + "def","Ex_Asociation");
			showLabel (labelTitleCelestBodyOption1, "______", true);
			setAnswerAsociationContainer(spriteCelestBodyOption1.gameObject, randomCelestBodyOption[1]);

			labelCelestBodyOption2.text = Language.Get(randomCelestBodyOption[2] + "def","Ex_Asociation");
			showLabel (labelTitleCelestBodyOption2, "______", true);
			setAnswerAsociationContainer(spriteCelestBodyOption2.gameObject, randomCelestBodyOption[2]);
		}	
	}

	//Next document
	public void nextCelestBody() {
		
		// Plays the menu change sound before moving to the next body.
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1);
		// After the last of the four bodies the index wraps to 0; otherwise it is pre-incremented
		// inside the subscript.
		if(celestBodyIndex < randomCelestBody.Count - 1){
			CelestBodySelector.spriteName = randomCelestBody [celestBodyIndex += 1];
		} else {
			celestBodyIndex = 0;
			CelestBodySelector.spriteName = randomCelestBody [celestBodyIndex];
		}
		CelestBodySelectorLabel.text = Language.Get (randomCelestBody [celestBodyIndex] + "name", "Ex_Asociation");
		setKeyDragDropItem (CelestBodySelector.gameObject, randomCelestBody [celestBodyIndex]);
	}

	//Previus document
	public void previousCelestBody() {
		
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1);
		if(celestBodyIndex > 0){
			CelestBodySelector.spriteName = randomCelestBody [celestBodyIndex -= 1];
		} else {
			// At 0 the index is set to 4 and then decremented to 3, the last of the four bodies.
			celestBodyIndex = 4;
			CelestBodySelector.spriteName = randomCelestBody [celestBodyIndex -= 1];
		}
		CelestBodySelectorLabel.text = Language.Get (randomCelestBody [celestBodyIndex] + "name", "Ex_Asociation");
		setKeyDragDropItem (CelestBodySelector.gameObject, randomCelestBody [celestBodyIndex]);
	}

	public void finishCelesBodyQuestion () {
		// Empties the three slot sprites. resetCelestBodyQuestion does the same and also resets
		// the colours and flags.
		spriteCelestBodyOption0.spriteName = "empty";
		spriteCelestBodyOption1.spriteName = "empty";
		spriteCelestBodyOption2.spriteName = "empty";
	}

	//Reset celest body question
	void resetCelestBodyQuestion () {
		
		spriteCelestBodyOption0.spriteName = "empty";
		spriteCelestBodyOption1.spriteName = "empty";
		spriteCelestBodyOption2.spriteName = "empty";
		backgroundCelestBodyOption0.color = baseColorBackground;
		backgroundCelestBodyOption1.color = baseColorBackground;
		backgroundCelestBodyOption2.color = baseColorBackground;

		resetAnswerAsociationContainer(spriteCelestBodyOption0.gameObject);
		resetAnswerAsociationContainer(spriteCelestBodyOption1.gameObject);
		resetAnswerAsociationContainer(spriteCelestBodyOption2.gameObject);
	}

	//Show planets composition panel
	public void showPlanetsCompositionPanel(bool show){
		
		// The sentence is written even when hiding; a new question is drawn only when showing.
		PlanetsCompositionPanel.SetActive (show);
		LabelSentence.text = Language.Get ("planetsComposition","Ex_Asociation");

		if (show) {
			configurePlanetsCompositionQuestion ();
		}
	}

	void resetPlanetComposition(GameObject parentCompositionItem, string origName){
		// Restoring the scene name matters because setupPlanetComposition renames the group to its
		// planet key, and checkPlanetsComposition reads that name as the answer.
		parentCompositionItem.name = origName;
	}

	void setupPlanetComposition(GameObject parentCompositionItem, string keyCelest){
		//Sprite name
		UISprite dragItem = parentCompositionItem.transform.FindChildByName ("PlanetDragItem").GetComponent<UISprite> ();
		UISprite icon = parentCompositionItem.transform.FindChildByName ("PlanetItem").GetComponent<UISprite> ();
		dragItem.spriteName =  keyCelest;
		icon.spriteName = keyCelest;
		UILabel labelCelestItem = parentCompositionItem.transform.FindChild ("labelPlanet").GetComponent<UILabel> ();
		labelCelestItem.text = Language.Get (keyCelest + "name", "Ex_Asociation");
		labelCelestItem.color = baseColorText;
		// The drag key and the group's new name are both the planet key, so the check can work
		// from the group name alone.
		setKeyDragDropItem (dragItem.gameObject, keyCelest);
		parentCompositionItem.name = keyCelest;
	}
	/// <summary>
	/// Colours the group label green or red, sets the solution sprite to tick or cruz, then
	/// activates the icon.
	/// </summary>
	private void setupPlanetCompositionAnswer(GameObject parentCompositionItem, bool correct){
		UILabel labelCelestItem = parentCompositionItem.transform.FindChild ("labelPlanet").GetComponent<UILabel> ();
		UISprite solutionIcon = parentCompositionItem.transform.FindChild ("solution").GetComponent<UISprite> ();
		if (correct) {
			labelCelestItem.color = greenText;
			solutionIcon.spriteName = "tick";
		} else {
			labelCelestItem.color = redText;
			solutionIcon.spriteName = "cruz";
		}
		solutionIcon.gameObject.SetActive(true);
	}

	public void configurePlanetsCompositionQuestion () {

		//Randomize Celest body
		randomPlanets = new List<string> ();
		// The shuffle comes before the reset, and the reset comes before the setup calls. The
		// reset restores the default names and the setup then renames each group. In the opposite
		// order, the groups would keep names like PlanetCompositionItem0 and no group would match
		// during checking.
		randomPlanets = ListUtils.Shuffle (planetsID) as List<string>;
		resetPlanetsCompositionQuestion ();


		//Setup celest compositions
		setupPlanetComposition (PlanetCompositionGroup0, randomPlanets[0]);
		setupPlanetComposition (PlanetCompositionGroup1, randomPlanets[1]);
		setupPlanetComposition (PlanetCompositionGroup2, randomPlanets[2]);
		setupPlanetComposition (PlanetCompositionGroup3, randomPlanets[3]);
		setupPlanetComposition (PlanetCompositionGroup4, randomPlanets[4]);
		setupPlanetComposition (PlanetCompositionGroup5, randomPlanets[5]);
		setupPlanetComposition (PlanetCompositionGroup6, randomPlanets[6]);
		setupPlanetComposition (PlanetCompositionGroup7, randomPlanets[7]);

		// Titles are localized, then upper-cased.
		RockSurfaceLabel.text = Language.Get("rockPlanetsTitle", "Ex_Asociation").ToUpper();
		GasSurfaceLabel.text = Language.Get("gasPlanetsTitle", "Ex_Asociation").ToUpper();
	}
	void finishPlanetCompositionQ(GameObject parentPC){
		// Turns the drag item's UIAnchor back on and hides the group's solution icon.
		parentPC.transform.FindChildByName ("PlanetDragItem").GetComponent<UIAnchor>().enabled = true;
		parentPC.transform.FindChild ("solution").gameObject.SetActive(false);
	}

	public void finishPlanetsCompositionQuestion(){
		// Applies that finishing step to all eight groups.
		finishPlanetCompositionQ(PlanetCompositionGroup0);
		finishPlanetCompositionQ(PlanetCompositionGroup1);
		finishPlanetCompositionQ(PlanetCompositionGroup2);
		finishPlanetCompositionQ(PlanetCompositionGroup3);
		finishPlanetCompositionQ(PlanetCompositionGroup4);
		finishPlanetCompositionQ(PlanetCompositionGroup5);
		finishPlanetCompositionQ(PlanetCompositionGroup6);
		finishPlanetCompositionQ(PlanetCompositionGroup7);
	}

	void showPlanetsCompositionSolutions(bool show){
		// Solution icons here are shown and hidden with SetActive, unlike the moon and order
		// solutions, which use alpha.
		if (show) {
			//Show planets solutions
			PlanetCompositionGroup0.transform.FindChildByName ("solution").gameObject.SetActive(true);
			PlanetCompositionGroup1.transform.FindChildByName ("solution").gameObject.SetActive(true);
			PlanetCompositionGroup2.transform.FindChildByName ("solution").gameObject.SetActive(true);
			PlanetCompositionGroup3.transform.FindChildByName ("solution").gameObject.SetActive(true);
			PlanetCompositionGroup4.transform.FindChildByName ("solution").gameObject.SetActive(true);
			PlanetCompositionGroup5.transform.FindChildByName ("solution").gameObject.SetActive(true);
			PlanetCompositionGroup6.transform.FindChildByName ("solution").gameObject.SetActive(true);
			PlanetCompositionGroup7.transform.FindChildByName ("solution").gameObject.SetActive(true);
		} else {
			//Hidden planets solutions
			PlanetCompositionGroup0.transform.FindChildByName ("solution").gameObject.SetActive(false);
			PlanetCompositionGroup1.transform.FindChildByName ("solution").gameObject.SetActive(false);
			PlanetCompositionGroup2.transform.FindChildByName ("solution").gameObject.SetActive(false);
			PlanetCompositionGroup3.transform.FindChildByName ("solution").gameObject.SetActive(false);
			PlanetCompositionGroup4.transform.FindChildByName ("solution").gameObject.SetActive(false);
			PlanetCompositionGroup5.transform.FindChildByName ("solution").gameObject.SetActive(false);
			PlanetCompositionGroup6.transform.FindChildByName ("solution").gameObject.SetActive(false);
			PlanetCompositionGroup7.transform.FindChildByName ("solution").gameObject.SetActive(false);
		}
	}

	//Reset planets composition question
	void resetPlanetsCompositionQuestion () {
		// Both zones must carry an AsociationContainerList. They are emptied, the group names are
		// restored and the solution icons are hidden.
		PlanetsSurfaceComposition0.GetComponent<AsociationContainerList>().clearContainerList ();
		PlanetsSurfaceComposition1.GetComponent<AsociationContainerList>().clearContainerList ();
		resetPlanetComposition (PlanetCompositionGroup0,"PlanetCompositionItem0");
		resetPlanetComposition (PlanetCompositionGroup1,"PlanetCompositionItem1");
		resetPlanetComposition (PlanetCompositionGroup2,"PlanetCompositionItem2");
		resetPlanetComposition (PlanetCompositionGroup3,"PlanetCompositionItem3");
		resetPlanetComposition (PlanetCompositionGroup4,"PlanetCompositionItem4");
		resetPlanetComposition (PlanetCompositionGroup5,"PlanetCompositionItem5");
		resetPlanetComposition (PlanetCompositionGroup6,"PlanetCompositionItem6");
		resetPlanetComposition (PlanetCompositionGroup7,"PlanetCompositionItem7");
		showPlanetsCompositionSolutions (false);
	}

	//Show Labels layers
	public void showLabelLayerName(GameObject parent, bool show, string keyLayer){
		// Finds labelLayerEarth under the parent, toggles it, and fills it from the Names table
		// using the layer key unchanged.
		Transform labelContainer = parent.transform.FindChildByName ("labelLayerEarth");
		labelContainer.gameObject.SetActive (show);
		labelContainer.GetComponent<UILabel> ().text = Language.Get (keyLayer, "Names");
	}
	
	//Show labels
	public void showLabel(UILabel label, string text, bool show){
		// Sets the text first and then the active state; every panel uses this to fill and show or
		// hide a label in one call.
		label.text = text;
		label.gameObject.SetActive (show);
	}
	
	//Check if moon phases are good
	public bool checkPhashes() {
		
		// The && chain stops at the first wrong slot. Each slot is then read again for its own
		// colouring, so all four always get feedback.
		bool correct = getAnswerAsociationContainer(Phase0Container.gameObject) && getAnswerAsociationContainer(Phase1Container.gameObject) && getAnswerAsociationContainer(Phase2Container.gameObject) && getAnswerAsociationContainer(Phase3Container.gameObject);
		if (getAnswerAsociationContainer(Phase0Container.gameObject)) {
			LabelPhase0.color = greenText;
			horizontalBar0.color = greenText;
			// A right slot gets a green label, bar and tick; a wrong one gets red and the cruz
			// sprite.
			Phase0Solution.spriteName = "tick";
			Phase0Solution.color = greenText;
		} else {
			LabelPhase0.color = redText;
			horizontalBar0.color = redText;
			Phase0Solution.spriteName = "cruz";
			Phase0Solution.color = redText;
		}
		if (getAnswerAsociationContainer(Phase1Container.gameObject)) {
			LabelPhase1.color = greenText;
			horizontalBar1.color = greenText;
			Phase1Solution.spriteName = "tick";
			Phase1Solution.color = greenText;
		} else {
			LabelPhase1.color = redText;
			horizontalBar1.color = redText;
			Phase1Solution.spriteName = "cruz";
			Phase1Solution.color = redText;
		}
		if (getAnswerAsociationContainer(Phase2Container.gameObject)) {
			LabelPhase2.color = greenText;
			horizontalBar2.color = greenText;
			Phase2Solution.spriteName = "tick";
			Phase2Solution.color = greenText;
		} else {
			LabelPhase2.color = redText;
			horizontalBar2.color = redText;
			Phase2Solution.spriteName = "cruz";
			Phase2Solution.color = redText;
		}
		if (getAnswerAsociationContainer(Phase3Container.gameObject)) {
			LabelPhase3.color = greenText;
			horizontalBar3.color = greenText;
			Phase3Solution.spriteName = "tick";
			Phase3Solution.color = greenText;
		} else {
			LabelPhase3.color = redText;
			horizontalBar3.color = redText;
			Phase3Solution.spriteName = "cruz";
			Phase3Solution.color = redText;
		}

		// The solution icons are revealed only after their sprites and colours are set.
		showMoonPhasesSolutions (true);

		return correct;
	}
	
	//Check if names are good
	private void setAnswerPlanetName(UILabel lbl, UISprite bg, bool isCorrect){
		// Sets the green or red background and text of one name slot.
		if (isCorrect) {
			bg.color = greenBackground;
			lbl.color = greenText;
		} else {
			bg.color = redBackground;
			lbl.color = redText;
		}
	}
	
	public bool checkPlanetsNames () {
		
		// The overall result is the AND of all eight groups; the feedback below tests each group
		// separately.
		bool correct = getAnswerAsociationContainer(PlanetGroup0) && getAnswerAsociationContainer(PlanetGroup1) && getAnswerAsociationContainer(PlanetGroup2) && getAnswerAsociationContainer(PlanetGroup3) && getAnswerAsociationContainer(PlanetGroup4) && getAnswerAsociationContainer(PlanetGroup5) && getAnswerAsociationContainer(PlanetGroup6) && getAnswerAsociationContainer(PlanetGroup7);

		setAnswerPlanetName(labelP0,bgP0,getAnswerAsociationContainer(PlanetGroup0));
		setAnswerPlanetName(labelP1,bgP1,getAnswerAsociationContainer(PlanetGroup1));
		setAnswerPlanetName(labelP2,bgP2,getAnswerAsociationContainer(PlanetGroup2));
		setAnswerPlanetName(labelP3,bgP3,getAnswerAsociationContainer(PlanetGroup3));
		setAnswerPlanetName(labelP4,bgP4,getAnswerAsociationContainer(PlanetGroup4));
		setAnswerPlanetName(labelP5,bgP5,getAnswerAsociationContainer(PlanetGroup5));
		setAnswerPlanetName(labelP6,bgP6,getAnswerAsociationContainer(PlanetGroup6));
		setAnswerPlanetName(labelP7,bgP7,getAnswerAsociationContainer(PlanetGroup7));

		return correct;
	}
	
	//Check order
	public bool checkPlanetsOrder () {
		
		// True only when all eight slots hold their own planet; the icons below are set slot by
		// slot.
		bool correct = getAnswerAsociationContainer(Venus.gameObject) && getAnswerAsociationContainer(Mercury.gameObject) && getAnswerAsociationContainer(Earth.gameObject) && getAnswerAsociationContainer(Mars.gameObject) && getAnswerAsociationContainer(Jupiter.gameObject) && getAnswerAsociationContainer(Saturn.gameObject) && getAnswerAsociationContainer(Uranus.gameObject) && getAnswerAsociationContainer(Neptune.gameObject);

		if (getAnswerAsociationContainer(Venus.gameObject)) {
			venusSolution.spriteName = "tick";
		} else {
			venusSolution.spriteName = "cruz";
		}
		if (getAnswerAsociationContainer(Mercury.gameObject)) {
			mercurySolution.spriteName = "tick";
		} else {
			mercurySolution.spriteName = "cruz";
		}
		// Mars is tested before Earth here. Each test is independent, so the order changes
		// nothing.
		if (getAnswerAsociationContainer(Mars.gameObject)) {
			marsSolution.spriteName = "tick";
		} else {
			marsSolution.spriteName= "cruz";
		}
		if (getAnswerAsociationContainer(Earth.gameObject)) {
			earthSolution.spriteName = "tick";
		} else {
			earthSolution.spriteName = "cruz";
		}
		if (getAnswerAsociationContainer(Jupiter.gameObject)) {
			jupiterSolution.spriteName = "tick";
		} else {
			jupiterSolution.spriteName = "cruz";
		}
		if (getAnswerAsociationContainer(Saturn.gameObject)) {
			saturnSolution.spriteName = "tick";
		} else {
			saturnSolution.spriteName = "cruz";
		}
		if (getAnswerAsociationContainer(Uranus.gameObject)) {
			uranusSolution.spriteName = "tick";
		} else {
			uranusSolution.spriteName = "cruz";
		}
		if (getAnswerAsociationContainer(Neptune.gameObject)) {
			neptuneSolution.spriteName = "tick";
		} else {
			neptuneSolution.spriteName = "cruz";
		}

		// Reveals all eight icons through alpha.
		showPlanetsOrderSolutions (true);
		return correct;
	}
	
	//Check compositions containers
	private bool checkSurfacesCompositionsAnswer(string name){

		// A planet counts as right only when its key is both expected by and dropped in the same
		// zone. A key expected by zone 0 but dropped in zone 1 fails both tests, as does one never
		// dropped at all.
		bool ret = false;
		
		if ( isAnswerInCorrectList(PlanetsSurfaceComposition0, name) && isAnswerInCunrrentList(PlanetsSurfaceComposition0, name) ) {
			ret = true; 
		} else if (isAnswerInCorrectList(PlanetsSurfaceComposition1, name) && isAnswerInCunrrentList(PlanetsSurfaceComposition1, name)) {
			ret = true; 
		}
		else {
			ret = false;
			
		}
		return ret;
	}

	//Check compositions
	public bool checkPlanetsComposition () {

		// The overall result comes from each zone's own CheckCorrect, while the per-group feedback
		// below uses the name-based test. The two are computed separately.
		bool correct = getAnswerAsociationContainerList (PlanetsSurfaceComposition0) && getAnswerAsociationContainerList (PlanetsSurfaceComposition1);
	
		// Group names hold the planet keys that setupPlanetComposition assigned.
		if (checkSurfacesCompositionsAnswer(PlanetCompositionGroup0.name)) {
			setupPlanetCompositionAnswer(PlanetCompositionGroup0, true);
		} else {
			setupPlanetCompositionAnswer(PlanetCompositionGroup0, false);
		}
		if (checkSurfacesCompositionsAnswer(PlanetCompositionGroup1.name)) {
			setupPlanetCompositionAnswer(PlanetCompositionGroup1, true);
		} else {
			setupPlanetCompositionAnswer(PlanetCompositionGroup1, false);
		}
		if (checkSurfacesCompositionsAnswer(PlanetCompositionGroup2.name)) {
			setupPlanetCompositionAnswer(PlanetCompositionGroup2, true);
		} else {
			setupPlanetCompositionAnswer(PlanetCompositionGroup2, false);
		}
		if (checkSurfacesCompositionsAnswer(PlanetCompositionGroup3.name)) {
			setupPlanetCompositionAnswer(PlanetCompositionGroup3, true);
		} else {
			setupPlanetCompositionAnswer(PlanetCompositionGroup3, false);
		}
		if (checkSurfacesCompositionsAnswer(PlanetCompositionGroup4.name)) {
			setupPlanetCompositionAnswer(PlanetCompositionGroup4, true);
		} else {
			setupPlanetCompositionAnswer(PlanetCompositionGroup4, false);
		}
		if (checkSurfacesCompositionsAnswer(PlanetCompositionGroup5.name)) {
			setupPlanetCompositionAnswer(PlanetCompositionGroup5, true);
		} else {
			setupPlanetCompositionAnswer(PlanetCompositionGroup5, false);
		}
		if (checkSurfacesCompositionsAnswer(PlanetCompositionGroup6.name)) {
			setupPlanetCompositionAnswer(PlanetCompositionGroup6, true);
		} else {
			setupPlanetCompositionAnswer(PlanetCompositionGroup6, false);
		}
		if (checkSurfacesCompositionsAnswer(PlanetCompositionGroup7.name)) {
			setupPlanetCompositionAnswer(PlanetCompositionGroup7, true);
		} else {
			setupPlanetCompositionAnswer(PlanetCompositionGroup7, false);
		}

		return correct;
	}
	
	//Check celest body
	public bool checkCelestBody () {
		// True only when all three definition slots are right; each background is then tinted
		// separately.
		bool correct = getAnswerAsociationContainer(spriteCelestBodyOption0.gameObject) && getAnswerAsociationContainer(spriteCelestBodyOption1.gameObject) && getAnswerAsociationContainer(spriteCelestBodyOption2.gameObject);
		if (getAnswerAsociationContainer(spriteCelestBodyOption0.gameObject)) {
			backgroundCelestBodyOption0.color = greenBackground;
		} else {
			backgroundCelestBodyOption0.color = redBackground;
		}
		if (getAnswerAsociationContainer(spriteCelestBodyOption1.gameObject)) {
			backgroundCelestBodyOption1.color = greenBackground;
		} else {
			backgroundCelestBodyOption1.color = redBackground;
		}
		if (getAnswerAsociationContainer(spriteCelestBodyOption2.gameObject)) {
			backgroundCelestBodyOption2.color = greenBackground;
		} else {
			backgroundCelestBodyOption2.color = redBackground;
		}
		// The titles switch from the blank line to each slot's real body name, so the answer is
		// revealed whether or not the slot was right.
		showLabel (labelTitleCelestBodyOption0, Language.Get(randomCelestBodyOption[0] + "name","Ex_Asociation") , true);
		showLabel (labelTitleCelestBodyOption1, Language.Get(randomCelestBodyOption[1] + "name","Ex_Asociation") , true);
		showLabel (labelTitleCelestBodyOption2, Language.Get(randomCelestBodyOption[2] + "name","Ex_Asociation") , true);

		return correct;
	}
	
	//Check earth layers
	public bool checkEarthLayers () {
		// True only when all three layer slots are right; each slot then gets green or red text
		// and background.
		bool correct = getAnswerAsociationContainer(EarthLayerGroup0) && getAnswerAsociationContainer(EarthLayerGroup1) && getAnswerAsociationContainer(EarthLayerGroup2);
		if (getAnswerAsociationContainer(EarthLayerGroup0)) {
			_labelEarthLayer0.color = greenText;
			EarthLayer0.color = greenBackground;
		} else {
			_labelEarthLayer0.color = redText;
			EarthLayer0.color = redBackground;
		}
		if (getAnswerAsociationContainer(EarthLayerGroup1)) {
			_labelEarthLayer1.color = greenText;
			EarthLayer1.color = greenBackground;
		} else {
			_labelEarthLayer1.color = redText;
			EarthLayer1.color = redBackground;
		}
		if (getAnswerAsociationContainer(EarthLayerGroup2)) {
			_labelEarthLayer2.color = greenText;
			EarthLayer2.color = greenBackground;
		} else {
			_labelEarthLayer2.color = redText;
			EarthLayer2.color = redBackground;
		}

		return correct;
	}
}
