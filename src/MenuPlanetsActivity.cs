/*
 * Drives the planets menu screen. It moves between three states: the body list (Normal), a single
 * celestial body viewer (PlanetVisor) and a whole solar system view (SolarSystemVisor). Awake
 * binds the GUI buttons to this object's handlers by method name. PreloadObjects loads the body
 * prefabs into public fields one after another, and instancePlanet clones the one matching
 * _currentCelestBody. The back handler walks the states in reverse: solar system to body, body to
 * list, list out to the sections menu. AR mode sits on top of either viewer, tracked by the GUI's
 * RA button flag, and finishRAPlanets rebuilds the viewed object when AR ends.
 */
using UnityEngine;
using System.Collections;

public class MenuPlanetsActivity : Activity
{
    /// <summary>
    /// Normal is the body list, PlanetVisor shows one instanced body and SolarSystemVisor shows the
    /// instanced solar system prefab; _currentState picks the branch taken by back, info and AR
    /// handling.
    /// </summary>
    public enum PlanetsActivityState
    {
        Normal,
        PlanetVisor,
        SolarSystemVisor
    }

    public enum PlanetsBarMenuButton
    {
        Back,
        Comparator
    }

    protected static Activity _instance;

    public static MenuPlanetsActivity instance
    {
        get
        {
            // Resolved through Activity.getInstanceFromParent with the class name and the shared
            // _instance field, then cast to this type.
            return (MenuPlanetsActivity)Activity.getInstanceFromParent("MenuPlanetsActivity", ref _instance);
        }
    }

    /// <summary>
    /// Camera position used with EnableOrthograpicCamera on init and on every body selection.
    /// </summary>
    private Vector3 _positionCamera = new Vector3(0, 0, -27);

    // GUIs
    private LoadingScreenGUI _loadingGUI;
    private MenuPlanetsGUI _menuPlanetsGUI;
    private InfoGUI _infoGUI;
    private SmallInfoGUI _smallInfoGUI;

    /// <summary>
    /// Set to Normal by init and changed by handleCelestButton, solarSystemButtonMethod and
    /// backButtonManager.
    /// </summary>
    public PlanetsActivityState _currentState;

    // SolarSystem
    private GameObject _solarSystem;
    private SolarSystemController _solarSystemController;
    private PichZoomInteraction _solarSystemPichZoomInteracton;
    private GameObject _orbits;

    // Planets
    private string _currentCelestBody;
    /// <summary>
    /// Set only by instancePlanet and cleared by unloadPlanet; the popup callbacks and AR code
    /// dereference it, so they expect a body to be instanced.
    /// </summary>
    private CelestInteraction _currentInteractionPlanet;
    /// <summary>
    /// Index of the selected body from 0 (Mercury) to 7 (Neptune), matching the case order in
    /// setOrbitsSolarSystem; it picks the highlighted orbit and halo in the solar system view.
    /// </summary>
    private int _planetID;
    private GameObject _planet;

    // Tips
    private TipsManager.SectionTip sectionTip;

    /// <summary>
    /// Filled by routinePreloadPlanets, cleared by UnloadPlanetResources and cloned by
    /// instancePlanet; for "earth" instancePlanet clones EarthMoonResource.
    /// </summary>
    public GameObject EarthResource;
    public GameObject EarthResourceComp;
    public GameObject EarthMoonResource;
    public GameObject JupiterResource;
    public GameObject MarsResource;
    public GameObject MercuryResource;
    public GameObject MoonResource;
    public GameObject NeptuneResource;
    public GameObject SaturnResource;
    public GameObject SunResource;
    public GameObject UranusResource;
    public GameObject VenusResource;

    /// <summary>
    /// Section key under which AchieveManager records which info pages were read.
    /// </summary>
    private AchieveManager.Section sectionType = AchieveManager.Section.Planets_Section;


    void Awake()
    {
        // Each GUI is found by its absolute path under the UI root; if a path does not exist, Find
        // returns null and the GetComponent call throws.
        _loadingGUI = GameObject.Find("/UI Root/Camera/LoadingScreenGUI").GetComponent<LoadingScreenGUI>();
        _infoGUI = GameObject.Find("/UI Root/Camera/InfoGUI").GetComponent<InfoGUI>();
        _smallInfoGUI = GameObject.Find("/UI Root/Camera/SmallInfoGUI").GetComponent<SmallInfoGUI>();
        _menuPlanetsGUI = GameObject.Find("/UI Root/Camera/MenuPlanets").GetComponent<MenuPlanetsGUI>();

        // The strings name this class's handler methods and are passed with this gameObject, so
        // they must be kept in step when a handler is renamed.
        _menuPlanetsGUI.ConfigureButtons(
            gameObject,
            "solarSystemButtonMethod",
            "infoButtonMethod",
            "tipButtonMethod",
            "backButtonMethod",
            "mercuryButtonMethod",
            "venusButtonMethod",
            "earthButtonMethod",
            "marsButtonMethod",
            "jupiterButtonMethod",
            "saturnButtonMethod",
            "uranusButtonMethod",
            "neptuneButtonMethod",
            "raButtonMethod",
            "backButtonInfoPlanets"
                );
    }

    public override bool init()
    {
        // When the base activity refuses to open, nothing below runs and no handler is subscribed.
        if (!base.init())
        {
            return false;
        }

        // Paired with the unsubscribe in finish, so repeated open and close cycles do not stack
        // back handlers.
        ActivityManager.getInstance().OnBackRequestTrigger += backButtonMethod;

        _currentState = PlanetsActivityState.Normal;

        _menuPlanetsGUI.show();
        _menuPlanetsGUI.setPlanetsNames();

        // Both popups share the same two callbacks; plain assignment replaces any earlier handler,
        // and finish sets them back to null.
        _infoGUI.OnOpenPopup = onOpenInfoGui;
        _infoGUI.OnClosePopup = onCloseInfoGui;

        _smallInfoGUI.OnOpenPopup = onOpenInfoGui;
        _smallInfoGUI.OnClosePopup = onCloseInfoGui;

        // Orthographic size 8; handleCelestButton applies the same setup again when a body is
        // picked.
        Main.EnableOrthograpicCamera(_positionCamera, Quaternion.identity, 8f);

        _menuPlanetsGUI.SetTitleSection(Language.Get("titlePlanets", "SolarySystemGeneral").ToUpper(), "sistema-solar");
        _menuPlanetsGUI.HideTitlePlanet();

        _menuPlanetsGUI.switchBarRAMode1(4, false, true, true);

        // Counterpart of the freeze call in finish.
        unfreeze();

        setState = Activity.State.OPENED;

        return true;
    }

    public void PreloadObjects()
    {
        // Runs the loading coroutine, which opens the sections menu itself when done, so callers
        // should not open it themselves.
        StartCoroutine(routinePreloadPlanets());
    }

    private IEnumerator routinePreloadPlanets()
    {
        // The loading screen stays up for the whole sequence. Each request is yielded before the
        // next one starts, so the prefabs load strictly one at a time.
        _loadingGUI.show();
        ResourceRequest resQ0 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Earth");
        EarthResource = resQ0.asset as GameObject;
        yield return resQ0;

        ResourceRequest resQ1 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Earth_comp");
        EarthResourceComp = resQ1.asset as GameObject;
        yield return resQ1;

        ResourceRequest resQ2 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Earth_with_moon");
        EarthMoonResource = resQ2.asset as GameObject;
        yield return resQ2;

        ResourceRequest resQ3 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Jupiter");
        JupiterResource = resQ3.asset as GameObject;
        yield return resQ3;

        ResourceRequest resQ4 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Mars");
        MarsResource = resQ4.asset as GameObject;
        yield return resQ4;

        ResourceRequest resQ5 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Mercury");
        MercuryResource = resQ5.asset as GameObject;
        yield return resQ5;

        ResourceRequest resQ6 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/moon");
        MoonResource = resQ6.asset as GameObject;
        yield return resQ6;

        ResourceRequest resQ7 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Neptune");
        NeptuneResource = resQ7.asset as GameObject;
        yield return resQ7;

        ResourceRequest resQ8 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Saturn");
        SaturnResource = resQ8.asset as GameObject;
        yield return resQ8;

        ResourceRequest resQ9 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Sun");
        SunResource = resQ9.asset as GameObject;
        yield return resQ9;

        ResourceRequest resQ10 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Uranus");
        UranusResource = resQ10.asset as GameObject;
        yield return resQ10;

        ResourceRequest resQ11 = Resources.LoadAsync<GameObject>("SolarSystem/Planets/Venus");
        VenusResource = resQ11.asset as GameObject;
        yield return resQ11;

        // Only reached after the last request; hides the loading screen and hands control to the
        // sections menu with the planets entry.
        _loadingGUI.hide();
        MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.PLANETS_MENU);
    }

    public void UnloadPlanetResources()
    {
        // After these are cleared, instancePlanet has nothing to clone, so the prefabs must be
        // preloaded again before a body is selected.
        EarthResource = null;
        EarthResourceComp = null;
        EarthMoonResource = null;
        JupiterResource = null;
        MarsResource = null;
        MercuryResource = null;
        MoonResource = null;
        NeptuneResource = null;
        SaturnResource = null;
        SunResource = null;
        UranusResource = null;
        VenusResource = null;
        // Asks Unity to release assets that no longer have references, which includes the prefabs
        // dropped above.
        Resources.UnloadUnusedAssets();
    }

    public override bool finish()
    {
        // Mirrors init: if the base refuses to close, the handlers and objects are left as they
        // are.
        if (!base.finish())
        {
            return false;
        }

        ActivityManager.getInstance().OnBackRequestTrigger -= backButtonMethod;

        _menuPlanetsGUI.hide();
        // Both unload helpers do nothing when their object does not exist, so finish can run from
        // any state.
        unloadPlanet();
        unloadSolarSystem();

        // Cleared so the popups no longer call into this activity after the planet interaction
        // reference has been released.
        _infoGUI.OnOpenPopup = null;
        _infoGUI.OnClosePopup = null;
        _smallInfoGUI.OnOpenPopup = null;
        _smallInfoGUI.OnClosePopup = null;

        // Counterpart of the unfreeze call in init.
        freeze();

        setState = Activity.State.CLOSED;

        return true;
    }

    void onOpenInfoGui()
    {
        // While a popup is open, the body ignores input and spins automatically around its Y axis.
        _currentInteractionPlanet.BlockInteraction = true;
        _currentInteractionPlanet.ChangeRotationType(CelestInteraction.rotation_type.AUTOMATIC_ROTATE_Y);
    }

    void onCloseInfoGui()
    {
        // During AR the body stays blocked, because InitAR blocked it on entry; only outside AR
        // does closing a popup give input back.
        if (!_menuPlanetsGUI.RAButtonPressed)
        {
            _currentInteractionPlanet.BlockInteraction = false;
        }
    }

    void backButtonMethod()
    {
        // Close popup
        if (_menuPlanetsGUI.RAButtonPressed)
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0, false, 1f);
            if (_infoGUI.isShow)
            {
                _infoGUI.hide();
            }

            else if (_smallInfoGUI.isShow)
            {
                _smallInfoGUI.hide();
            }

            else
            {
                // Accepting calls onAcceptPopup, which ends AR; cancelling only closes the popup.
                PopupActivity.instance.ShowPopupTwoButtons(
                    Language.Get("messageBackRA", "SolarySystemGeneral"),
                    gameObject,
                    "onAcceptPopup",
                    true,
                    gameObject,
                    "onCancelPopup"
                );
            }
        }
        else if (_infoGUI.isShow)
        {
            _infoGUI.hide();
            // Only the body viewer has an interaction to unblock; in the other states there is no
            // instanced body.
            if (_currentState == PlanetsActivityState.PlanetVisor)
            {
                _currentInteractionPlanet.BlockInteraction = false;
            }
        }
        else if (_smallInfoGUI.isShow)
        {
            _smallInfoGUI.hide();
            if (_currentState == PlanetsActivityState.PlanetVisor)
            {
                _currentInteractionPlanet.BlockInteraction = false;
            }
        }
        else
        {
            SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back, 0, false, 1f);
            // The sound plays here, not in backButtonManager, so only user-triggered steps back
            // make a sound.
            backButtonManager(_currentState);
        }
    }

    public void onAcceptPopup()
    {
        PopupActivity.instance.ClosePopup();
        // Closes the confirmation first, then restores the non-AR view of the current state.
        finishRAPlanets();
    }

    public void onCancelPopup()
    {
        PopupActivity.instance.ClosePopup();
    }

    // Iinstance a planet
    private void instancePlanet()
    {
        // Does nothing while a body exists, so callers destroy or unload first. Unity's == also
        // reports a destroyed object as null, which lets a body destroyed by
        // solarSystemButtonMethod be created again here.
        if (_planet == null)
        {
            // A name without a case leaves _planet null, and the setup block below is skipped.
            switch (_currentCelestBody)
            {
                case "earth":
                    _planet = (GameObject)Instantiate(EarthMoonResource);
                    break;
                case "jupiter":
                    _planet = (GameObject)Instantiate(JupiterResource);
                    break;
                case "mars":
                    _planet = (GameObject)Instantiate(MarsResource);
                    break;
                case "mercury":
                    _planet = (GameObject)Instantiate(MercuryResource);
                    break;
                case "moon":
                    _planet = (GameObject)Instantiate(MoonResource);
                    break;
                case "neptune":
                    _planet = (GameObject)Instantiate(NeptuneResource);
                    break;
                case "saturn":
                    _planet = (GameObject)Instantiate(SaturnResource);
                    break;
                case "sun":
                    _planet = (GameObject)Instantiate(SunResource);
                    break;
                case "uranus":
                    _planet = (GameObject)Instantiate(UranusResource);
                    break;
                case "venus":
                    _planet = (GameObject)Instantiate(VenusResource);
                    break;
            }

            if (_planet != null)
            {
                // We set the original rotation of the body
                Transform planet = _planet.transform.Find("planet");
                // The prefab must contain a child named "planet"; its starting rotation comes from
                // SolarSystemData for this body and is also stored as OrigRotation on the
                // interaction component.
                planet.localRotation = SolarSystemData.GetCelestByID(_currentCelestBody).OriginalRotation;
                _currentInteractionPlanet = _planet.GetComponent<CelestInteraction>();
                _currentInteractionPlanet.OrigRotation = SolarSystemData.GetCelestByID(_currentCelestBody).OriginalRotation;
                _currentInteractionPlanet.CameraInteraction = Main.MainCameraOrthographic;
                _currentInteractionPlanet.IsFreeRotate = true;
                // Init runs after the camera, rotation and free-rotate flag are assigned, so it
                // sees the final settings.
                _currentInteractionPlanet.Init();
                // The section title is swapped for the localized body name, looked up as the body
                // id plus "name".
                _menuPlanetsGUI.HideTitleSection();
                _menuPlanetsGUI.SetTitlePlanet(Language.Get(_currentCelestBody + "name", "Names").ToUpper());
            }
        }
    }

    // Unload planet
    private void unloadPlanet()
    {
        if (_planet != null)
        {
            // The reference is cleared along with the interaction component, so a later
            // instancePlanet creates a new body.
            Destroy(_planet);
            _planet = null;
            _currentInteractionPlanet = null;
        }
    }

    // Unload solar system
    private void unloadSolarSystem()
    {
        if (_solarSystem != null)
        {
            // The controller and pinch-zoom references belong to the destroyed object, so they are
            // cleared with it.
            Destroy(_solarSystem);
            _solarSystem = null;
            _solarSystemController = null;
            _solarSystemPichZoomInteracton = null;
        }
    }

    // Planet handle button
    private void handleCelestButton(string nameCelestBody)
    {
        // The state and the body name are set before instancePlanet, because it reads
        // _currentCelestBody to choose the prefab.
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);
        Main.EnableOrthograpicCamera(_positionCamera, Quaternion.identity, 8f);

        _menuPlanetsGUI.ShowPlanetsPanel(false);
        _currentState = PlanetsActivityState.PlanetVisor;
        _currentCelestBody = nameCelestBody;
        instancePlanet();

        // The tip section must already be assigned by the calling button handler.
        TipsManager.GetInstance().InitTipsSection(sectionTip);

        // First time entering to a planet scene
        if (SolarSystemPlayerPrefs.firstShowInfoPlanets)
        {
            
            // The flag is cleared first so the guide appears on the first visit only; rotation and
            // zoom stay locked until backButtonInfoPlanets releases them.
            SolarSystemPlayerPrefs.firstShowInfoPlanets = false;
            _currentInteractionPlanet.BlockInteraction = true;
            _currentInteractionPlanet.BlockZoom = true;
            _menuPlanetsGUI.HideTitlePlanet();
            _menuPlanetsGUI.showInfoPlanetsButtons();
            _menuPlanetsGUI.HideAllRABAR();
        } 
        else
        {
            // Later visits unlock the body at once and show the bar: mode 1 on AR platforms, mode
            // 2 elsewhere.
            _currentInteractionPlanet.BlockInteraction = false;
            _currentInteractionPlanet.BlockZoom = false;
            if (Platform.AR())
            {
                _menuPlanetsGUI.switchBarRAMode1(1, true, true, true);
            }
            else
            {
                _menuPlanetsGUI.switchBarRAMode1(2, true, true, true);
            }
        }
    }

    private void mercuryButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);

        sectionTip = TipsManager.SectionTip.Mercury_Section;
        // Ids follow the orbit order used by setOrbitsSolarSystem: Mercury 0 through Neptune 7.
        _planetID = 0;
        handleCelestButton("mercury");
    }

    private void venusButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);

        sectionTip = TipsManager.SectionTip.Venus_Section;
        handleCelestButton("venus");
        // handleCelestButton does not read _planetID, so setting it after the call, as here and in
        // the following handlers, gives the same result as in mercuryButtonMethod.
        _planetID = 1;
    }

    private void earthButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);

        sectionTip = TipsManager.SectionTip.Earth_Section;
        handleCelestButton("earth");
        _planetID = 2;
    }

    private void marsButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);

        sectionTip = TipsManager.SectionTip.Mars_Section;
        handleCelestButton("mars");
        _planetID = 3;
    }

    private void jupiterButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);

        sectionTip = TipsManager.SectionTip.Jupiter_Section;
        handleCelestButton("jupiter");
        _planetID = 4;
    }

    private void saturnButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);

        sectionTip = TipsManager.SectionTip.Saturn_Section;
        handleCelestButton("saturn");
        _planetID = 5;
    }

    private void uranusButtonMethod()
    {
        sectionTip = TipsManager.SectionTip.Uranus_Section;
        handleCelestButton("uranus");
        _planetID = 6;
    }

    private void neptuneButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);

        sectionTip = TipsManager.SectionTip.Neptune_Section;
        handleCelestButton("neptune");
        _planetID = 7;
    }

    private void solarSystemButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);

        // _planetID still holds the last selected body, or 0 (Mercury) if none was picked, and
        // initSolarSystem highlights that orbit.
        _currentState = PlanetsActivityState.SolarSystemVisor;

        // The body is destroyed while _currentCelestBody is kept, so going back from the solar
        // system rebuilds the same body.
        Destroy(_planet);

        initSolarSystem(_planetID);

        _menuPlanetsGUI.ShowPlanetsPanel(false);
        _menuPlanetsGUI.HideTitlePlanet();
        _menuPlanetsGUI.SetTitleSection(Language.Get("orbitname", "Names").ToUpper(), "orbitasIcon");
        if (Platform.AR())
        {
            _menuPlanetsGUI.switchBarRAMode1(1, false, false, false);
        }
        else
        {
            _menuPlanetsGUI.HideAllRABAR();
        }

    }

    private void infoButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);
        // In the list state, the general planet text is shown and recorded as "planet"; otherwise
        // the current body's name and description are shown and recorded under its id. In the
        // solar system view, that is the body last viewed.
        if (_currentState == PlanetsActivityState.Normal)
        {
            _infoGUI.setInfo(Language.Get("planetname", "Names"), Language.Get("planetdef", "Definitions"));
            // Save the section as read
            AchieveManager.saveSectionProgress(sectionType, "planet");
        }
        else
        {
            _infoGUI.setInfo(SolarSystemData.GetCelestByID(_currentCelestBody).NameCelestBody, SolarSystemData.GetCelestByID(_currentCelestBody).Description);
            // Save the current celest body as read
            AchieveManager.saveSectionProgress(sectionType, _currentCelestBody.ToString());
        }
        _infoGUI.showDescription(true);
    }

    private void raButtonMethod()
    {
        // ARManager's coroutine receives this gameObject and the name "InitAR", which is the
        // method it continues with.
        StartCoroutine(ARManager.GetInstance().CoroutineCheckARBlock(gameObject, "InitAR"));
    }

    private void InitAR()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);
        // The RA flag makes this a toggle: the first call enters AR, the next one goes to
        // finishRAPlanets.
        if (!_menuPlanetsGUI.RAButtonPressed)
        {
            _menuPlanetsGUI.PressRAButton(true);
            _menuPlanetsGUI.BackBarButton.SetActive(false);
            _menuPlanetsGUI.HideTitlePlanet();
            _menuPlanetsGUI.HideTitleSection();

            if (_currentState == PlanetsActivityState.PlanetVisor)
            {
                _currentInteractionPlanet.BlockInteraction = true;
                // The body's world rotation is reset to identity before the object is handed to
                // the AR setup.
                Transform planet = _planet.transform.Find("planet");
                planet.rotation = Quaternion.identity;

                // Default light intensity is 0.98. Three names override it, e.g. "mars" gives
                // 0.74; since the ifs test equality, at most one of them matches.
                float lightIntensity = 0.98f;
                if (_currentCelestBody == "earth")
                {
                    lightIntensity = 0.44f;    
                }
                if (_currentCelestBody == "mars")
                {
                    lightIntensity = 0.74f;
                }
                if (_currentCelestBody == "venus")
                {
                    lightIntensity = 0.67f;
                }

                SolarSystemAR.GetInstance().SetLightIntensity(lightIntensity);
                SolarSystemAR.GetInstance().SetupAR(_planet, 0.6f, 0.2f);
                _menuPlanetsGUI.switchBarRAMode1(3, true, true, false);
            }
            else if (_currentState == PlanetsActivityState.SolarSystemVisor)
            {
                // Before the solar system is handed to AR, planet rotation stops, the selected
                // halo is switched off, and the pinch-zoom camera is disabled and blocked.
                _solarSystemController.enablePlanetsRotation(false);
                _solarSystemController.PrepareForRA();
                _solarSystemController.ActivePlanetHalo(_planetID, false);
                _solarSystemPichZoomInteracton.CameraInteraction.gameObject.SetActive(false);
                _solarSystemPichZoomInteracton.BlockInteraction = true;

                SolarSystemAR.GetInstance().SetLightIntensity(0.6f);
                SolarSystemAR.GetInstance().SetupAR(_solarSystem, 0.3f, 0, 0.023f, 0.011f);
                _menuPlanetsGUI.switchBarRAMode1(3, false, false, false);
            }
        }
        else
        {
            finishRAPlanets();
        }
    }

    private void finishRAPlanets()
    {
        // The RA flag is cleared first, so the popup callbacks unblock the body again once AR is
        // over.
        _menuPlanetsGUI.PressRAButton(false);
        _menuPlanetsGUI.BackBarButton.SetActive(true);
        SolarSystemAR.GetInstance().FinishAR(false);

        if (_currentState == PlanetsActivityState.PlanetVisor)
        {
            // Instead of undoing the AR changes, the object is destroyed and created fresh;
            // unloadPlanet nulls _planet so instancePlanet's check passes.
            unloadPlanet();
            instancePlanet();
            if (Platform.AR())
            {
                _menuPlanetsGUI.switchBarRAMode1(1, true, true, true);
            }
            else
            {
                _menuPlanetsGUI.switchBarRAMode1(2, true, true, true);
            }
            _menuPlanetsGUI.ShowTitlePlanet();
        }
        else if (_currentState == PlanetsActivityState.SolarSystemVisor)
        {
            unloadSolarSystem();
            // The new solar system reapplies the halo and orbit material for _planetID that InitAR
            // changed.
            initSolarSystem(_planetID);
            if (Platform.AR())
            {
                _menuPlanetsGUI.switchBarRAMode1(1, false, false, false);
            }
            else
            {
                _menuPlanetsGUI.switchBarRAMode1(2, false, false, false);
            }
            _menuPlanetsGUI.ShowTitleSection();
        }            
    }

    public void popupPermisionRA()
    {
        // Only closes the popup.
        PopupActivity.instance.ClosePopup();
    }

    private void tipButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu, 0, false, 1f);
        // The text comes from TipsManager, whose section was set by handleCelestButton for the
        // current body.
        _smallInfoGUI.showDescription();
        _smallInfoGUI.setInfo(
            Language.Get("tipsTitle", "SolarySystemGeneral"), TipsManager.GetInstance().GetTip(),
            true
        );
    }

    private void backButtonManager(PlanetsActivityState state)
    {
        switch (state)
        {
            case PlanetsActivityState.Normal:
                _menuPlanetsGUI.HideTitleSection();
                // Leaving the list closes this activity and returns to the sections menu on its
                // planets entry.
                finish();
                MenuOptionSectionsActivity.instance.InitMenu(MenuOptionSectionsActivity.TYPESECTION.PLANETS_MENU);
                break;
            case PlanetsActivityState.PlanetVisor:
                _menuPlanetsGUI.ShowPlanetsPanel(true);
                _menuPlanetsGUI.HideTitlePlanet();
                _menuPlanetsGUI.SetTitleSection(Language.Get("titlePlanets", "SolarySystemGeneral").ToUpper(), "sistema-solar");
                _menuPlanetsGUI.switchBarRAMode1(4, true, true, true);

                // Clears the RA flag if it is still set, so the next body starts outside AR.
                if (_menuPlanetsGUI.RAButtonPressed)
                {
                    _menuPlanetsGUI.PressRAButton(false);
                }

                // The info popup gets the general planet text back for the list. The reference is
                // set to null so the next selection creates a new body.
                _infoGUI.setInfo(Language.Get("planetname", "Names"), Language.Get("planetdef", "Definitions"));
                Destroy(_planet);
                _planet = null;
                _currentState = PlanetsActivityState.Normal;
                break;
            case PlanetsActivityState.SolarSystemVisor:
                unloadSolarSystem();
                // Size 9 is set here, but handleCelestButton then calls EnableOrthograpicCamera
                // again with 8, so the body view ends at size 8.
                Main.EnableOrthograpicCamera(_positionCamera, Quaternion.identity, 9f);
                // Goes back to the body viewed before the solar system; the state returns to
                // PlanetVisor, and the tip section stays as it was.
                handleCelestButton(_currentCelestBody);
                break;
        }
    }

    private void initSolarSystem(int id)
    {
        // The prefab is loaded synchronously and placed under the /Systems object, which must
        // exist in the scene.
        _solarSystem = (GameObject)Instantiate(Resources.Load("SolarSystem/SolarSystem"));
        Transform system = GameObject.Find("/Systems").transform;
        _solarSystem.transform.parent = system;
        _solarSystemController = _solarSystem.GetComponent<SolarSystemController>();
        // Passes the fixed value 5000000 to the controller.
        _solarSystemController.setMultiplier(5000000);
        _solarSystemPichZoomInteracton = _solarSystem.GetComponent<PichZoomInteraction>();

        // We set the currently selected planet
        _planetID = id;

        // Change the material of the selected orbit
        setOrbitsSolarSystem(_planetID);

    }

    private void setOrbitsSolarSystem(int id)
    {
        // The orbit rings are found under Elipses/planetOrbitsMesh in the instanced solar system.
        GameObject orbits = _solarSystem.transform.FindChild("Elipses").FindChild("planetOrbitsMesh").gameObject;
        // The halo is switched on for any id, but only ids 0 to 7 also get their ring swapped to
        // selectedOrbitMat; e.g. id 3 recolors orbit_ring_mars.
        _solarSystemController.ActivePlanetHalo(id, true);
        switch (id)
        {
            case 0:
                orbits.transform.FindChild("orbit_ring_mercury").renderer.material = _solarSystemController.selectedOrbitMat;
                break;
            case 1:
                orbits.transform.FindChild("orbit_ring_venus").gameObject.renderer.material = _solarSystemController.selectedOrbitMat;
                break;
            case 2:
                orbits.transform.FindChild("orbit_ring_earth").gameObject.renderer.material = _solarSystemController.selectedOrbitMat;
                break;
            case 3:
                orbits.transform.FindChild("orbit_ring_mars").gameObject.renderer.material = _solarSystemController.selectedOrbitMat;
                break;
            case 4:
                orbits.transform.FindChild("orbit_ring_jupiter").gameObject.renderer.material = _solarSystemController.selectedOrbitMat;
                break;
            case 5:
                orbits.transform.FindChild("orbit_ring_saturn").gameObject.renderer.material = _solarSystemController.selectedOrbitMat;
                break;
            case 6:
                orbits.transform.FindChild("orbit_ring_uranus").gameObject.renderer.material = _solarSystemController.selectedOrbitMat;
                break;
            case 7:
                orbits.transform.FindChild("orbit_ring_neptune").gameObject.renderer.material = _solarSystemController.selectedOrbitMat;
                break;
        }
    }

    private void backButtonInfoPlanets()
    {
        // Ends the first-visit guide started in handleCelestButton: it hides the guide buttons,
        // unlocks rotation, input and zoom, and restores the title and bar hidden there.
        _menuPlanetsGUI.hideInfoPlanetsButtons();
        _currentInteractionPlanet.BlockInteractionRotate = false;
        _currentInteractionPlanet.BlockInteraction = false;
        _menuPlanetsGUI.SetTitlePlanet(Language.Get(_currentCelestBody + "name", "Names").ToUpper());
        if (Platform.AR())
        {
            _menuPlanetsGUI.switchBarRAMode1(1, true, true, true);
        }
        else
        {
            _menuPlanetsGUI.switchBarRAMode1(2, true, true, true);
        }
        _currentInteractionPlanet.BlockZoom = false;

    }
}
