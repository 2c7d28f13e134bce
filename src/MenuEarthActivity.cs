/*
 * Drives the Earth section of a menu, showing one of four views chosen through OptionSelected
 * before init runs: a spinning Earth lit normally, a cutaway interior with three tappable layer
 * labels, an Earth beside a sun lit for day and night, or a season system. PreloadObjects loads
 * the Earth and interior prefabs asynchronously and then opens the section menu; init later
 * instantiates from those preloaded prefabs, so the preload has to finish first for the Features,
 * Layers and DayNight views. Buttons reach this class through method names passed as strings in
 * Awake. Info popups block and unblock the current model's interaction. An AR toggle hands the
 * Earth or season object to the AR system, and leaving AR rebuilds the view, while finish tears
 * down whatever OptionSelected says was built.
 */
using UnityEngine;
using System.Collections;

public class MenuEarthActivity : Activity {
	
	/**
	 * ****************************************************************
	 *	ENUMERATOR
	 * ****************************************************************
	 */
	public enum EarthBarMenuButton{
		/// <summary>
		/// Only Features, Layers, DayNight and Seasones have cases in init, finish, setupBarARMenu
		/// and handleInteraction; Back and GalaxyMap match none there, so init would show the bar
		/// but build no model.
		/// </summary>
		Back,
		Features,
		Layers,
		DayNight,
		Seasones,
		GalaxyMap,
	};
	
	/**
	 * ****************************************************************
	 *	VAR
	 * ****************************************************************
	 */
	protected static Activity _instance;
	
	/// <summary>
	/// Set by code rather than the Inspector, and read both by init and by finish; finish picks
	/// what to tear down from this value, so changing it while the activity is open leaves the old
	/// view's objects in place.
	/// </summary>
	[HideInInspector]
	public EarthBarMenuButton OptionSelected = EarthBarMenuButton.Features;
	
	// GUI
	LoadingScreenGUI _loadingGUI;
	/// <summary>
	/// The GUI references are resolved once in Awake by absolute scene path and are used by every
	/// later method.
	/// </summary>
	MenuEarthGUI _menuEarthGUI;
	InfoGUI _infoGUI;
	SmallInfoGUI _smallInfoGUI;
	
	//earth 
	GameObject _preloadEarth;
	/// <summary>
	/// _earth is shared by the Features and DayNight views; only one of them is open at a time,
	/// since the view is fixed between init and finish.
	/// </summary>
	GameObject _earth;
	CelestInteraction _earthInteraction;
	/// <summary>
	/// Key used to fetch Earth's original rotation from SolarSystemData in instanceEarth.
	/// </summary>
	string _keyEarth = "earth";
	GameObject _lightDayNight;
	GameObject _lightNormal;
	Vector3 _positionEarth = new Vector3(0, -2.5f, 0);
	
	//earth interior
	GameObject _preloadInteriorEarth;
	/// <summary>
	/// The interior model and its three labels exist only in the Layers view; the labels are
	/// separate objects and are destroyed on their own in unloadInteriorEarth.
	/// </summary>
	GameObject _earthInterior;
	CelestInteraction _earthInteriorInteraction;
	GameObject _nucleoPoint;
	GameObject _crustPoint;
	GameObject _mantlePoint;
	SelectableLabelGUI _labelCore;
	SelectableLabelGUI _labelCrust;
	SelectableLabelGUI _labelMantle;
	
	/// <summary>
	/// The sun exists only in the DayNight view, placed with _positionSun.
	/// </summary>
	GameObject _sun;
	CelestInteraction _sunInteraction;
	
	//save point
	Vector3 _positionEarthDayNight = new Vector3(3.5f, -2.5f, 0);
	/// <summary>
	/// In DayNight the Earth moves from x = 0 to x = 3.5 and the sun sits at x = -33, so the sun is
	/// far to the left of the planet.
	/// </summary>
	Vector3 _positionSun = new Vector3(-33, -2.7f, 0);
	
	/// <summary>
	/// _seasonObject starts as the season system already in the scene, found in Awake;
	/// instanceSeasons only instantiates a new copy from Resources when this field is null.
	/// </summary>
	Transform _systems;
	GameObject _seasonObject;
	SeasonController _seasonController;
	/// <summary>
	/// These flags track what the season toggles last sent to the controller; each press of a
	/// toggle flips one of them, and they are reset to true on every season setup.
	/// </summary>
	bool _rotationSeason = true;
	bool _translationSeason = true;
	
	/// <summary>
	/// Every view except Seasons uses this orthographic camera position, and finish restores it
	/// too.
	/// </summary>
	Vector3 _positionCamera = new Vector3(0, -2.8f, -27);
	
	AchieveManager.Section _sectionType = AchieveManager.Section.Earth_Section;
	
	/**
	 * ****************************************************************
	 *	FOR SINGLETON
	 * ****************************************************************
	 */
	public static MenuEarthActivity instance  {
		// The lookup is delegated to getInstanceFromParent with this class name and the static
		// _instance field passed by reference, and the result is cast to this type.
		get {
			return (MenuEarthActivity)getInstanceFromParent("MenuEarthActivity", ref _instance);
		}
	}
	
	/**
	 * ****************************************************************
	 *	Awake
	 * ****************************************************************
	 */
	private void Awake(){
		// GameObject.Find returns null when the path is missing, and GetComponent would then
		// throw, so these UI objects must exist under "/UI Root/Camera" before Awake runs.
		_loadingGUI = GameObject.Find("/UI Root/Camera/LoadingScreenGUI").GetComponent<LoadingScreenGUI>();
		_infoGUI = GameObject.Find("/UI Root/Camera/InfoGUI").GetComponent<InfoGUI>();
		_smallInfoGUI = GameObject.Find("/UI Root/Camera/SmallInfoGUI").GetComponent<SmallInfoGUI>();
		_menuEarthGUI = GameObject.Find("/UI Root/Camera/MenuEarth").GetComponent<MenuEarthGUI>();
		// Each string names a method of this class, passed along with this gameObject; renaming
		// one of those methods without changing its string here breaks that button's link.
		_menuEarthGUI.ConfigureButtons(gameObject,
			"backButtonMethod",
			"featuresButtonMethod",
			"layersButtonMethod",
			"daynightButtonMethod",
			"seasonesButtonMethod",
			"galaxyButtonMethod",
			"infoButtonMethod",
			"tipsButtonMethod",
			"raButtonMethod",
			"rotationSeasonMethod",
			"translationSeasonMethod",
			"infoEarthButtonMethod"
		);
		_menuEarthGUI.ConfigureInfoSeasonButton(gameObject, "acceptSeasonButtonMethod");
		
		// systems
		_systems = GameObject.Find("/Systems").transform;
		// configuring seasons
		_seasonObject = _systems.FindChildByName("ObjectSeasonSystem").gameObject;
		// Awake grabs the season system that is already in the scene, so initSeasons can simply
		// activate it without loading anything.
		_seasonController = _seasonObject.transform.FindChildByName("SeasonSystem").GetComponent<SeasonController>();
	}
	
	/**
	 * ****************************************************************
	 *	START
	 * ****************************************************************
	 */
	private void Start () {}
	
	
	/**
	 * ****************************************************************
	 *	INIT
	 * ****************************************************************
	 */
	public override bool init(){
		// When the base refuses to open, nothing here is wired or built.
		if(!base.init()){
			return false;
		}
		
		// The hardware back request is routed to backButtonMethod while this activity is open;
		// finish clears the handler again.
		ActivityManager.getInstance().OnBackRequestTrigger = backButtonMethod;
		_infoGUI.OnOpenPopup  = onOpenInfoGui;
		_infoGUI.OnClosePopup = onCloseInfoGui;
		_smallInfoGUI.OnOpenPopup  = onOpenInfoGui;
		_smallInfoGUI.OnClosePopup = onCloseInfoGui;
		
		// The bar is shown before the view is built; each case creates its own model, camera and
		// tips section.
		_menuEarthGUI.show();
		switch(OptionSelected)
        {
            case EarthBarMenuButton.Features: initEarthFeatures(); break;
            case EarthBarMenuButton.Layers: initLayers(); break;
            case EarthBarMenuButton.DayNight: initDayNight(); break;
            case EarthBarMenuButton.Seasones: initSeasons(); break;
			default: break;
		}
		
		// info earth
		if(SolarSystemPlayerPrefs.firstShowInfoEarth)
        {
            SolarSystemPlayerPrefs.firstShowInfoEarth = false;
			_menuEarthGUI.showInfoEarthButtons();
			_menuEarthGUI.HideAllRABAR();
			switch(OptionSelected)
			{
				case EarthBarMenuButton.Features:
					_earthInteraction.BlockInteraction = true;
					_earthInteraction.BlockZoom = true;
					break;
				case EarthBarMenuButton.Layers:
					_earthInteriorInteraction.BlockInteraction = true;
					_earthInteriorInteraction.BlockZoom = true;
					break;
				case EarthBarMenuButton.DayNight:
					_earthInteraction.BlockInteraction = true;
					break;
			}
		}
		else
		{
			_menuEarthGUI.hideInfoEarthButtons();
			// On later visits the AR bar and section title are set up at once.
			setupBarARMenu();
		}
		
		unfreeze();
		
		setState = State.OPENED;
		return true;
	}
	
	/**
	 * ****************************************************************
	 *	FINALITZACE
	 * ****************************************************************
	 */
	public override bool finish(){
		// When the base refuses to close, everything stays as it was.
		if(!base.finish()){
			return false;
		}
		
		ActivityManager.getInstance().OnBackRequestTrigger = null;
		
		// Teardown mirrors the setup that init chose for the same OptionSelected value.
		switch(OptionSelected)
		{
			case EarthBarMenuButton.Features:
				unloadEarth();
			break;
			case EarthBarMenuButton.Layers:
				unloadInteriorEarth();
				LabelActivity.getInstance().setActiveAll(false);
				LabelActivity.getInstance().finish();
			break;
			case EarthBarMenuButton.DayNight:
				unloadEarth();
				unloadSun();
			break;
			case EarthBarMenuButton.Seasones:
				// The season object is only deactivated, not destroyed, so the next initSeasons
				// can reactivate that same instance; the callback is cleared first so it no longer
				// reaches this activity.
				_seasonController.OnSeasonChange = null;
				_seasonObject.SetActive(false);
			break;
		}
		
		// Restores the orthographic camera at size 8 for every view, undoing DisableAllCameras
		// from Seasons and the size 10 camera from DayNight.
		Main.EnableOrthograpicCamera(_positionCamera, Quaternion.identity, 8);
		
		_infoGUI.OnOpenPopup = null;
		_infoGUI.OnClosePopup = null;
		_smallInfoGUI.OnOpenPopup = null;
		_smallInfoGUI.OnClosePopup = null;
		
		// Runs after the models are destroyed, so the prefabs they used can be released by Unity.
		Resources.UnloadUnusedAssets();
		
		_menuEarthGUI.hide();
		
		freeze();
		
		setState = State.CLOSED;
		return true;
	}
	
	/**
	 * ****************************************************************
	 *	AR_BAR
	 * ****************************************************************
	 */
	private void setupBarARMenu(){
		
		// Features and Seasones use bar mode 1 when Platform.AR() is true and mode 2 otherwise;
		// Layers and DayNight always use mode 2. InitAR switches to mode 3 while AR is active.
		switch(OptionSelected)
		{
		case EarthBarMenuButton.Features:
			if (Platform.AR())
				_menuEarthGUI.switchBarRAMode1(1);
			else
				_menuEarthGUI.switchBarRAMode1(2);
			
			_menuEarthGUI.SetTitleSection(Language.Get("earthname","Names").ToUpper(), "caracteristicas-tierra");
			break;
			
		case EarthBarMenuButton.Layers:
				_menuEarthGUI.switchBarRAMode1(2);
				_menuEarthGUI.SetTitleSection(Language.Get("layerstitle", "Earth_Menu").ToUpper(), "capas-icono");
			break;
			
		case EarthBarMenuButton.DayNight:
				_menuEarthGUI.switchBarRAMode1(2);
				_menuEarthGUI.SetTitleSection(Language.Get("daynighttitle", "Earth_Menu").ToUpper(), "dia-noche_icon");
			break;
		
		case EarthBarMenuButton.Seasones:
			if (Platform.AR())
				_menuEarthGUI.switchBarRAMode1(1);
			else
				_menuEarthGUI.switchBarRAMode1(2);
			
			_menuEarthGUI.SetTitleSection(Language.Get("seasonstitle", "Earth_Menu").ToUpper(), "estaciones_icon");
			break;
		}
		 
	}
	
	/**
	 * ****************************************************************
	 *	LOAD AND UNLOAD
	 * ****************************************************************
	 */
	public void PreloadObjects(){
		// The coroutine needs this MonoBehaviour to run, so the activity's GameObject has to be
		// active when this is called.
		StartCoroutine(routinePreloadEarth());
	}
	/// <summary>
	/// The two prefabs are loaded one after the other behind the loading screen; only after both
	/// have arrived is the section menu opened, from which a view is chosen and init is called.
	/// </summary>
	private IEnumerator routinePreloadEarth(){
		_loadingGUI.show();
		ResourceRequest resQ0 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Earth");
		yield return resQ0;
		// The "as" cast leaves the field null if the asset is missing or is not a GameObject, and
		// Instantiate would then fail later in instanceEarth.
		_preloadEarth = resQ0.asset as GameObject;
		
		ResourceRequest resQ1 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Earth_interior");
		yield return resQ1;
		_preloadInteriorEarth = resQ1.asset as GameObject;
		
		_loadingGUI.hide();
		MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.EARTH_MENU);
	}
	/// <summary>
	/// Drops only the references to the preloaded prefabs; models already instantiated are left
	/// alone.
	/// </summary>
	public void UnloadObjects(){
		_preloadEarth = null;
		_preloadInteriorEarth = null;
	}
	
	/**
	 * ****************************************************************
	 * instanceSun
	 * ****************************************************************
	 */
	private void instanceSun() {
		// Creates the sun only once per DayNight setup; initDayNight clears the field first so a
		// new one is always made there.
		if(_sun == null)
		{
			 _sun = Instantiate(Resources.Load("SolarSystem/Planets/Sun"), _positionSun, Quaternion.identity) as GameObject;
			 _sun.transform.localScale = new Vector3(3.5f,3.5f,3.4f);
			 _sunInteraction = _sun.GetComponent<CelestInteraction>();
			 // The sun is a backdrop, so all interaction on it is blocked.
			 _sunInteraction.BlockInteraction = true;
		}
	}
	/**
	 * ****************************************************************
	 * unloadSun
	 * ****************************************************************
	 */
	private void unloadSun() {
		// Destroying the instance and clearing the field lets instanceSun build a fresh sun next
		// time.
		if(_sun != null)
		{
			Destroy(_sun);
			_sun = null;
			Resources.UnloadAsset(_sun);
		}
	}
	/**
	 * ****************************************************************
	 * instanceSeasons
	 * ****************************************************************
	 */
	private void instanceSeasons(){
		// creating object
		if(_seasonObject == null)
		{
			// Loaded synchronously from Resources and parented under /Systems, so it sits beside
			// the scene's other systems.
			_seasonObject = Instantiate(Resources.Load("SolarSystem/ObjectSeasonSystem"), Vector3.zero, Quaternion.identity) as GameObject;
			_seasonObject.transform.parent = _systems.transform;
			_seasonObject.SetActive(true);
			// configuring seasons
			_seasonController = _seasonObject.transform.FindChildByName("SeasonSystem").GetComponent<SeasonController>();
			// A new copy starts with both toggles on, outside AR, and reports season changes to
			// onSeasonEarthChange.
			_rotationSeason = true;
			_translationSeason = true;
			_seasonController.IsInRAMode = false;
			_seasonController.OnSeasonChange = onSeasonEarthChange;
		}
	}
	/**
	 * ****************************************************************
	 * unloadSeasons
	 * ****************************************************************
	 */
	private void unloadSeasons(){
		// Destroys the current season object so instanceSeasons, which checks for null, will
		// create a new one.
		if(_seasonObject != null)
		{
			Destroy(_seasonObject);
			_seasonObject = null;
			_seasonController.OnSeasonChange = null;
			_seasonController = null;
			Resources.UnloadAsset(_seasonObject);
		}
	}
	
	/**
	 * ****************************************************************
	 * EVENTS INFO_GUI
	 * ****************************************************************
	 */
	private void handleInteraction(bool block){
		// Called with true when an info popup opens and false when it closes. Features and Layers
		// lock rotation and zoom, while DayNight locks only rotation since its zoom stays blocked
		// anyway. Seasons has no case, so it is untouched. Unblocking in Layers also shows the
		// labels again, which onTouchInteriorEarth may have hidden.
		switch(OptionSelected)
		{
			case EarthBarMenuButton.Features:
				_earthInteraction.BlockInteractionRotate = block;
				_earthInteraction.BlockZoom = block;
				break;
				
			case EarthBarMenuButton.Layers:
				_earthInteriorInteraction.BlockInteractionRotate = block;
				_earthInteriorInteraction.BlockZoom = block;
				if(!block)
				{
					if(_labelCore != null) _labelCore.gameObject.SetActive(true);
					if(_labelCrust != null) _labelCrust.gameObject.SetActive(true);
					if(_labelMantle != null) _labelMantle.gameObject.SetActive(true);
				}
				break;
			
			case EarthBarMenuButton.DayNight:
				_earthInteraction.BlockInteractionRotate = block;
				break;
		}
	}
	private void onOpenInfoGui(){
		handleInteraction(true);
	}
	private void onCloseInfoGui(){
		// While AR is active the model stays locked by the AR setup, so closing a popup must not
		// unlock it.
		if(!_menuEarthGUI.RAButtonPressed)
		{
			handleInteraction(false);
		}
	}
	
	/**
	 * ****************************************************************
	 * METHODS_FOR_LOAD_ADN_UNLOAD
	 * ****************************************************************
	 */
	/**
	 * instanceEarth
	 */
	private void instanceEarth(){
		// Instantiates only when _earth is null; every caller clears the field first, so each view
		// setup gets a new copy. Both lights start off, and the view then turns on the one it
		// needs.
		if(_earth == null)
		{
			_earth = Instantiate(_preloadEarth, _positionEarth, Quaternion.identity) as GameObject; 
			
			_lightDayNight = _earth.transform.Find("lights/dayNightLight").gameObject;
			_lightNormal = _earth.transform.Find("lights/ownerLight").gameObject;
			_lightDayNight.SetActive(false);
			_lightNormal.SetActive(false);
		}
		
		// Runs even when the Earth was reused, so its planet rotation is always put back to the
		// catalogue value.
		Transform planetEarth = _earth.transform.Find("planet");
		planetEarth.localRotation = SolarSystemData.GetCelestByID(_keyEarth).OriginalRotation;
		
		// The interaction is pointed at the orthographic camera and given the same original
		// rotation, which it can later return to.
		_earthInteraction = _earth.GetComponent<CelestInteraction>();
		_earthInteraction.BlockAutomaticRotate = false;
		_earthInteraction.CameraInteraction = Main.MainCameraOrthographic;
		_earthInteraction.OrigRotation = SolarSystemData.GetCelestByID(_keyEarth).OriginalRotation;
	}
	/**
	 * unload earth
	 */
	private void unloadEarth(){
		if(_earth != null)
		{
			Destroy(_earth);
			_earth = null;
			Resources.UnloadAsset(_earth);
		}
	}
	
	/**
	 * EARTH FEATURES
	 */
	private void initEarthFeatures(){
		// Clearing the reference makes instanceEarth build a new Earth instead of reusing one; the
		// old object is not destroyed here.
		_earth = null;
		
		instanceEarth();
		Main.EnableOrthograpicCamera(_positionCamera, Quaternion.identity, 8);
		_earthInteraction.IsFreeRotate = true;
		_earthInteraction.ChangeRotationType(CelestInteraction.rotation_type.AUTOMATIC_ROTATE_Y);
		
		// The Earth is set back to the centre position, since DayNight moves it to the right.
		_earth.transform.position = _positionEarth;
		_earthInteraction.BlockZoom = false;
		_lightDayNight.SetActive(false);
		_lightNormal.SetActive(true);
		
		//TIPS
        TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Earth_Section);
	}
	
	/**
	 * EARTH LAYERS
	 */
	/**
	 * instanceEarthInterior
	 */
	private void instanceEarthInterior(){
		// Builds the cutaway once per Layers setup. The planet is tilted -54 degrees around X, and
		// that rotation is stored as the reset pose. The model gets both the orthographic camera
		// and the NGUI camera, so touches over the UI can be told apart.
		if(_earthInterior == null)
		{
			_earthInterior = Instantiate(_preloadInteriorEarth, _positionEarth, Quaternion.identity) as GameObject; 
			Transform planetEarthInterior = _earthInterior.transform.Find("planet");
			Vector3 rotation = Vector3.zero;
			rotation.x = -54;
			Quaternion originalRotation = Quaternion.Euler(rotation);
			planetEarthInterior.localRotation = originalRotation;
			
			_earthInteriorInteraction = _earthInterior.GetComponent<CelestInteraction>();
			_earthInteriorInteraction.OrigRotation = originalRotation;
			_earthInteriorInteraction.IsFreeRotate = true;
			_earthInteriorInteraction.CameraInteraction = Main.MainCameraOrthographic;
			_earthInteriorInteraction.ChangeRotationType(CelestInteraction.rotation_type.AUTOMATIC_ROTATE_Y);
			_earthInteriorInteraction.CheckRaycastOverNGUI = true;
			_earthInteriorInteraction.NGUICamera = GameObject.Find("/UI Root/Camera").GetComponent<Camera>();
			// Labels need _earthInterior and its anchor points, so they are created only after the
			// instance exists.
			initObjectsLabels();
			// Touching the model hides the labels, and they return when the rotation reset
			// finishes.
			_earthInteriorInteraction.OnEndRotationReset = onRotationResetEndInteriorEarth;
			_earthInteriorInteraction.OnTouchObject = onTouchInteriorEarth;
			_earthInteriorInteraction.CameraInteraction = Main.MainCameraOrthographic;
		}
	}
	/**
	 * initObjectsLabels
	 */
	private void initObjectsLabels(){
		// Each label follows one anchor child of the interior model, seen through the orthographic
		// camera. A tap on a label calls the named method of this class, which opens that layer's
		// info.
		_nucleoPoint = _earthInterior.transform.FindChild("nucleousPoint").gameObject;
		_mantlePoint = _earthInterior.transform.FindChild("mantlePoint").gameObject;
		_crustPoint = _earthInterior.transform.FindChild("crustPoint").gameObject;
		
		_labelCore = (Instantiate(_menuEarthGUI.InteriorLabel) as GameObject).GetComponent<SelectableLabelGUI>();
		_labelCore.InitializeSelectableLabels(Main.MainCameraOrthographic, _nucleoPoint.transform, false, new Vector3(0, 0, 0), true, 0, -0.5f, Language.Get("layerCore", "Names"), gameObject, "coreButtonMethod");
		
		_labelMantle = (Instantiate(_menuEarthGUI.InteriorLabel) as GameObject).GetComponent<SelectableLabelGUI>();
		_labelMantle.InitializeSelectableLabels(Main.MainCameraOrthographic, _mantlePoint.transform, false, new Vector3(0, 0, 0), true, 0, -0.5f, Language.Get("layerMantle", "Names"), gameObject, "mantleButtonMethod");
		
		_labelCrust = (Instantiate(_menuEarthGUI.InteriorLabel) as GameObject).GetComponent<SelectableLabelGUI>();
		_labelCrust.InitializeSelectableLabels(Main.MainCameraOrthographic, _crustPoint.transform, true, new Vector3(0, 0, 0), true, 0, -0.5f, Language.Get("layerCrust", "Names"), gameObject, "crustButtonMethod");
		
	}
	/**
	 * unload earth interior
	 */
	private void unloadInteriorEarth(){
		// LabelActivity is shut down before the model and labels are destroyed.
		LabelActivity.getInstance().setActiveAll(false);
		LabelActivity.getInstance().finish();
		
		if(_earthInterior != null)
		{
			Destroy(_earthInterior);
			_earthInterior = null;
			Resources.UnloadAsset(_earthInterior);
		}
		
		// The labels are not children of the interior model, so each one is destroyed on its own
		// and its field cleared, letting handleInteraction and the touch callbacks skip it.
		if(_labelCore != null)
		{
			Destroy(_labelCore.gameObject);
			_labelCore = null;
		}
		if(_labelCrust != null)
		{
			Destroy(_labelCrust.gameObject);
			_labelCrust = null;
		}
		if(_labelMantle != null)
		{
			Destroy(_labelMantle.gameObject);
			_labelMantle = null;
		}
	}
	
	/**
	 * initLayers
	 */
	private void initLayers(){
		// Clearing the field forces instanceEarthInterior to build a new cutaway with new labels.
		_earthInterior = null;
		
		instanceEarthInterior();
		Main.EnableOrthograpicCamera(_positionCamera, Quaternion.identity, 8);
		
		_earthInteriorInteraction.ChangeRotationType(CelestInteraction.rotation_type.AUTOMATIC_ROTATE_Y);
		
		//TIPS
		TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Earth_Layers_Section);
	}
	
	/**
	 * DAY AND NIGHT
	 */
	private void initDayNight(){
		// Same Earth as Features, but placed to the right with free rotation off and zoom blocked,
		// and lit by the day and night light instead of the normal one.
		_earth = null;
		
		instanceEarth();
		_earth.transform.position = _positionEarthDayNight;
		_earthInteraction.IsFreeRotate = false;
		_earthInteraction.ChangeRotationType(CelestInteraction.rotation_type.AUTOMATIC_ROTATE_Y);
		_earthInteraction.BlockZoom = true;
		
		_lightDayNight.SetActive(true);
		_lightNormal.SetActive(false);
		
		// sun
		Main.EnableOrthograpicCamera(_positionCamera, Quaternion.identity, 10);
		_sun = null;
		instanceSun();
		
		//TIPS
        TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Earht_DayNight_Section);
	}
	
	
	/**
	 * SEASON
	 */
	private void initSeasons(){
		// Seasons has its own viewer, so every camera is turned off and the season visor is shown
		// in their place.
		Main.DisableAllCameras();
		_menuEarthGUI.EnableVisorEarthSeason(true);
		_rotationSeason = true;
		_translationSeason = true;
		_seasonController.OnSeasonChange = onSeasonEarthChange;
		_seasonController.IsInRAMode = false;
		// Reactivates the season object that finish deactivated, or that was in the scene from the
		// start.
		_seasonObject.SetActive(true);
		
		//TIPS
        TipsManager.GetInstance().InitTipsSection(TipsManager.SectionTip.Earht_Seasons_Section);
	}
	
	/**
	 * ****************************************************************
	 * BUTTONS_EVENTS
	 * ****************************************************************
	 */
	private void backButtonMethod(){
		// Back works in layers. In AR it first closes an open info or tips popup, and otherwise
		// asks whether to leave AR. Outside AR it closes a popup and unlocks the model, and only
		// with no popup open does it close the section and return to the Earth menu.
		if(_menuEarthGUI.RAButtonPressed)
		{
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0,false, 1);
			if(_infoGUI.isShow)
			{
				_infoGUI.hide();
			}
			else if(_smallInfoGUI.isShow)
			{
				_smallInfoGUI.hide();
			}
			else
			{
				// The two named callbacks below are on this gameObject: accept leaves AR, cancel
				// only closes the popup.
				PopupActivity.instance.ShowPopupTwoButtons(Language.Get("messageBackRA", "SolarySystemGeneral"), gameObject, "onAcceptPopup", true, gameObject, "onCancelPopup", null, null);
			}
		}
		else if(_infoGUI.isShow)
		{
			_infoGUI.hide();
			handleInteraction(false);
		}
		else if(_smallInfoGUI.isShow)
		{
			_smallInfoGUI.hide();
			handleInteraction(false);
		}
		else
		{
			SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0,false, 1);
			finish();
			MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.EARTH_MENU);
		}
	}
	
	public void onAcceptPopup(){
		PopupActivity.instance.ClosePopup();
		// Leaves AR through the same path as pressing the AR button a second time.
		finishRAEarth();
	}
	public void onCancelPopup(){
		PopupActivity.instance.ClosePopup();
	}
	
	/// <summary>
	/// Each view also records its own progress key in the Earth section's achievements before its
	/// text is shown.
	/// </summary>
	private void infoButtonMethod(){
		string key = "Earth_Menu";
		
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0,false, 1);
		_infoGUI.showDescription(true);
		if(OptionSelected == EarthBarMenuButton.Features)
		{
			AchieveManager.saveSectionProgress(_sectionType, "features");
			_infoGUI.setInfo(Language.Get("featurestitle", key), Language.Get("earthcharac", key));
		}
		if(OptionSelected == EarthBarMenuButton.Layers)
		{
			AchieveManager.saveSectionProgress(_sectionType, "layers");
			
			// The layers text joins the general description with the crust, mantle and core texts,
			// each separated by a blank line.
			string description = Language.Get("layersdesc", key) + "\n\n" + Language.Get("crustDesc", key) + "\n\n"+ Language.Get("mantleDesc", key) + "\n\n"+ Language.Get("coreDesc", key);
			_infoGUI.setInfo(Language.Get("layerstitle", key), description);
		}
		if(OptionSelected == EarthBarMenuButton.DayNight)
		{
			AchieveManager.saveSectionProgress(_sectionType, "day");
			_infoGUI.setInfo(Language.Get("daynighttitle", key), Language.Get("daynightdesc", key));
		}
		if(OptionSelected == EarthBarMenuButton.Seasones)
		{
			AchieveManager.saveSectionProgress(_sectionType, "seasons");
			 _infoGUI.setInfo(Language.Get("seasonstitle", key), Language.Get("seasonsdesc", key));
		}
	}
	
	private void raButtonMethod(){
        // The AR check runs as a coroutine and is given "InitAR" by name; InitAR is reached only
        // through that call.
        StartCoroutine( ARManager.GetInstance().CoroutineCheckARBlock(gameObject,"InitAR"));
	}
    
    /// <summary>
    /// Works as a toggle: the first press enters AR and a later press leaves it.
    /// </summary>
    private void InitAR()
    {
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0,false, 1);
		if(!_menuEarthGUI.RAButtonPressed)
		{
			_menuEarthGUI.switchBarRAMode1(3);
			_menuEarthGUI.PressRAButton(true);
			_menuEarthGUI.HideTitleSection();
			_menuEarthGUI.BackBarButton.SetActive(false);
			
			// Features and Seasones are the only views with an AR setup; in the others the bar
			// switches while the model stays as it is.
			if(OptionSelected == EarthBarMenuButton.Features)
			{
				_earthInteraction.BlockInteraction = true;
				// set rotation planet
				Transform planetEarth = _earth.transform.Find("planet");
				// The planet is set square before the Earth is handed to the AR system, and
				// interaction is locked for as long as AR lasts.
				planetEarth.rotation = Quaternion.identity;
				// setup ar
				SolarSystemAR.GetInstance().SetLightIntensity(0.43f);
        		SolarSystemAR.GetInstance().SetupAR(_earth, 0.6f, 0.2f, 1, 1);
			}
			else if(OptionSelected == EarthBarMenuButton.Seasones)
			{
				// The season controller is prepared for AR before the object is handed over, and
				// the season info panel is hidden.
				_seasonController.PrepareForRA();
				// setup ar
				SolarSystemAR.GetInstance().SetLightIntensity(0.0f);
				SolarSystemAR.GetInstance().SetupAR(_seasonObject, 0.6f, 0.20f, 0.058f, 0.012f);
				// hide info and botons
				_menuEarthGUI.HideInfoSeason();
			}
		}
		else
		{
			finishRAEarth();
		}
    }
	/// <summary>
	/// Leaving AR restores the back button and ends AR. Features destroys the Earth that AR used
	/// and builds a new one. Seasons destroys the season object and instantiates a new copy from
	/// Resources. The AR bar is then set up for the current view again.
	/// </summary>
	private void finishRAEarth(){
		_menuEarthGUI.BackBarButton.SetActive(true);
		_menuEarthGUI.PressRAButton(false);
		SolarSystemAR.GetInstance().FinishAR(false);
		if(OptionSelected == EarthBarMenuButton.Features)
		{
			unloadEarth();
			_earth = null;
			initEarthFeatures();
		}
		else if(OptionSelected == EarthBarMenuButton.Seasones)
		{
			unloadSeasons();
			instanceSeasons();
		}
		setupBarARMenu();
	}
	
	/**
	 * method pressed permit popup
	 */
	public void popupPermisionRA(){
		// Only closes the permission popup.
		PopupActivity.instance.ClosePopup();
	}
	
	
	private void tipsButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0,false, 1);
		_smallInfoGUI.showDescription();
		// Shows a tip from TipsManager for the section that the current view set up in init.
		_smallInfoGUI.setInfo(Language.Get("tipsTitle", "SolarySystemGeneral"), TipsManager.GetInstance().GetTip(), true);
	}
	
	/// <summary>
	/// Turns a season pair into UI text. The icon follows the northern season: SUMMER picks
	/// "earthNorth", WINTER picks "earthSouth", and any other season keeps "neutralEarth". A season
	/// with no case leaves its key empty. The period key gives the panel title, and that key with
	/// "Text" appended gives its body.
	/// </summary>
	private void onSeasonEarthChange(SeasonController.Seasons hemisphereNorth, SeasonController.Seasons hemisphereSouth, string KeyPeriodSeason){
		string seasonNorth = string.Empty;
		string seasonSouth = string.Empty;
		string textureIcon = "neutralEarth";
		if(hemisphereNorth == SeasonController.Seasons.SUMMER)
		{
			textureIcon = "earthNorth";
		}
		else if(hemisphereNorth == SeasonController.Seasons.WINTER)
		{
			textureIcon = "earthSouth";
		}
		switch(hemisphereNorth)
        {
            case SeasonController.Seasons.SUMMER: seasonNorth = "seasonSummer"; break;
            case SeasonController.Seasons.WINTER: seasonNorth = "seasonWinter"; break;
            case SeasonController.Seasons.AUTUM: seasonNorth = "seasonAutumn"; break;
            case SeasonController.Seasons.SPRING: seasonNorth = "seasonSpring"; break;
        }
		
		switch(hemisphereSouth)
        {
            case SeasonController.Seasons.SUMMER: seasonSouth = "seasonSummer"; break;
            case SeasonController.Seasons.WINTER: seasonSouth = "seasonWinter"; break;
            case SeasonController.Seasons.AUTUM: seasonSouth = "seasonAutumn"; break;
            case SeasonController.Seasons.SPRING: seasonSouth = "seasonSpring"; break;
        }
		
		string stringNorth = Language.Get(seasonNorth, "Names").ToUpper();
		string stringSouth = Language.Get(seasonSouth, "Names").ToUpper();
		
		// In AR the season changes still arrive, but the panel stays hidden.
		if(!_seasonController.IsInRAMode)
		{
			_menuEarthGUI.SetDescEarthSeason(stringNorth , stringSouth, textureIcon);
			_menuEarthGUI.ShowInfoSeason(Language.Get(KeyPeriodSeason, "Earth_Menu"), Language.Get(KeyPeriodSeason + "Text", "Earth_Menu"));
		}
	}
	
	private void acceptSeasonButtonMethod(){
		// Accepting the season info resumes the controller and hides the panel.
		_seasonController.Play();
		_menuEarthGUI.HideInfoSeason();
	}
	
	private void rotationSeasonMethod(){
		// Flips the flag and passes the new state to the controller, so the flag and the
		// controller stay in step.
		_rotationSeason = !_rotationSeason;
		_seasonController.enableRotation(_rotationSeason);
	}
	
	private void translationSeasonMethod(){
		_translationSeason = !_translationSeason;
		// Translation is set both through the field and through the method call.
		_seasonController.activeTranslation = _translationSeason;
		_seasonController.enableTraslation(_translationSeason);
	}
	
	/// <summary>
	/// A touch on the interior model hides all three labels, and onRotationResetEndInteriorEarth or
	/// handleInteraction(false) shows them again.
	/// </summary>
	private void onTouchInteriorEarth(GameObject objectTouch){
		if(OptionSelected == EarthBarMenuButton.Layers)
		{
			if(_labelCore != null) _labelCore.gameObject.SetActive(false);
			if(_labelCrust != null) _labelCrust.gameObject.SetActive(false);
			if(_labelMantle != null) _labelMantle.gameObject.SetActive(false);
		}
	}
	private void onRotationResetEndInteriorEarth(){
		if(OptionSelected == EarthBarMenuButton.Layers)
		{
			if(_labelCore != null) _labelCore.gameObject.SetActive(true);
			if(_labelCrust != null) _labelCrust.gameObject.SetActive(true);
			if(_labelMantle != null) _labelMantle.gameObject.SetActive(true);
		}
	}
	
	/// <summary>
	/// Label callbacks, named in initObjectsLabels; each opens the info popup with that layer's
	/// name and description.
	/// </summary>
	private void coreButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0,false, 1);
		_infoGUI.showDescription(true);
		_infoGUI.setInfo(Language.Get("layerCore", "Names"), Language.Get("coreDesc", "Earth_Menu"));
	}
	
	private void mantleButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0,false, 1);
		_infoGUI.showDescription(true);
		_infoGUI.setInfo(Language.Get("layerMantle", "Names"), Language.Get("mantleDesc", "Earth_Menu"));
	}
	
	private void crustButtonMethod(){
		SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0,false, 1);
		_infoGUI.showDescription(true);
		_infoGUI.setInfo(Language.Get("layerCrust", "Names"), Language.Get("crustDesc", "Earth_Menu"));
	}
	
	private void infoEarthButtonMethod(){
		// Ends the first-visit intro: the buttons are hidden, the locks that init set for this
		// view are released, and the AR bar that init skipped is now set up.
		_menuEarthGUI.hideInfoEarthButtons();
		switch(OptionSelected)
		{
			case EarthBarMenuButton.Features:
				_earthInteraction.BlockInteraction = false;
				_earthInteraction.BlockZoom = false;
				break;
			case EarthBarMenuButton.Layers:
				_earthInteriorInteraction.BlockInteraction = false;
				_earthInteriorInteraction.BlockZoom = false;
				break;
			case EarthBarMenuButton.DayNight:
				_earthInteraction.BlockInteraction = false;
				break;
		}
		setupBarARMenu();
	}
}
