using UnityEngine;

public class MenuOptionSectionsActivity : Activity {
    protected static Activity _instance;

    //Sección del Menú seleccionada (Tierra,Luna,Estrellas, ...)
    private TYPESECTION tSectionMenu;
    
    //Esta es la Vista de la Actividad.  representa el BBDD de todos los elementos de la escena para la interacción del usuario.
    private MenuOptionsSectionsGUI _menuOptionsSectionGUI;

    public static MenuOptionSectionsActivity instance {
        get {
            return (MenuOptionSectionsActivity)Activity.getInstanceFromParent("MenuOptionSectionsActivity", ref MenuOptionSectionsActivity._instance);
        }
    }

    //Definición de las opciones de sección de menú que hemos implementado (Tierra, Luna, estrellas, ...)
    public enum TYPESECTION {
        NONE_MENU,
        EARTH_MENU,
        MOON_MENU,
        STARS_MENU,
        PLANETS_MENU
    }


    void Awake() {
        //Obtenemos la Vista de la Actividad.
        _menuOptionsSectionGUI = GameObject.Find("/UI Root/Camera/MenuOptionsSectionsGUI").GetComponent<MenuOptionsSectionsGUI>();
        //Configuramos los eventos de los elementos de la escena de la Vista de la Actividad.
        _menuOptionsSectionGUI.ConfigureButtons(gameObject, "backButtonMethod");

        _menuOptionsSectionGUI.ConfigureEarthButtons(gameObject, "earthOptionMethod", "layersOptionMethod", "dayNightOptionMethod", "seasonsOptionMethod","galacticMapMethd");
        _menuOptionsSectionGUI.ConfigureMoonButtons(gameObject, "moonOptionMethod", "phasesOptionMethod", "tidesOptionMethod", "eclipsesOptionMethod");
        _menuOptionsSectionGUI.ConfigureStarsButtons(gameObject, "sunOptionMethod", "orbitOptionMethod");
        _menuOptionsSectionGUI.ConfigurePlanetsButtons(gameObject, "planetsOptionMethod", "compareOptionMethod");
    }

   
    public void InitMenu(MenuOptionSectionsActivity.TYPESECTION section) {

        this.tSectionMenu = section;
        init();
    }

    public override bool init() {

        if (!base.init()) {
            return false;
        }
        //Configuramos el puntero de función para la gestión de la acción de atrás del dispositivo (Android) y el botón de atrás de la interfaz de este menú.
        ActivityManager.getInstance().OnBackRequestTrigger = backButtonMethod;
        //Hacemos visible la Vista de la Actividad.
        _menuOptionsSectionGUI.show();

        //Ocultamos los sub-menús para que luego solo mostremos el seleccionado.
        _menuOptionsSectionGUI.HideAllMenu();

        switch (tSectionMenu)
        {
            case MenuOptionSectionsActivity.TYPESECTION.EARTH_MENU:       
                _menuOptionsSectionGUI.SetupTitleEarth();
                _menuOptionsSectionGUI.ShowEarthMenu();
                break;
            case MenuOptionSectionsActivity.TYPESECTION.MOON_MENU:
                _menuOptionsSectionGUI.SetupTitleMoon();
                _menuOptionsSectionGUI.ShowMoonMenu();
                break;
            case MenuOptionSectionsActivity.TYPESECTION.STARS_MENU:
                _menuOptionsSectionGUI.SetupTitleStars();
                _menuOptionsSectionGUI.ShowStarsMenu();
                break;
            case MenuOptionSectionsActivity.TYPESECTION.PLANETS_MENU:
                _menuOptionsSectionGUI.SetupTitlePlanets();
                _menuOptionsSectionGUI.ShowPlanetsMenu();
                break;
            default:
                break;
        }

        /*HRJ-140: Durante la actividad / pasos en escenas de Tierra-Luna, ... se dejan de realizar todas las 
        actualizaciones previas y se atienden solo las propias de esa escena y no de la anterior. */
        unfreeze();

        setState = Activity.State.OPENED;

        return true;
    }

    public override bool finish() {
        if (!base.finish()) {
            return false;
        }

        //Inicializamos el estado de la gestión de eventos del botón de Atrás para el dispositivo y el botón de Atrás de la Interfaz de este menú.
        ActivityManager.getInstance().OnBackRequestTrigger = null;
        //Ocultamos la Vista de la Actividad.
        _menuOptionsSectionGUI.hide();

        /*HRJ-140: Durante la actividad / pasos en escenas de Tierra-Luna, ... 
        se dejan de realizar todas las actualizaciones previas y se atienden solo las propias de esa escena y no de la anterior. */
        freeze();

        setState = Activity.State.CLOSED;

        return true;
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    #region Activity-Buttons
    private void backButtonMethod() {

        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.back);

        switch (tSectionMenu) {

            case MenuOptionSectionsActivity.TYPESECTION.EARTH_MENU:
                MenuEarthActivity.instance.UnloadObjects();
                break;
            case MenuOptionSectionsActivity.TYPESECTION.PLANETS_MENU:
                MenuPlanetsActivity.instance.UnloadPlanetResources();
                break;
        }

        //Cerramos la Actividad
        finish();
        //Iniciamos menú principal.
        MainMenuSolarSystemActivity.instance.init();

    }

    #region EARTH OPTIONS
    private void earthOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuEarthActivity.instance.OptionSelected = MenuEarthActivity.EarthBarMenuButton.Features;
        //Iniciamos la Actividad del menú correspondiente.
        MenuEarthActivity.instance.init();
    }

    private void layersOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuEarthActivity.instance.OptionSelected = MenuEarthActivity.EarthBarMenuButton.Layers;
        //Iniciamos la Actividad del menú correspondiente.
        MenuEarthActivity.instance.init();
    }

    private void dayNightOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuEarthActivity.instance.OptionSelected = MenuEarthActivity.EarthBarMenuButton.DayNight;
        //Iniciamos la Actividad del menú correspondiente.
        MenuEarthActivity.instance.init();
    }

    private void seasonsOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuEarthActivity.instance.OptionSelected = MenuEarthActivity.EarthBarMenuButton.Seasones;
        //Iniciamos la Actividad del menú correspondiente.
        MenuEarthActivity.instance.init();
    }

    /// <summary>
    /// HRJ-272
    /// </summary>
    private void galacticMapMethd() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Iniciamos la Actividad del menú correspondiente.
        GalacticMapActivity.instance.init();
    }

    #endregion // EARTH OPTIONS

    #region MOON OPTIONS
    private void moonOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuMoonActivity.instance.OptionSelected = MenuMoonActivity.MoonBarMenuButton.Features;
        //Iniciamos la Actividad del menú correspondiente.
        MenuMoonActivity.instance.init();
    }

    private void phasesOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuMoonActivity.instance.OptionSelected = MenuMoonActivity.MoonBarMenuButton.Phases;
        //Iniciamos la Actividad del menú correspondiente.
        MenuMoonActivity.instance.init();
    }

    private void tidesOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuMoonActivity.instance.OptionSelected = MenuMoonActivity.MoonBarMenuButton.Tides;
        //Iniciamos la Actividad del menú correspondiente.
        MenuMoonActivity.instance.init();
    }

    private void eclipsesOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuMoonActivity.instance.OptionSelected = MenuMoonActivity.MoonBarMenuButton.Eclipses;
        //Iniciamos la Actividad del menú correspondiente.
        MenuMoonActivity.instance.init();
    }
    #endregion // MOON OPTIONS


    #region SUN OPTIONS
    private void sunOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuSunActivity.instance.OptionSelected = MenuSunActivity.SunBarMenuButton.Stars;
        //Iniciamos la Actividad del menú correspondiente.
        MenuSunActivity.instance.init();
    }

    private void orbitOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Marcamos la opción del menú seleccionada para iniciar su Actividad correspondiente.
        MenuSunActivity.instance.OptionSelected = MenuSunActivity.SunBarMenuButton.Orbits;
        //Iniciamos la Actividad del menú correspondiente.
        MenuSunActivity.instance.init();
    }
    #endregion // SUN OPTIONS

    #region PLANETS OPTIONS
    private void planetsOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Iniciamos la Actividad del menú correspondiente.
        MenuPlanetsActivity.instance.init();
    }

    private void compareOptionMethod() {
        //Reproducimos el sonido de acceso a otro menú
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.change_menu);
        //Iniciamos la Actividad del menú correspondiente.
        PlanetsComparatorActivity.instance.init();
    }
    #endregion // PLANETS OPTIONS
    #endregion //Activity-Buttons

}
