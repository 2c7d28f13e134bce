/*
 * Runs a moon screen with four views: a free-rotating moon model, phases, tides and eclipses. It
 * switches which scene interaction is live and what the shared MenuMoonGUI bar shows. Awake looks
 * up the GUI panels and the three scene PhasesMoonInteraction objects by fixed hierarchy paths.
 * init loads the moon prefab, wires popup and drag callbacks and starts the view held in
 * OptionSelected; finish unhooks and tears all of that down. OptionSelected is the state every
 * button handler branches on, while AR mode (RAButtonPressed) and video playback (_isVideoPlaying)
 * sit on top of the current view, and the back handler resolves them in that order.
 */
using UnityEngine;
using System;

public class MenuMoonActivity : Activity {
	/// <summary>
	/// Filled on first access by the instance getter through the ref parameter of
	/// getInstanceFromParent.
	/// </summary>
	protected static Activity _instance;

	/// <summary>
	/// Only Features, Tides, Phases and Eclipses have cases in the view switches; a value without a
	/// case makes those switches do nothing.
	/// </summary>
	public enum MoonBarMenuButton{
		Back = 0,
		Features = 1,
		Tides = 2,
		Phases = 3,
		Eclipses = 4
	};

	private MenuMoonGUI _menuMoonGUI;
	private InfoGUI _infoGUI;
	private SmallInfoGUI _smallInfoGUI;
	private videoTextGUI _videsGUI;

	/// <summary>
	/// Public so a caller can choose the starting view before init; each initX method overwrites it
	/// with its own view.
	/// </summary>
	public MoonBarMenuButton OptionSelected = MoonBarMenuButton.Features;
	/// <summary>
	/// Holds the instantiated clone, not the loaded prefab; null means no moon is loaded, which
	/// instanceMoon and unloadMoon test.
	/// </summary>
	private GameObject _moon;
	private CelestInteraction _celestInteraction;
	private PhasesMoonInteraction _phasesMoon;
	/// <summary>
	/// Exists only while phases AR is active; finishRAMoon destroys it and sets it back to null.
	/// </summary>
	private GameObject _phasesMoonAR;
	private PhasesMoonInteraction _eclipsesInteraction;
	private PhasesMoonInteraction _tidesMoon;
	/// <summary>
	/// Set by tripButtonMethod and cleared by endTrip; while true, the back button ends the video
	/// instead of leaving the screen.
	/// </summary>
	private bool _isVideoPlaying;
	/// <summary>
	/// Camera position passed to Main.EnableOrthograpicCamera, both when the Features view starts
	/// and in finish.
	/// </summary>
	private Vector3 _positionCamera = new Vector3(0f, 0.4f, -16.0f);
	private string _keyMoon = "moon";
	private AchieveManager.Section _sectionType = AchieveManager.Section.Moon_Section;
	/// <summary>
	/// Cleared on the first drag in any of the three scene interactions and set to true again on
	/// each init that skips the first-time info branch; it decides whether the drag hint reappears
	/// after AR or video.
	/// </summary>
	private bool _showFeedbackDragMoon = true;

	public static MenuMoonActivity instance {
		get{
			return (MenuMoonActivity)getInstanceFromParent("MenuMoonActivity", ref _instance);
		}
	}
	
	/// <summary>
	/// Every lookup uses an absolute hierarchy path, so a renamed or missing object makes
	/// GameObject.Find return null and the chained GetComponent throw. The handler names go to
	/// ConfigureButtons as strings, so renaming any of those methods means updating this call as
	/// well.
	/// </summary>
	void Awake(){
		_infoGUI = GameObject.Find("/UI Root/Camera/InfoGUI").GetComponent<InfoGUI>();
		_smallInfoGUI = GameObject.Find("/UI Root/Camera/SmallInfoGUI").GetComponent<SmallInfoGUI>();
		_videsGUI = GameObject.Find("/UI Root/Camera/VideosGUI").GetComponent<videoTextGUI>();
		_menuMoonGUI = GameObject.Find("/UI Root/Camera/MenuMoon").GetComponent<MenuMoonGUI>();
		_menuMoonGUI.ConfigureButtons(gameObject, "backButtonMethod", "infoButtonMethod", "tipButtonMethod", "raButtonMethod", "tripButtonMethod", "infoMoonButtonMethod");
		_phasesMoon = GameObject.Find("/Systems").transform.FindChildByName("MoonPhase").GetComponent<PhasesMoonInteraction>();
		_eclipsesInteraction = GameObject.Find("/Systems").transform.FindChildByName("Eclipses").GetComponent<PhasesMoonInteraction>();
		_tidesMoon = GameObject.Find("/Systems").transform.FindChildByName("TidesMoon").GetComponent<PhasesMoonInteraction>();
	}

	/// <summary>
	/// Loads and configures the clone only once, but resets the rotation of its "planet" child to
	/// the catalog rotation on every call, so re-entering the screen starts the moon from its
	/// default orientation.
	/// </summary>
	private void instanceMoon(){
		if(_moon == null){
			_moon = Resources.Load("SolarSystem/Planets/Moon") as GameObject;
			_moon = Instantiate(_moon) as GameObject;
			_celestInteraction = _moon.GetComponent<CelestInteraction>();
			_celestInteraction.OrigRotation = SolarSystemData.GetCelestByID(_keyMoon).OriginalRotation;
			_celestInteraction.IsFreeRotate = true;
			_celestInteraction.CameraInteraction = Main.MainCameraOrthographic;
			_celestInteraction.ChangeRotationType(CelestInteraction.rotation_type.AUTOMATIC_ROTATE_Y);
		}
		Transform child = _moon.transform.Find("planet");
		child.localRotation = SolarSystemData.GetCelestByID(_keyMoon).OriginalRotation;
	}

	/// <summary>
	/// After this, the next instanceMoon call loads and configures a new clone.
	/// </summary>
	private void unloadMoon(){
		if (_moon != null) {
			Destroy(_moon);
			_moon = null;
			Resources.UnloadAsset(_moon);
		}
	}

	/// <summary>
	/// Lets initFeatures skip the menu-change sound when init itself starts the Features view; it
	/// is only cleared inside initFeatures, so if init starts another view, the first later switch
	/// to Features is also silent.
	/// </summary>
	private bool _isFirstInit;

	/// <summary>
	/// base.init returning false aborts before any state changes. instanceMoon must run before the
	/// view switch because every initX method calls _moon.SetActive.
	/// </summary>
	public override bool init(){
		if(!base.init()){
			return false;
		}
		ActivityManager.getInstance().OnBackRequestTrigger = backButtonMethod;
		_isFirstInit = true;
		_menuMoonGUI.show();
		instanceMoon();
		_infoGUI.OnOpenPopup = new InfoGUI.OnOpen(onOpenInfoGui);
		_infoGUI.OnClosePopup = new InfoGUI.OnClose(onCloseInfoGui);
		_smallInfoGUI.OnOpenPopup = new SmallInfoGUI.OnOpen(onOpenInfoGui);
		_smallInfoGUI.OnClosePopup = new SmallInfoGUI.OnClose(onCloseInfoGui);
		_phasesMoon.OrbitPoints.SetActive(false);
		_eclipsesInteraction.OrbitPoints.SetActive(false);

		switch(OptionSelected){
			case MoonBarMenuButton.Features:	
				initFeatures();
				break;
			case MoonBarMenuButton.Phases:
				initPhases();
				break;
			case MoonBarMenuButton.Eclipses:
				initEclipses();
				break;
			case MoonBarMenuButton.Tides:
				initTides();
				break;
		}
		// The bar is configured only after the view switch has set OptionSelected.
		setupBarARMenu();

		// The first time the screen is shown, the info buttons appear, the AR bar and drag hint
		// are hidden, and the current view's interaction is blocked until infoMoonButtonMethod
		// releases it.
		if(SolarSystemPlayerPrefs.firstShowInfoMoon){
			SolarSystemPlayerPrefs.firstShowInfoMoon = false;
			_menuMoonGUI.showInfoMoonButtons();
			_menuMoonGUI.HideAllRABAR();
			_menuMoonGUI.HideFeedbackDrag();

			switch(OptionSelected){
				case MoonBarMenuButton.Features:	
					_celestInteraction.BlockInteraction = true;
					_celestInteraction.BlockZoom = true;
					break;
				case MoonBarMenuButton.Phases:
					_phasesMoon.BlockInteraction = true;
					break;
				case MoonBarMenuButton.Eclipses:
					_eclipsesInteraction.BlockInteraction = true;
					break;
				case MoonBarMenuButton.Tides:
					_tidesMoon.BlockInteraction = true;
					break;
			}

		}else {
			// On later visits the drag hint is shown for the three scene views but not for the
			// free-rotating Features view.
			_menuMoonGUI.hideInfoMoonButtons();

			setupBarARMenu();
			_showFeedbackDragMoon = true;
			if(OptionSelected != MoonBarMenuButton.Features)
				_menuMoonGUI.ShowFeedbackDrag();
			else 
				_menuMoonGUI.HideFeedbackDrag();
		}

		// All three scene interactions share one drag handler, which hides the hint for good.
		_phasesMoon.OnStartDrag = new PhasesMoonInteraction.OnStartDragDelegate(OnStartDragMoon);
		_eclipsesInteraction.OnStartDrag = new PhasesMoonInteraction.OnStartDragDelegate(OnStartDragMoon);
		_tidesMoon.OnStartDrag = new PhasesMoonInteraction.OnStartDragDelegate(OnStartDragMoon);

		// Unfreezing and marking OPENED come last, after every view and callback is in place.
		unfreeze();
		setState = State.OPENED;
		return true;
	}

	/// <summary>
	/// Features and Phases pick the bar mode from Platform.AR(); Eclipses and Tides always use mode
	/// 2. Each case also sets the localized, upper-cased section title.
	/// </summary>
	public void setupBarARMenu(){
		switch(OptionSelected){
			case MoonBarMenuButton.Features:	
				if(Platform.AR())
					_menuMoonGUI.switchBarRAMode1(1, false);
				else 
					_menuMoonGUI.switchBarRAMode1(2, false);
				_menuMoonGUI.SetTitleSection(Language.Get("moonname", "Names").ToUpper(), "caracteristicas-luna");
				break;
			case MoonBarMenuButton.Phases:
				if(Platform.AR())
					_menuMoonGUI.switchBarRAMode1(1, true);
				else 
					_menuMoonGUI.switchBarRAMode1(2, true);
				_menuMoonGUI.SetTitleSection(Language.Get("moonphasestitle", "Moon_Menu").ToUpper(), "caracteristicas-luna");
				break;
			case MoonBarMenuButton.Eclipses:
				_menuMoonGUI.switchBarRAMode1(2, true);
				_menuMoonGUI.SetTitleSection(Language.Get("eclipsetitle", "Moon_Menu").ToUpper(), "caracteristicas-luna");
				break;
			case MoonBarMenuButton.Tides:
				_menuMoonGUI.switchBarRAMode1(2, true);
				_menuMoonGUI.SetTitleSection(Language.Get("moontidestitle", "Moon_Menu").ToUpper(), "caracteristicas-luna");
				break;
		}
	}
	
	/// <summary>
	/// Finishes all four interactions whatever view is active, then clears every callback it
	/// installed so the shared popups and scene objects stop calling into this closed activity.
	/// Resources.UnloadUnusedAssets runs after unloadMoon so the destroyed clone's assets can be
	/// released.
	/// </summary>
	public override bool finish(){
		if(!base.finish()) 
			return false;
		ActivityManager.getInstance().OnBackRequestTrigger = null;
		_phasesMoon.Finish();
		_celestInteraction.Finish();
		_eclipsesInteraction.Finish();
		_tidesMoon.Finish();
		_menuMoonGUI.hide();
		Main.EnableOrthograpicCamera(_positionCamera, Quaternion.identity, 9f);
		unloadMoon();

		_phasesMoon.OnStartDrag = null;
		_eclipsesInteraction.OnStartDrag = null;
		_tidesMoon.OnStartDrag = null;

		_infoGUI.OnOpenPopup = null;
		_infoGUI.OnClosePopup = null;
		_smallInfoGUI.OnOpenPopup = null;
		_smallInfoGUI.OnClosePopup = null;
		Resources.UnloadUnusedAssets();

		freeze();
		setState = State.CLOSED;
        return true;
	}

	private void onOpenInfoGui(){
		handleInteraction(true);
	}
	
	private void onCloseInfoGui(){
		// While AR is active, interaction stays blocked even after the popup closes.
		if(!_menuMoonGUI.RAButtonPressed)
			handleInteraction(false);
	}
	
	/// <summary>
	/// For Features, both rotation and zoom are toggled; the scene views only have their
	/// interaction flag toggled.
	/// </summary>
	private void handleInteraction(bool block){
		switch(OptionSelected){
			case MoonBarMenuButton.Features:
				_celestInteraction.BlockInteraction = block;
				_celestInteraction.BlockZoom = block;
				break;
			case MoonBarMenuButton.Phases:
				_phasesMoon.BlockInteraction = block;
				break;
			case MoonBarMenuButton.Tides:
				_tidesMoon.BlockInteraction = block;
				break;
			case MoonBarMenuButton.Eclipses:
				_eclipsesInteraction.BlockInteraction = block;
				break;
		}
	}

	/// <summary>
	/// Stops the three scene interactions, resets the moon's rotation, shows it and brings back the
	/// orthographic camera. Example: init with Features makes no sound and clears _isFirstInit, so
	/// a later press of Features plays it.
	/// </summary>
	private void initFeatures(){
		if(!_isFirstInit){
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);			
		}else
			_isFirstInit = false;

		OptionSelected = MoonBarMenuButton.Features;
		_menuMoonGUI.ShowPhasesMoonDesc(false);

		_eclipsesInteraction.Finish();
		_phasesMoon.Finish();
		_tidesMoon.Finish();

		_menuMoonGUI.HideFeedbackDrag();

		Transform child = _moon.transform.Find("planet");
		child.localRotation = SolarSystemData.GetCelestByID(_keyMoon).OriginalRotation;
		_moon.SetActive(true);
		_celestInteraction.Init();
		Main.EnableOrthograpicCamera(_positionCamera, Quaternion.identity, 9f);
		TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Moon_Section);
	}

	private void initPhases(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		OptionSelected = MoonBarMenuButton.Phases;
		_menuMoonGUI.ShowPhasesMoonDesc(true);
		// Cameras are disabled for the scene views; only initFeatures and finish turn the
		// orthographic camera back on.
		Main.DisableAllCameras();

		_eclipsesInteraction.Finish();
		_celestInteraction.Finish();
		_tidesMoon.Finish();

		// The group rotation has to be set before Init, which uses it as the starting orientation.
		_phasesMoon.InitRotationGroup = new Vector3(0.0f, 68.0f, 0.0f);

		_phasesMoon.Init();
		_phasesMoon.OrbitPoints.SetActive(false);
		_moon.SetActive(false);

		// The label starts on the waning gibbous name; after that, OnMoonPhaseEnterTrigger updates
		// it as phases are reached.
		string phaseName = Language.Get("waningGibbousKey", "Names");
		_menuMoonGUI.SetNamePhaseMoon(phaseName);	
		TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Moon_Phases);
	}
	
	/// <summary>
	/// Only id 4 turns the red light off, which undoes case 4 of OnMoonEclipseEnterTrigger, the
	/// only place it is turned on.
	/// </summary>
	public void OnMoonEclipseEnterTriggerExit(int idEclipse){
		Light moonLight = _eclipsesInteraction.gameObject.transform.FindChildByName("RedLight").GetComponent<Light>();
		if(idEclipse == 4)
			moonLight.gameObject.SetActive (false);
	}

	public void OnMoonEclipseEnterTrigger(int moonPhase, string nameEclipse){
		Light moonLight = _eclipsesInteraction.gameObject.transform.FindChildByName("lightMoonEclipses").GetComponent<Light>();
		Light moonLightRed = _eclipsesInteraction.gameObject.transform.FindChildByName("RedLight").GetComponent<Light>();
		// Intensities are 0.75, 0.4, 0.3 and 0.25 for phases 1 to 4, and phase 4 also turns the
		// red light on; any other value falls back to 0.75.
		switch(moonPhase){
			case 1:
				moonLight.intensity = 0.75f;
				break;
			case 2:
				moonLight.intensity = 0.4f;
				break;
			case 3:
				moonLight.intensity = 0.3f;
				break;
			case 4:
				moonLight.intensity = 0.25f;
				moonLightRed.gameObject.SetActive (true);
				break;
			default:
				moonLight.intensity = 0.75f;
				break;
		}

		string nameLanguage = string.Empty;

		// An empty name hides the description panel and clears the eclipse label; otherwise the
		// key is localized from the "Names" table.
		if(nameEclipse != string.Empty)
		{
			nameLanguage = Language.Get(nameEclipse, "Names");
			_menuMoonGUI.ShowPhasesMoonDesc(true);
		}
		else
			_menuMoonGUI.ShowPhasesMoonDesc(false);
		
		_menuMoonGUI.SetNameEclipse(nameLanguage);	
	}

	public void OnMoonPhaseEnterTrigger(int id, string nameKeyMoon, GameObject moonObject){

		Light moonLight = moonObject.transform.FindChildByName ("MoonLight").GetComponent<Light>();
		// Intensities mirror around id 4: 0→0.75, 1 and 7→0.62, 2 and 6→0.4, 3 and 5→0.25, 4→0.1.
		// An id outside 0 to 7 leaves the light's intensity unchanged.
		switch(id){
			case 0:
				moonLight.intensity = 0.75f;
				break;
			case 1:
				moonLight.intensity = 0.62f;
				break;
			case 2:
				moonLight.intensity = 0.4f;
				break;
			case 3:
				moonLight.intensity = 0.25f;
				break;
			case 4:
				moonLight.intensity = 0.1f;
				break;
			case 5:
				moonLight.intensity = 0.25f;
				break;
			case 6:
				moonLight.intensity = 0.4f;
				break;
			case 7:
				moonLight.intensity = 0.62f;
				break;
		}

		string nameLanguage = Language.Get(nameKeyMoon, "Names");
		
		_menuMoonGUI.SetNamePhaseMoon(nameLanguage);	
	}

	private void initTides(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		OptionSelected = MoonBarMenuButton.Tides;

		// Unlike the phases and eclipses views, tides hides the description panel.
		_menuMoonGUI.ShowPhasesMoonDesc(false);
		Main.DisableAllCameras();

		_phasesMoon.Finish();
		_celestInteraction.Finish();
		_eclipsesInteraction.Finish();

		_tidesMoon.InitRotationGroup = new Vector3(0.0f, 68.0f, 0.0f);

		_tidesMoon.Init();
		_moon.SetActive(false);

		TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Moon_Tides);
	}

	/// <summary>
	/// Stops the other three interactions (tides after Init, which does not matter because they are
	/// separate objects) and hides the moon clone.
	/// </summary>
	private void initEclipses(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		OptionSelected = MoonBarMenuButton.Eclipses;
		_menuMoonGUI.ShowPhasesMoonDesc(true);
		Main.DisableAllCameras();

		_phasesMoon.Finish();
		_celestInteraction.Finish();

		_eclipsesInteraction.InitRotationGroup = new Vector3(0.0f, 68.0f, 0.0f);

		_eclipsesInteraction.Init();
		_tidesMoon.Finish();
		_moon.SetActive(false);

		TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Eclipses_Section);
	}

	// Funciones botonera.
	private void backButtonMethod(){
		// Back resolves the outer mode first: in AR it closes an open popup or asks for
		// confirmation; during a video it ends the video; otherwise it closes an open popup and
		// unblocks interaction, and only when none is open does it leave the screen.
		if(_menuMoonGUI.RAButtonPressed){
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0.0f, false, 1.0f);
			if(_infoGUI.isShow)
				_infoGUI.hide();
			else if(_smallInfoGUI.isShow)
				_smallInfoGUI.hide();
			else{
				// The popup calls onAcceptPopup or onCancelPopup on this object by name.
				PopupActivity.instance.ShowPopupTwoButtons(Language.Get("messageBackRA", "SolarySystemGeneral"), gameObject, "onAcceptPopup", true, gameObject, "onCancelPopup", null, null);
			}
		}else if(_isVideoPlaying){
			endTrip();
		}else{
			if(_infoGUI.isShow){
				_infoGUI.hide();
				handleInteraction(false);
			}else if(_smallInfoGUI.isShow){
				_smallInfoGUI.hide();
				handleInteraction(false);
			}else{
				SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0.0f, false, 1.0f);
				// finish runs before the section menu opens, so the callbacks and the moon are
				// gone before the next screen starts.
				finish();
				MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.MOON_MENU);
			}
		}
	}

	public void onAcceptPopup(){
		PopupActivity.instance.ClosePopup();
		// Accepting the confirmation leaves AR but stays on the moon screen.
		finishRAMoon();
	}

	public void onCancelPopup(){
		PopupActivity.instance.ClosePopup();
	}

	private void infoButtonMethod(){
		string keyLanguage = "Moon_Menu";
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		_infoGUI.showDescription(true);
		// Each view saves its own progress key under the moon section and fills the panel from the
		// "Moon_Menu" language table.
		if(OptionSelected == MoonBarMenuButton.Features){
			AchieveManager.saveSectionProgress(_sectionType, "moonfeatures");
			_infoGUI.setInfo(Language.Get("moontitle", keyLanguage), Language.Get("moondef", keyLanguage));
		}
		if(OptionSelected == MoonBarMenuButton.Phases){
			AchieveManager.saveSectionProgress(_sectionType, "phases");
			_infoGUI.setInfo(Language.Get("moonphasestitle", keyLanguage), Language.Get("moonphasesdef", keyLanguage));
		}
		if(OptionSelected == MoonBarMenuButton.Tides){
			AchieveManager.saveSectionProgress(_sectionType, "tides");
			_infoGUI.setInfo(Language.Get("moontidestitle", keyLanguage), Language.Get("moontides", keyLanguage));
		}
		if(OptionSelected == MoonBarMenuButton.Eclipses){
			AchieveManager.saveSectionProgress(_sectionType, "eclipses");
			_infoGUI.setInfo(Language.Get("eclipsetitle", keyLanguage), Language.Get("eclipsedef", keyLanguage));
		}
	}

	private void tipButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		_smallInfoGUI.showDescription();
		// The tip text comes from the section set by the latest InitTipsSection call in the initX
		// methods.
		_smallInfoGUI.setInfo(Language.Get("tipsTitle", "SolarySystemGeneral"), TipsManager.GetInstance().GetTip(), true);
	}
	
	private void raButtonMethod(){
		// The coroutine checks whether AR is available and calls InitAR on this object by name.
		StartCoroutine(ARManager.GetInstance().CoroutineCheckARBlock(gameObject, "InitAR"));
	}
	private void InitAR(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0.0f, false, 1.0f);
		// The same button toggles AR: a second press goes to finishRAMoon.
		if(!_menuMoonGUI.RAButtonPressed){
			_menuMoonGUI.switchBarRAMode1(3, true);
			_menuMoonGUI.PressRAButton(true);
			_menuMoonGUI.HideTitleSection();
			_menuMoonGUI.BackButton.gameObject.SetActive(false);
			_menuMoonGUI.HideFeedbackDrag();
			// Features hands the moon clone itself to the AR setup, with its planet rotation
			// reset. Phases stops the scene object and loads a separate AR prefab. Tides and
			// Eclipses get no AR setup, only the bar and button changes above.
			if(OptionSelected == MoonBarMenuButton.Features){
				Transform child = _celestInteraction.transform.Find("planet");
				child.rotation = Quaternion.identity;
				SolarSystemAR.GetInstance().SetLightIntensity(0.55f);
				SolarSystemAR.GetInstance().SetupAR(_moon, 0.6f, 0.2f, 1, 1);
			}else if(OptionSelected == MoonBarMenuButton.Phases){
				_phasesMoon.Finish();
				_menuMoonGUI.ShowPhasesMoonDesc(false);
				_phasesMoonAR = Resources.Load("SolarSystem/MoonPhaseRA") as GameObject;
	    		_phasesMoonAR = Instantiate(_phasesMoonAR) as GameObject;
	    		SolarSystemAR.GetInstance().SetLightIntensity(0.0f);
	    		SolarSystemAR.GetInstance().SetupAR(_phasesMoonAR, 0.3f, 0.2f, 0.05f, 0.016f);
			}
		}else{
			finishRAMoon();
		}
	}
	
	/// <summary>
	/// Ends AR and puts the current view back.
	/// </summary>
	private void finishRAMoon(){
		_menuMoonGUI.PressRAButton(false);
		_menuMoonGUI.BackButton.gameObject.SetActive(true);
		SolarSystemAR.GetInstance().FinishAR(false);
		if(OptionSelected == MoonBarMenuButton.Features){
			// The clone was given to the AR setup, so it is destroyed and loaded again, and
			// _celestInteraction then points at the new clone's component.
			unloadMoon();
			instanceMoon();
			_celestInteraction.BlockInteraction = false;
		}else if(OptionSelected == MoonBarMenuButton.Phases){
			if(_phasesMoonAR != null){
				Destroy(_phasesMoonAR);
				_phasesMoonAR = null;
			}
			_phasesMoon.Init();
			_menuMoonGUI.ShowPhasesMoonDesc(true);
		}

		// The hint returns only for scene views and only if the user has not dragged since init.
		if(_showFeedbackDragMoon && OptionSelected != MoonBarMenuButton.Features)
			_menuMoonGUI.ShowFeedbackDrag();
		else
		{
			_menuMoonGUI.HideFeedbackDrag();
		}

		// Restores the bar mode and title hidden when AR started.
		setupBarARMenu();

	}

	public void popupPermisionRA(){
		PopupActivity.instance.ClosePopup();
	}

	private void tripButtonMethod(){
		_menuMoonGUI.HideFeedbackDrag();

		_menuMoonGUI.HideAllRABAR();
		_menuMoonGUI.HideTitleSection();
		// Only the three scene views start a video; in Features this handler only hides the hint,
		// the bar and the title.
		if(OptionSelected == MoonBarMenuButton.Phases){
			_isVideoPlaying = true;
			GameObject.Find("UI Root/Camera/VideosGUI").GetComponent<videoTextGUI>().showStart();
			_menuMoonGUI.ShowPhasesMoonDesc(false);
			_phasesMoon.Finish();
			_menuMoonGUI.enablePhasesVideo(true);
		}else if(OptionSelected == MoonBarMenuButton.Eclipses){
			_isVideoPlaying = true;
			GameObject.Find("UI Root/Camera/VideosGUI").GetComponent<videoTextGUI>().showStart();
			_menuMoonGUI.ShowPhasesMoonDesc(false);
			_eclipsesInteraction.Finish();		
			_menuMoonGUI.enableEclipsesVideo(true);

		}else if(OptionSelected == MoonBarMenuButton.Tides){
			_isVideoPlaying = true;
			GameObject.Find("UI Root/Camera/VideosGUI").GetComponent<videoTextGUI>().showStart();
			_menuMoonGUI.ShowPhasesMoonDesc(false);
			_tidesMoon.Finish();	
			_menuMoonGUI.enableTidesVideo(true);
		}

	}

	/// <summary>
	/// Shows the menu again and restarts the interaction of the current view.
	/// </summary>
	private void endTrip(){
		if(OptionSelected == MoonBarMenuButton.Phases){
		_isVideoPlaying = false;
			_videsGUI.hide();
			_menuMoonGUI.show();
			_menuMoonGUI.ShowPhasesMoonDesc(true);
			_phasesMoon.Init();
			_menuMoonGUI.enablePhasesVideo(false);
		}else if(OptionSelected == MoonBarMenuButton.Eclipses){
		_isVideoPlaying = false;
			_videsGUI.hide();
			_menuMoonGUI.show();
			_menuMoonGUI.ShowPhasesMoonDesc(true);
			_eclipsesInteraction.Init();
			_menuMoonGUI.enableEclipsesVideo(false);
		}else if(OptionSelected == MoonBarMenuButton.Tides){
		_isVideoPlaying = false;
			_videsGUI.hide();
			_menuMoonGUI.show();
			_menuMoonGUI.ShowPhasesMoonDesc(false);
			_tidesMoon.Init();
			_menuMoonGUI.enableTidesVideo(false);
		}

		// Unlike finishRAMoon, this shows the hint whenever the flag is set, without checking the
		// view.
		if(_showFeedbackDragMoon)
			_menuMoonGUI.ShowFeedbackDrag();
		else
		{
			_menuMoonGUI.HideFeedbackDrag();
		}

		setupBarARMenu();
	}

	/// <summary>
	/// Closes the first-time info shown by init, releases the interaction block set there, then
	/// sets up the bar and the hint the way later visits do.
	/// </summary>
	private void infoMoonButtonMethod(){
		_menuMoonGUI.hideInfoMoonButtons();

		_menuMoonGUI.HideAllRABAR();
		
		switch(OptionSelected){
			case MoonBarMenuButton.Features:	
				_celestInteraction.BlockInteraction = false;
				_celestInteraction.BlockZoom = false;
				break;
			case MoonBarMenuButton.Phases:
				_phasesMoon.BlockInteraction = false;
				break;
			case MoonBarMenuButton.Eclipses:
				_eclipsesInteraction.BlockInteraction = false;
				break;
			case MoonBarMenuButton.Tides:
				_tidesMoon.BlockInteraction = false;
				break;
		}

		setupBarARMenu();
		if(OptionSelected != MoonBarMenuButton.Features)
			_menuMoonGUI.ShowFeedbackDrag();
		else 
			_menuMoonGUI.HideFeedbackDrag();
	}

	/// <summary>
	/// The hint stays hidden until the next init sets the flag again.
	/// </summary>
	private void OnStartDragMoon(){
		_menuMoonGUI.HideFeedbackDrag();
		_showFeedbackDragMoon = false;
	}
}
